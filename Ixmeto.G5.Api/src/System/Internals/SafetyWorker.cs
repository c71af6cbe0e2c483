/*
 * Exposes the system's safety interface to the API. Output discharge at voltage off can be
 * switched and queried, and the safety state, configuration, interlock timings, relay
 * availability, and residual and PE voltage readings can be read. SetConnection stores the caller
 * id and initialized flag and takes the safety interface from the system. Each method then makes
 * one call on it with CallerId and returns the result unchanged.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class SafetyWorker : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private SafetyWorker()
        {
        }

        internal SafetyWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // Refreshed on each SetConnection call, which is why the constructor assigns the
            // system before calling it.
            Safety = _system.Safety;
        }

        private ISafety Safety { get; set; }

        /// <summary>
        /// Enable and disable return the bool from the safety interface, so a false result reaches
        /// the caller as a value.
        /// </summary>
        internal bool EnableDischargeOutputAtVoltageOff()
        {
            return Safety.EnableDischargeOutputAtVoltageOff(CallerId);
        }

        internal bool DisableDischargeOutputAtVoltageOff()
        {
            return Safety.DisableDischargeOutputAtVoltageOff(CallerId);
        }

        internal bool IsDischargeOutputAtVoltageOffEnabled()
        {
            return Safety.IsDischargeOutputAtVoltageOffEnabled(CallerId);
        }

        internal SafetyState GetSafetyState()
        {
            return Safety.GetSafetyState(CallerId);
        }

        internal SafetyConfiguration GetSafetyConfiguration()
        {
            return Safety.GetSafetyConfiguration(CallerId);
        }

        /// <summary>
        /// Both interlock check timings come back as the ushort the safety interface returns, with
        /// no unit conversion in this class.
        /// </summary>
        internal ushort GetInterlockCheckPowerUpTime()
        {
            return Safety.GetInterlockCheckPowerUpTime(CallerId);
        }

        internal ushort GetInterlockCheckSafetyRelayDelay()
        {
            return Safety.GetInterlockCheckSafetyRelayDelay(CallerId);
        }

        internal bool IsSafetyRelayAvailable()
        {
            return Safety.IsSafetyRelayAvailable(CallerId);
        }

        internal ResidualVoltageState GetResidualVoltageState()
        {
            return Safety.GetResidualVoltageState(CallerId);
        }

        internal float GetResidualVoltageLevel()
        {
            return Safety.GetResidualVoltageLevel(CallerId);
        }

        internal float GetMaximumVoltageAgainstPe()
        {
            return Safety.GetMaximumVoltageAgainstPe(CallerId);
        }
    }
}
