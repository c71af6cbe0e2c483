/*
 * Exposes the power limits of ILoadProtect: maximum and minimum error and warning levels and
 * delays, and switching maximum and minimum observation on and off. Each call passes CallerId.
 * Every level and delay getter catches any exception, passes it to LogAndWrapException and throws
 * what that returns, while setters and observation methods let exceptions from ILoadProtect reach
 * the caller unchanged. The constructor rejects a null system and then calls SetConnection, which
 * fetches the LoadProtect object all methods use.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class Power : Api.Internals.ApiBase
    {
        private readonly ISystem _system;

        /// <summary>
        /// Shared with I2TProtection and Voltage, which read the same ISystem.LoadProtect.
        /// </summary>
        private ILoadProtect LoadProtect { get; set; }

        private Power()
        { }

        internal Power(ISystem system, ILogging logger, byte callerId)
            :base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            // Runs after _system is assigned, because SetConnection reads _system.LoadProtect.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            LoadProtect = _system.LoadProtect;
        }

        internal float GetMaximumErrorLevel()
        {
            try
            {
                // Any exception from this call is caught below.
                return LoadProtect.GetMaximumPowerErrorLevel(CallerId);
            }
            catch (Exception exception)
            {
                // The exception thrown is the one LogAndWrapException returns, not the original,
                // so callers see that type.
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Not wrapped: an exception from the setter reaches the caller as thrown by ILoadProtect.
        /// </summary>
        internal bool SetMaximumErrorLevel(float value)
        {
            return LoadProtect.SetMaximumPowerErrorLevel(value, CallerId);
        }

        internal float GetMinimumErrorLevel()
        {
            try
            {
                // Same catch-and-wrap as GetMaximumErrorLevel.
                return LoadProtect.GetMinimumPowerErrorLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumErrorLevel(float value)
        {
            return LoadProtect.SetMinimumPowerErrorLevel(value, CallerId);
        }

        internal float GetMaximumErrorDelay()
        {
            try
            {
                // Delays follow the same wrap pattern as levels.
                return LoadProtect.GetMaximumPowerErrorDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMaximumErrorDelay(float value)
        {
            return LoadProtect.SetMaximumPowerErrorDelay(value, CallerId);
        }

        internal float GetMinimumErrorDelay()
        {
            try
            {
                // Wrapped like the other getters.
                return LoadProtect.GetMinimumPowerErrorDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumErrorDelay(float value)
        {
            return LoadProtect.SetMinimumPowerErrorDelay(value, CallerId);
        }

        /// <summary>
        /// Minimum and maximum observation are switched by separate calls, each returning the
        /// ILoadProtect result.
        /// </summary>
        internal bool DisableMinimumObservation()
        {
            return LoadProtect.DisableMinimumPowerObservation(CallerId);
        }

        internal bool EnableMinimumObservation()
        {
            return LoadProtect.EnableMinimumPowerObservation(CallerId);
        }

        internal bool IsMinimumObservationEnabled()
        {
            return LoadProtect.IsMinimumPowerObservationEnabled(CallerId);
        }

        internal bool DisableMaximumObservation()
        {
            return LoadProtect.DisableMaximumPowerObservation(CallerId);
        }

        internal bool EnableMaximumObservation()
        {
            return LoadProtect.EnableMaximumPowerObservation(CallerId);
        }

        internal bool IsMaximumObservationEnabled()
        {
            return LoadProtect.IsMaximumPowerObservationEnabled(CallerId);
        }

        internal float GetMaximumWarningLevel()
        {
            try
            {
                // Warning levels and delays use the same wrapped-getter, unwrapped-setter split as
                // error levels.
                return LoadProtect.GetMaximumPowerWarningLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMaximumWarningLevel(float value)
        {
            return LoadProtect.SetMaximumPowerWarningLevel(value, CallerId);
        }

        internal float GetMinimumWarningLevel()
        {
            try
            {
                return LoadProtect.GetMinimumPowerWarningLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumWarningLevel(float value)
        {
            return LoadProtect.SetMinimumPowerWarningLevel(value, CallerId);
        }

        internal float GetMaximumWarningDelay()
        {
            try
            {
                return LoadProtect.GetMaximumPowerWarningDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Unwrapped setter, like the others in this class.
        /// </summary>
        internal bool SetMaximumWarningDelay(float value)
        {
            return LoadProtect.SetMaximumPowerWarningDelay(value, CallerId);
        }

        internal float GetMinimumWarningDelay()
        {
            try
            {
                return LoadProtect.GetMinimumPowerWarningDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumWarningDelay(float value)
        {
            return LoadProtect.SetMinimumPowerWarningDelay(value, CallerId);
        }
    }
}
