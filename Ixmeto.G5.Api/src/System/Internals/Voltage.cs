/*
 * Exposes the voltage limits of ILoadProtect: maximum and minimum error and warning levels and
 * delays, switching maximum and minimum observation on and off, and the lower trip limit
 * activation delay. Each call passes CallerId and returns the ILoadProtect result directly. Unlike
 * Power, no getter here catches or wraps exceptions, so they reach the caller as thrown. The
 * constructor rejects a null system and then calls SetConnection, which fetches the LoadProtect
 * object all methods use.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class Voltage : Api.Internals.ApiBase
    {
        private readonly ISystem _system;

        /// <summary>
        /// Same ISystem.LoadProtect object that Power and I2TProtection use.
        /// </summary>
        private ILoadProtect LoadProtect { get; set; }

        private Voltage()
        { }

        internal Voltage(ISystem system, ILogging logger, byte callerId)
            :base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            // Must follow the assignment of _system, because SetConnection reads
            // _system.LoadProtect.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // Fetched again on every SetConnection call, whatever the connected flag is.
            LoadProtect = _system.LoadProtect;
        }

        internal float GetMaximumErrorLevel()
        {
            // No try/catch here, unlike the matching getter in Power.
            return LoadProtect.GetMaximumVoltageErrorLevel(CallerId);
        }

        internal bool SetMaximumErrorLevel(float value)
        {
            return LoadProtect.SetMaximumVoltageErrorLevel(value, CallerId);
        }

        internal float GetMinimumErrorLevel()
        {
            return LoadProtect.GetMinimumVoltageErrorLevel(CallerId);
        }

        internal bool SetMinimumErrorLevel(float value)
        {
            return LoadProtect.SetMinimumVoltageErrorLevel(value, CallerId);
        }

        /// <summary>
        /// Error delays pair with the error levels above, each read and written separately.
        /// </summary>
        internal float GetMaximumErrorDelay()
        {
            return LoadProtect.GetMaximumVoltageErrorDelay(CallerId);
        }

        internal bool SetMaximumErrorDelay(float value)
        {
            return LoadProtect.SetMaximumVoltageErrorDelay(value, CallerId);
        }

        internal float GetMinimumErrorDelay()
        {
            return LoadProtect.GetMinimumVoltageErrorDelay(CallerId);
        }

        internal bool SetMinimumErrorDelay(float value)
        {
            return LoadProtect.SetMinimumVoltageErrorDelay(value, CallerId);
        }

        /// <summary>
        /// Minimum and maximum observation are switched by separate calls.
        /// </summary>
        internal bool DisableMinimumObservation()
        {
            return LoadProtect.DisableMinimumVoltageObservation(CallerId);
        }

        internal bool EnableMinimumObservation()
        {
            return LoadProtect.EnableMinimumVoltageObservation(CallerId);
        }

        internal bool IsMinimumObservationEnabled()
        {
            return LoadProtect.IsMinimumVoltageObservationEnabled(CallerId);
        }

        internal bool DisableMaximumObservation()
        {
            return LoadProtect.DisableMaximumVoltageObservation(CallerId);
        }

        internal bool EnableMaximumObservation()
        {
            return LoadProtect.EnableMaximumVoltageObservation(CallerId);
        }

        internal bool IsMaximumObservationEnabled()
        {
            return LoadProtect.IsMaximumVoltageObservationEnabled(CallerId);
        }

        /// <summary>
        /// Warning levels and delays mirror the error settings, on separate ILoadProtect members.
        /// </summary>
        internal float GetMaximumWarningLevel()
        {
            return LoadProtect.GetMaximumVoltageWarningLevel(CallerId);
        }

        internal bool SetMaximumWarningLevel(float value)
        {
            return LoadProtect.SetMaximumVoltageWarningLevel(value, CallerId);
        }

        internal float GetMinimumWarningLevel()
        {
            return LoadProtect.GetMinimumVoltageWarningLevel(CallerId);
        }

        internal bool SetMinimumWarningLevel(float value)
        {
            return LoadProtect.SetMinimumVoltageWarningLevel(value, CallerId);
        }

        internal float GetMaximumWarningDelay()
        {
            return LoadProtect.GetMaximumVoltageWarningDelay(CallerId);
        }

        internal bool SetMaximumWarningDelay(float value)
        {
            return LoadProtect.SetMaximumVoltageWarningDelay(value, CallerId);
        }

        internal float GetMinimumWarningDelay()
        {
            return LoadProtect.GetMinimumVoltageWarningDelay(CallerId);
        }

        internal bool SetMinimumWarningDelay(float value)
        {
            return LoadProtect.SetMinimumVoltageWarningDelay(value, CallerId);
        }

        /// <summary>
        /// The lower trip limit activation delay maps to ILoadProtect's
        /// MinimumVoltageActivationDelay; this member has no Power counterpart in this code.
        /// </summary>
        internal float GetLowerTripLimitActivationDelay()
        {
            return LoadProtect.GetMinimumVoltageActivationDelay(CallerId);
        }

        /// <summary>
        /// Writes the same minimum-voltage activation delay that the getter above reads.
        /// </summary>
        internal bool SetLowerTripLimitActivationDelay(float value)
        {
            return LoadProtect.SetMinimumVoltageActivationDelay(value, CallerId);
        }
    }
}
