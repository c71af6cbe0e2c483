using System;

using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.PowerIntegrator;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// <see cref="BatteryControl"/> mediates access on the operating parameters of battery charge and discharge tests.
    /// </summary>
    public sealed class BatteryControl : ApiBase
    {
        /// <summary>
        /// Gets the charge counter.
        /// </summary>
        /// <returns>The current or last charge counter [Ah].</returns>
        /// <exception cref="Ixmeto.G5.Api.IxmetoException">In case of initialization or communication error.</exception>
        public double GetChargeCounter()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Divides by 3600 to turn the model's charge into ampere-hours, so the model is
                // taken to count in ampere-seconds; 7200 from the model reads back as 2 Ah.
                return PowerIntegratorModel.GetOutputCharge() / 3600d;
            }
            catch (Exception ex)
            {
                // Every failure inside the try, whatever its type, leaves this method as the
                // wrapped exception built by LogAndWrapException.
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets the energy counter.
        /// </summary>
        /// <returns>The current or last energy counter [Wh].</returns>
        /// <exception cref="Ixmeto.G5.Api.IxmetoException">In case of initialization or communication error.</exception>
        public double GetEnergyCounter()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Same 3600 divisor as the charge counter: a model value in watt-seconds becomes
                // watt-hours, so 36000 reads back as 10 Wh.
                return PowerIntegratorModel.GetOutputEnergy() / 3600d;
            }
            catch(Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Resets the energy and charge counters.
        /// </summary>
        /// <exception cref="Ixmeto.G5.Api.IxmetoException">In case of initialization or communication error.</exception>
        public void ResetEnergyAndChargeCounter()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Both counters are reset by this one call, so the charge and energy counters
                // cannot be reset one at a time through this class.
                OutputIntegratorInterface.ResetIntegrators(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        private ISystem System { get; set; }
        private PowerIntegratorModel PowerIntegratorModel { get; set; }
        private IOutputIntegrator OutputIntegratorInterface { get; set; }

        /// <summary>
        /// The private parameterless constructor keeps callers from building an instance outside
        /// the internal constructor.
        /// </summary>
        private BatteryControl() { } // forcing factory creation

        internal BatteryControl(ISystem system, ILogging logger, byte callerId = 0) : base(logger)
        {
            // Both the system and the logger are required; either being null stops construction
            // before any event handler is attached.
            if (system == null || logger == null)
            {
                throw new ArgumentNullException();
            }
            // Reuses the system-changed handler so the first setup and a later system swap run the
            // same wiring.
            SystemChangedHandler(system);
            SetConnection(system.IsConnected, callerId);
        }

        private void SystemChangedHandler(ICommonSystem system)
        {

            // Detaches from the previous system first, so a swapped-out system can no longer call
            // back into this instance.
            if (System != null)
            {
                System.OnSystemChanged -= SystemChangedHandler;
            }
            System = (ISystem)system ?? throw new ArgumentNullException();
            System.OnSystemChanged += SystemChangedHandler;
            OutputIntegratorInterface = System.OutputIntegrator;
            // Disposes the old model before replacing it, because each model is built for one
            // specific system.
            PowerIntegratorModel?.Dispose();
            PowerIntegratorModel = new PowerIntegratorModel(System);
            SetConnection(System.IsConnected, CallerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // The instance only counts as initialized when it is connected and both the integrator
            // interface and the model exist.
            Initialized = (connected && OutputIntegratorInterface != null && PowerIntegratorModel != null);
        }
    }
}
