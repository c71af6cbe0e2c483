/*
 * Serves simulated sensing settings held in SensingModel: voltage sensing on/off, maximum voltage
 * compensation, drop observation on/off, and the drop level and drop delay limits. Getters pair
 * the IsConnectedToTopConDevice result with the stored value. Setters write only while connected,
 * and the three numeric setters also require a value of zero or more.
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Helper;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    public class ConfigSensingValueBrokerSim :
        ConfigSensingValueBrokerBase
    {
        public ConfigSensingValueBrokerSim(IConfigSensingValuePropagator valPropagator,
                                     ITargetConnectionManager connectionMgr,
                                     IWebApiSettings settings) : base(valPropagator, connectionMgr, settings)
        {
        }

        /// <summary>
        /// Boolean settings take no value check; only the connection gates the write in the setter
        /// below.
        /// </summary>
        public override (bool, bool) GetVoltageSenseActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), SensingModel.VoltageSensingActive);
        }

        public override bool SetVoltageSenseActive(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                SensingModel.VoltageSensingActive = enable;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetMaximumVoltageCompensation()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), SensingModel.MaxVoltageCompensation);
        }

        /// <summary>
        /// The connection test runs first and &amp;&amp; short-circuits, so while disconnected the
        /// value is not examined. Both failure causes return false, so callers cannot tell them
        /// apart.
        /// </summary>
        public override bool SetMaximumVoltageCompensation(float adjustValue)
        {
            // A negative value such as -0.5f fails the comparison and is rejected. NaN also fails,
            // because any comparison with NaN is false, while 0.0f itself is accepted.
            if (ConnectionManager.IsConnectedToTopConDevice() &&
                adjustValue >= 0.0f)
            {
                SensingModel.MaxVoltageCompensation = adjustValue;
                return true;
            }
            else
                return false;
        }

        public override (bool, bool) GetSensingObservationActive()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), SensingModel.SensingDropObservationActive);
        }

        public override bool SetSensingObservationActive(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                SensingModel.SensingDropObservationActive = enable;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetDropVoltageMaxLevel()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), SensingModel.MaxVoltageDropLevel);
        }

        public override bool SetDropVoltageMaxLevel(float level)
        {
            if (ConnectionManager.IsConnectedToTopConDevice() &&
                level >= 0.0f)
            {
                SensingModel.MaxVoltageDropLevel = level;
                return true;
            }
            else
                return false;
        }

        public override (bool, float) GetDropVoltageMaxDelayMs()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), SensingModel.MaxVoltageDropDelayMs);
        }

        /// <summary>
        /// Same rule as the other numeric setters: delayMs = 0 is stored, while delayMs = -1
        /// returns false and leaves MaxVoltageDropDelayMs unchanged.
        /// </summary>
        public override bool SetDropVoltageMaxDelayMs(float delayMs)
        {
            if (ConnectionManager.IsConnectedToTopConDevice() &&
                delayMs >= 0.0f)
            {
                SensingModel.MaxVoltageDropDelayMs = delayMs;
                return true;
            }
            else
                return false;
        }
    }
}
