/*
 * Exposes the I2T part of ILoadProtect: switching observation on and off, querying it, and reading
 * and writing the continuous current and the error and warning limits and times. Each call passes
 * CallerId; setters return the bool from ILoadProtect, getters return its float. The constructor
 * rejects a null system and then calls SetConnection, which fetches the LoadProtect object all
 * methods use.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class I2TProtection : Api.Internals.ApiBase
    {
        private readonly ISystem _system;

        /// <summary>
        /// The same ISystem.LoadProtect object is also used by the Power and Voltage classes for
        /// their own limits.
        /// </summary>
        private ILoadProtect LoadProtect { get; set; }

        private I2TProtection()
        { }

        /// <summary>
        /// Unlike the function-generator classes, callerId has no default here.
        /// </summary>
        internal I2TProtection(ISystem system, ILogging logger, byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // Fetched again from the system on every SetConnection call.
            LoadProtect = _system.LoadProtect;
        }

        internal bool EnableObservation()
        {
            return LoadProtect.EnableI2TObservation(CallerId);
        }

        internal bool DisableObservation()
        {
            return LoadProtect.DisableI2TObservation(CallerId);
        }

        internal bool IsObservationEnabled()
        {
            return LoadProtect.IsI2TObservationEnabled(CallerId);
        }

        internal float GetContinuousCurrent()
        {
            return LoadProtect.GetI2TContinuousCurrent(CallerId);
        }

        internal bool SetContinuousCurrent(float value)
        {
            return LoadProtect.SetI2TContinuousCurrent(value, CallerId);
        }

        /// <summary>
        /// Error and warning settings each come as a limit plus a time, read and written by
        /// separate calls.
        /// </summary>
        internal float GetCurrentErrorLimit()
        {
            return LoadProtect.GetI2TErrorLimit(CallerId);
        }

        internal bool SetCurrentErrorLimit(float value)
        {
            return LoadProtect.SetI2TErrorLimit(value, CallerId);
        }

        internal float GetCurrentErrorTime()
        {
            return LoadProtect.GetI2TErrorTime(CallerId);
        }

        internal bool SetCurrentErrorTime(float value)
        {
            return LoadProtect.SetI2TErrorTime(value, CallerId);
        }

        internal float GetCurrentWarningLimit()
        {
            return LoadProtect.GetI2TWarningLimit(CallerId);
        }

        internal bool SetCurrentWarningLimit(float value)
        {
            return LoadProtect.SetI2TWarningLimit(value, CallerId);
        }

        internal float GetCurrentWarningTime()
        {
            return LoadProtect.GetI2TWarningTime(CallerId);
        }

        internal bool SetCurrentWarningTime(float value)
        {
            return LoadProtect.SetI2TWarningTime(value, CallerId);
        }
    }
}
