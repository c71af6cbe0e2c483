/*
 * Simulates a reference-value settings broker by keeping three slope limits, their enable flags
 * and a quadrant mode in the base class's Model instead of reaching a device. Each getter pairs
 * the connection manager's connection check with the stored value, and each setter writes to Model
 * only when that check passes, so all reads and writes share one model object. The constructor
 * seeds the model, and later reads return whatever the last accepted setter stored.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    public class ConfigRefValueSettingsBrokerSim : ConfigRefValueSettingsBrokerBase
    {
        public ConfigRefValueSettingsBrokerSim(IConfigRefValueSettingsPropagator valPropagator,
                                               ITargetConnectionManager connectionMgr,
                                               Core.Helper.IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            // These are the start values, so reads return something before any setter runs: the
            // voltage and power limits start at 1200, current at 100, all three limits are active,
            // and the mode is Bidirectional.
            base.Model.MaxVoltageSlope = 1200f;
            base.Model.MaxCurrentSlope = 100f;
            base.Model.MaxPowerSlope = 1200f;
            Model.VoltageSlopeLimitActive = true;
            Model.CurrentSlopeLimitActive = true;
            Model.PowerSlopeLimitActive = true;
            Model.QuadrantModeSelection = ConfigRefValueSettingsModel.QuadrantMode.Bidirectional;
        }

        public override (bool, float) GetVoltageSlopeLimit()
        {
            // The first tuple item is the raw result of the connection check, returned under the
            // name given here, and the limit comes straight from Model whatever that check says.
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), limit: base.Model.MaxVoltageSlope);
        }

        public override bool SetVoltageSlopeLimit(float maxVoltageSlope)
        {
            // Both conditions must hold: a negative value, or NaN since NaN >= 0 is false, returns
            // false and keeps the old limit, so after construction SetVoltageSlopeLimit(-5) leaves
            // 1200 in place.
            if (base.ConnectionManager.IsConnectedToTopConDevice() && maxVoltageSlope >= 0)
            {
              // Set desired model
                base.Model.MaxVoltageSlope = maxVoltageSlope;
                return true;
            }
            return false;
        }

        public override (bool, bool) GetVoltageSlopeLimitActive()
        {
            // As with the limit getters, the flag is read from Model even when the connection
            // check returns false.
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), enableLimit: base.Model.VoltageSlopeLimitActive);
        }

        public override bool SetVoltageSlopeLimitActive(bool enable)
        {
            // The flag setters accept either bool, and the connection check is the only gate.
            if (base.ConnectionManager.IsConnectedToTopConDevice())
            {
                base.Model.VoltageSlopeLimitActive = enable;
                return true;
            }
            return false;
        }

        public override (bool, float) GetCurrentSlopeLimit()
        {
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), limit: base.Model.MaxCurrentSlope);
        }

        public override bool SetCurrentSlopeLimit(float maxCurrentSlope)
        {
            // Same gate as the voltage setter: on a connected manager SetCurrentSlopeLimit(0)
            // stores 0 and returns true, while -1 returns false and keeps the start value of 100.
            if (base.ConnectionManager.IsConnectedToTopConDevice() && maxCurrentSlope >= 0)
            {
                base.Model.MaxCurrentSlope = maxCurrentSlope;
                return true;
            }
            return false;
        }

        public override (bool, bool) GetCurrentSlopeLimitActive()
        {
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), enableLimit: base.Model.CurrentSlopeLimitActive);
        }

        public override bool SetCurrentSlopeLimitActive(bool enable)
        {
            if (base.ConnectionManager.IsConnectedToTopConDevice())
            {
                base.Model.CurrentSlopeLimitActive = enable;
                return true;
            }
            return false;
        }

        public override (bool, float) GetPowerSlopeLimit()
        {
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), limit: base.Model.MaxPowerSlope);
        }

        public override bool SetPowerSlopeLimit(float maxPowerSlope)
        {
            // Zero passes the check, so a power limit of 0 can be stored.
            if (base.ConnectionManager.IsConnectedToTopConDevice() && maxPowerSlope >= 0)
            {
                base.Model.MaxPowerSlope = maxPowerSlope;
                return true;
            }
            return false;
        }

        public override (bool, bool) GetPowerSlopeLimitActive()
        {
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), enableLimit: base.Model.PowerSlopeLimitActive);
        }

        public override bool SetPowerSlopeLimitActive(bool enable)
        {
            if (base.ConnectionManager.IsConnectedToTopConDevice())
            {
                base.Model.PowerSlopeLimitActive = enable;
                return true;
            }
            return false;
        }

        public override (bool, ConfigRefValueSettingsModel.QuadrantMode) GetQuadrantMode()
        {
            // The mode item is left unnamed in the tuple, unlike the value items of the other
            // getters.
            return (GetDataFailed: base.ConnectionManager.IsConnectedToTopConDevice(), base.Model.QuadrantModeSelection);
        }

        public override bool SetQuadrantMode(ConfigRefValueSettingsModel.QuadrantMode newMode)
        {
            // Only the connected branch stores the mode, but both branches return true, so the
            // result does not show whether newMode was kept.
            if (base.ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.QuadrantModeSelection = newMode;
                return true;
            }
            //Mode don't needed for TOPCon
            return true;
        }
    }
}
