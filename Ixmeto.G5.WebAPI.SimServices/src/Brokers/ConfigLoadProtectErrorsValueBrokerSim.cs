/*
 * Simulates the protection-error settings for voltage, current and power by keeping them in the
 * inherited ErrorsModel rather than reading or writing hardware. Each quantity has an upper and a
 * lower trip limit, a delay for each limit, and an active flag, and each of these has an
 * overridden getter and setter here. Getters pair the result of the inherited ConnectionManager's
 * connection check with the stored value. Setters write to ErrorsModel only while that check
 * reports true, and they return whether the write happened. No value is validated or converted, so
 * a set followed by a get while connected returns exactly what was stored.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    /// <summary>
    /// Every override follows one of two shapes, a connection-tagged read or a connection-gated
    /// write, so a change to the gating rule has to be repeated in each accessor below.
    /// </summary>
    public class ConfigLoadProtectErrorsValueBrokerSim : ConfigLoadProtectErrorsValueBrokerBase
    {
        /// <summary>
        /// Forwards the propagator, connection manager and settings to the base class;
        /// ConnectionManager and ErrorsModel used below are base members, and nothing extra is
        /// stored here.
        /// </summary>
        public ConfigLoadProtectErrorsValueBrokerSim(IConfigLoadProtectErrorsValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
        }

        /// <summary>
        /// The stored value is read whether or not a device is connected. When the first element (connected)
        /// is false, callers must discard the second element.
        /// </summary>
        public override (bool, float) GetVoltageUpperTripLimit()
        {
            // Connection and value come from two separate reads, connection first, so the flag
            // describes the moment just before the value is read rather than a locked snapshot of
            // both.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.VoltageUpperErrorLimit);
        }

        public override bool SetVoltageUpperTripLimit(float upperTripLimit)
        {
            // Starts false so that a disconnected call falls through, reports failure and leaves
            // the model untouched.
            bool result = false;

            // When disconnected, the stored limit keeps its old value: calling with 12.5f then
            // returns false, and a later connected get still yields the earlier limit.
            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Stored as given, with no range check and no comparison against
                // VoltageLowerErrorLimit, so an upper limit below the lower one is accepted.
                ErrorsModel.VoltageUpperErrorLimit = upperTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetVoltageLowerTripLimit()
        {
            // As with the upper limit, the lower value is returned even while disconnected, tagged
            // with false.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.VoltageLowerErrorLimit);
        }

        public override bool SetVoltageLowerTripLimit(float voltageLowerTripLimit)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Not compared with VoltageUpperErrorLimit, so a lower limit above the upper one
                // can be stored.
                ErrorsModel.VoltageLowerErrorLimit = voltageLowerTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetVoltageUpperTripLimitErrorDelayMs()
        {
            // The delay is held as a float, so a fractional value such as 2.5f comes back
            // unchanged; no rounding happens here.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.VoltageUpperErrorLimitDelay);
        }

        public override bool SetVoltageUpperTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Any float is stored, including negative values or NaN, because nothing here
                // clamps the delay.
                ErrorsModel.VoltageUpperErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetVoltageLowerTripLimitErrorDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.VoltageLowerErrorLimitDelay);
        }

        public override bool SetVoltageLowerTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                ErrorsModel.VoltageLowerErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, bool) GetVoltageLimitsActive()
        {
            // Both items are bools, so (false, true) is possible when a flag set earlier is read
            // while disconnected; callers must check the first item before trusting the second.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.VoltageLimitsActive);
        }

        public override bool SetVoltageLimitsActive(bool enable)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Only the flag changes: the stored limits and delays keep their values when
                // limits are enabled or disabled.
                ErrorsModel.VoltageLimitsActive = enable;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetCurrentUpperTripLimit()
        {
            // Current settings use their own ErrorsModel fields, so setting a voltage limit never
            // changes a current limit, and vice versa.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.CurrentUpperErrorLimit);
        }

        public override bool SetCurrentUpperTripLimit(float upperTripLimit)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Stored without checking it against CurrentLowerErrorLimit.
                ErrorsModel.CurrentUpperErrorLimit = upperTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetCurrentLowerTripLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.CurrentLowerErrorLimit);
        }

        public override bool SetCurrentLowerTripLimit(float lowerTripLimit)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Stored without checking it against CurrentUpperErrorLimit.
                ErrorsModel.CurrentLowerErrorLimit = lowerTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetCurrentUpperTripLimitErrorDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.CurrentUpperErrorLimitDelay);
        }

        public override bool SetCurrentUpperTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Any float is accepted as the delay, including negative values.
                ErrorsModel.CurrentUpperErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetCurrentLowerTripLimitErrorDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.CurrentLowerErrorLimitDelay);
        }

        public override bool SetCurrentLowerTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                ErrorsModel.CurrentLowerErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, bool) GetCurrentLimitsActive()
        {
            // The flag is returned even while disconnected, so the first item decides whether the
            // second can be used.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.CurrentLimitsActive);
        }

        public override bool SetCurrentLimitsActive(bool enable)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Toggles only the current flag; the current limits and delays stay as stored.
                ErrorsModel.CurrentLimitsActive = enable;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetPowerUpperTripLimit()
        {
            // Power settings use their own ErrorsModel fields, independent of the voltage and
            // current ones.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.PowerUpperErrorLimit);
        }

        public override bool SetPowerUpperTripLimit(float upperTripLimit)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Stored without checking it against PowerLowerErrorLimit.
                ErrorsModel.PowerUpperErrorLimit = upperTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetPowerLowerTripLimit()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.PowerLowerErrorLimit);
        }

        public override bool SetPowerLowerTripLimit(float lowerTripLimit)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Stored without checking it against PowerUpperErrorLimit.
                ErrorsModel.PowerLowerErrorLimit = lowerTripLimit;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetPowerUpperTripLimitErrorDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.PowerUpperErrorLimitDelay);
        }

        public override bool SetPowerUpperTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                ErrorsModel.PowerUpperErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, float) GetPowerLowerTripLimitErrorDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.PowerLowerErrorLimitDelay);
        }

        public override bool SetPowerLowerTripLimitErrorDelayMs(float delayMs)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Any float is accepted as the delay, including negative values or NaN.
                ErrorsModel.PowerLowerErrorLimitDelay = delayMs;
                result = true;
            }

            return result;
        }

        public override (bool, bool) GetPowerLimitsActive()
        {
            // Returns (connected, flag); the flag can be read while disconnected, so the first
            // item must be checked.
            return (ConnectionManager.IsConnectedToTopConDevice(), ErrorsModel.PowerLimitsActive);
        }

        public override bool SetPowerLimitsActive(bool enable)
        {
            bool result = false;

            if (ConnectionManager.IsConnectedToTopConDevice() == true)
            {
                // Toggles only the power flag; the power limits and delays keep their values.
                ErrorsModel.PowerLimitsActive = enable;
                result = true;
            }

            // True means ErrorsModel now holds the requested flag; false means the model was left
            // unchanged.
            return result;
        }
    }
}
