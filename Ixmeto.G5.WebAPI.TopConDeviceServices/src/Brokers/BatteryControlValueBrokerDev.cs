/*
 * Reads the battery's charge and energy counters and resets both through the device battery
 * control, acting only while the connection manager reports a link to the device. Each call
 * fetches the battery control anew from the factory singleton. Any exception is logged and
 * reported as failure instead of propagating.
 */
namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers {

    using System;

    using Ixmeto.G5.Api.System;
    using Ixmeto.G5.WebAPI.Core.BrokerBase;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;


    public class BatteryControlValueBrokerDev : BatteryControlValueBrokerBase {
        /// <summary>
        /// Re-queried on every access, so it yields null whenever the factory instance is null or
        /// returns no battery control.
        /// </summary>
        private BatteryControl DeviceBatCtr {
            get {
                return G5FactorySystem.Instance?.GetBatteryControl();
            }
        }

        public BatteryControlValueBrokerDev(IBatteryControlValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) : base(valPropagator, connectionMgr, settings) {
        }

        /// <summary>
        /// Yields (false, 0.0) when disconnected, when the battery control or its reading is null,
        /// or when the call throws; otherwise (true, reading).
        /// </summary>
        public override (bool, double) GetChargeCounter() {
            bool success = false;
            double value = 0.0;
            if (ConnectionManager.IsConnectedToTopConDevice()) {
                try {
                    // Null-conditional access gives a null reading when no battery control exists,
                    // leaving success false.
                    double? chargeCounter = DeviceBatCtr?.GetChargeCounter();
                    if (chargeCounter.HasValue) {
                        value = chargeCounter.Value;
                        success = true;
                    }
                } catch (Exception ex) {
                    Log.LogError($"BatteryControlValueBrokerDev.{nameof(GetChargeCounter)} caught an API exception: " + ex.Message);
                }
            }
            return (success, value);
        }

        /// <summary>
        /// Same contract as GetChargeCounter, applied to the energy counter.
        /// </summary>
        public override (bool, double) GetEnergyCounter() {
            bool success = false;
            double value = 0.0;
            if (ConnectionManager.IsConnectedToTopConDevice()) {
                try {
                    double? energyCounter = DeviceBatCtr?.GetEnergyCounter();
                    if (energyCounter.HasValue) {
                        value = energyCounter.Value;
                        success = true;
                    }
                } catch (Exception ex) {
                    Log.LogError($"BatteryControlValueBrokerDev.{nameof(GetEnergyCounter)} caught an API exception: " + ex.Message);
                }
            }
            return (success, value);
        }

        /// <summary>
        /// Returns true only when the reset call completes without throwing while connected.
        /// </summary>
        public override bool ResetEnergyAndChargeCounter() {
            bool success = false;
            if (ConnectionManager.IsConnectedToTopConDevice()) {
                try {
                    // Without a null check, a missing battery control throws inside the try, so
                    // the method logs it and returns false.
                    DeviceBatCtr.ResetEnergyAndChargeCounter();
                    success = true;
                } catch (Exception ex) {
                    Log.LogError($"BatteryControlValueBrokerDev.{nameof(ResetEnergyAndChargeCounter)} caught an API exception: " + ex.Message);
                }
            }
            return success;
        }
    }
}
