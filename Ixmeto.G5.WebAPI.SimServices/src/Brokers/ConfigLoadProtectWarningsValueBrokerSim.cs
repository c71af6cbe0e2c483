/*
 * Serves the simulated load-protection warning settings. Voltage, current and power each have an
 * upper and lower limit, an upper and lower warning delay, and an active flag, all held in
 * WarningsModel. Every getter returns a tuple: the first item is the current
 * IsConnectedToTopConDevice result, and the second is the stored value, which is read whether or
 * not a device is connected. Every setter writes only while that check is true; otherwise it
 * leaves the model untouched and returns false. The constructor passes its three dependencies
 * unchanged to the base class.
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Helper;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    /// <summary>
    /// Broker to request / set the warning values depending on the mode
    /// returned value tuples:
    /// first the return state is given by 'true' if the request/set succeed
    /// second entry is the requested value.
    ///  - Get: request value from simulation instance
    ///  - Set: write value to simulation instance
    /// No simulation => no status "on"
    /// </summary>
    public class ConfigLoadProtectWarningsValueBrokerSim :
        ConfigLoadProtectLWarningsValueBrokerBase
    {
        /// <summary>
        /// Adds no state of its own. The propagator, connection manager and settings are handed to
        /// the base constructor, and ConnectionManager and WarningsModel, used below, are not
        /// assigned here.
        /// </summary>
        public ConfigLoadProtectWarningsValueBrokerSim(IConfigLoadProtectWarningsValuePropagator valPropagator,
                                                       ITargetConnectionManager connectionMgr,
                                                       IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
        }

        /// <summary>
        /// The first item reflects connection state, not whether a value was ever set. While
        /// disconnected the caller gets (false, x), where x is whatever WarningsModel currently
        /// holds, so callers should check the flag before trusting the number.
        /// </summary>
        public override (bool, float) GetVoltageUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.VoltageUpperWarningLimit);
        }

        /// <summary>
        /// Any float is stored as given, with no range check and no comparison against
        /// VoltageLowerWarningLimit. For example, upperLimit = -5 is stored while connected and the
        /// method returns true.
        /// </summary>
        public override bool SetVoltageUpperLimit(float upperLimit)
        {
            // The connection is checked once before the write. If the check is false, the previous
            // limit stays in place and the false result tells the caller nothing was changed.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.VoltageUpperWarningLimit = upperLimit;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetVoltageLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.VoltageLowerWarningLimit);
        }

        public override bool SetVoltageLowerLimit(float voltageLowerLimit)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.VoltageLowerWarningLimit = voltageLowerLimit;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Delay values are floats named in milliseconds, and this getter/setter pair follows the
        /// same connection-gated pattern as the limits.
        /// </summary>
        public override (bool, float) GetVoltageUpperLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.VoltageUpperWarningLimitDelay);
        }

        public override bool SetVoltageUpperLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.VoltageUpperWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetVoltageLowerLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.VoltageLowerWarningLimitDelay);
        }

        public override bool SetVoltageLowerLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.VoltageLowerWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// For the active flag the tuple is (bool, bool). So (true, false) means connected with
        /// voltage warnings switched off, while (false, true) means disconnected, and the true only
        /// repeats the stored flag.
        /// </summary>
        public override (bool, bool) GetVoltageWarningsActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.VoltageWarningsActive);
        }

        public override bool SetVoltageWarningsActive(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.VoltageWarningsActive = enable;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The current members mirror the voltage members one for one, reading and writing the
        /// Current* properties of WarningsModel behind the same connection check.
        /// </summary>
        public override (bool, float) GetCurrentUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.CurrentUpperWarningLimit);
        }

        public override bool SetCurrentUpperLimit(float upperLimit)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.CurrentUpperWarningLimit = upperLimit;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetCurrentLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.CurrentLowerWarningLimit);
        }

        public override bool SetCurrentLowerLimit(float lowerLimit)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.CurrentLowerWarningLimit = lowerLimit;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetCurrentUpperLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.CurrentUpperWarningLimitDelay);
        }

        public override bool SetCurrentUpperLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.CurrentUpperWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetCurrentLowerLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.CurrentLowerWarningLimitDelay);
        }

        public override bool SetCurrentLowerLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.CurrentLowerWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        public override (bool, bool) GetCurrentWarningsActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.CurrentWarningsActive);
        }

        public override bool SetCurrentWarningsActive(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.CurrentWarningsActive = enable;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The power members follow the same pattern as voltage and current. A change to the gating
        /// rule has to be repeated in each of the thirty overrides to keep the three groups
        /// consistent.
        /// </summary>
        public override (bool, float) GetPowerUpperLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.PowerUpperWarningLimit);
        }

        public override bool SetPowerUpperLimit(float upperLimit)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.PowerUpperWarningLimit = upperLimit;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetPowerLowerLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.PowerLowerWarningLimit);
        }

        public override bool SetPowerLowerLimit(float lowerLimit)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.PowerLowerWarningLimit = lowerLimit;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetPowerUpperLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.PowerUpperWarningLimitDelay);
        }

        public override bool SetPowerUpperLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.PowerUpperWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetPowerLowerLimitWarningDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.PowerLowerWarningLimitDelay);
        }

        public override bool SetPowerLowerLimitWarningDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.PowerLowerWarningLimitDelay = delayMs;
                return true;
            }
            else
                return false;
        }

        public override (bool, bool) GetPowerWarningsActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), WarningsModel.PowerWarningsActive);
        }

        /// <summary>
        /// This is the last setter of the power group. Like the others, it returns true only when
        /// the connection check passes and the flag has been written.
        /// </summary>
        public override bool SetPowerWarningsActive(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                WarningsModel.PowerWarningsActive = enable;
                return true;
            }
            else
                return false;
        }
    }
}
