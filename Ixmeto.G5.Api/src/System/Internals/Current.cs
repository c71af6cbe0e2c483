/*
 * Forwards one caller's current limits, delays and observation switches to the ILoadProtect taken
 * from an ISystem, and tags each call with the stored caller id. The constructor rejects a null
 * system and then calls SetConnection(true, callerId). That call sets CallerId, Initialized and
 * the LoadProtect reference, which every other method reads at call time. Float getters route
 * failures through LogAndWrapException from ApiBase. Setters and switch methods return the lower
 * layer's bool directly.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api.System.Internals
{
    /// <summary>
    /// Per-caller wrapper over the current limits, delays and observation switches in ILoadProtect.
    /// </summary>
    internal sealed class Current : Api.Internals.ApiBase
    {
        /// <summary>
        /// The system is kept so that SetConnection can read its LoadProtect again on each
        /// connection change.
        /// </summary>
        private readonly ISystem _system;

        /// <summary>
        /// The setter is private, so SetConnection is the only place in this class that replaces
        /// the reference.
        /// </summary>
        private ILoadProtect LoadProtect { get; set; }

        /// <summary>
        /// This constructor leaves _system and LoadProtect unset, and being private it can only be
        /// used from inside this class.
        /// </summary>
        private Current()
        { }

        /// <summary>
        /// Because callerId is a byte, ids range from 0 to 255. The base constructor receives the
        /// logger before this body runs.
        /// </summary>
        internal Current(ISystem system, ILogging logger, byte callerId)
            : base(logger)
        {
            // The check must come before SetConnection, which dereferences _system. A null system
            // therefore fails here with ArgumentNullException naming the parameter.
            _system = system ?? throw new ArgumentNullException(nameof(system));

            // Passing true marks the wrapper as initialized as soon as it is constructed.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // CallerId and Initialized are assigned for a disconnect too. Only the flag differs
            // from a connect.
            CallerId = callerId;
            Initialized = connected;

            // LoadProtect is fetched from the system on each connection change, so after a
            // reconnect calls go to the current instance.
            LoadProtect = _system.LoadProtect;
        }

        /// <summary>
        /// Getters log and rethrow the exception wrapped by LogAndWrapException. Setters and
        /// observation switches let exceptions pass through unchanged and otherwise report through
        /// their bool result.
        /// </summary>
        internal float GetMaximumErrorLevel()
        {
            try
            {
                // CallerId goes with every request, so the lower layer returns the value for this
                // caller.
                return LoadProtect.GetMaximumCurrentErrorLevel(CallerId);
            }
            catch (Exception exception)
            {
                // LogAndWrapException returns an exception rather than throwing it. The throw here
                // replaces the original exception with the wrapped one.
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// The value is passed on unchanged, and range checks happen in the lower layer.
        /// </summary>
        internal bool SetMaximumErrorLevel(float value)
        {
            // Exceptions from the lower layer reach the caller unlogged because there is no try
            // block here.
            return LoadProtect.SetMaximumCurrentErrorLevel(value, CallerId);
        }

        internal float GetMinimumErrorLevel()
        {
            try
            {
                return LoadProtect.GetMinimumCurrentErrorLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumErrorLevel(float value)
        {
            // Works like SetMaximumErrorLevel but targets the minimum error level of this caller.
            return LoadProtect.SetMinimumCurrentErrorLevel(value, CallerId);
        }

        internal float GetMaximumErrorDelay()
        {
            try
            {
                return LoadProtect.GetMaximumCurrentErrorDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMaximumErrorDelay(float value)
        {
            // The delay is a float and goes through unchanged, like the levels.
            return LoadProtect.SetMaximumCurrentErrorDelay(value, CallerId);
        }

        internal float GetMinimumErrorDelay()
        {
            try
            {
                return LoadProtect.GetMinimumCurrentErrorDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumErrorDelay(float value)
        {
            return LoadProtect.SetMinimumCurrentErrorDelay(value, CallerId);
        }

        /// <summary>
        /// Minimum and maximum observation are separate switches, and toggling one leaves the other
        /// as it was.
        /// </summary>
        internal bool DisableMinimumObservation()
        {
            // Only the caller id is needed, because the switch itself holds no value.
            return LoadProtect.DisableMinimumCurrentObservation(CallerId);
        }

        internal bool EnableMinimumObservation()
        {
            return LoadProtect.EnableMinimumCurrentObservation(CallerId);
        }

        internal bool IsMinimumObservationEnabled()
        {
            // This query returns the lower layer's bool directly, with no logging or wrapping,
            // unlike the float getters.
            return LoadProtect.IsMinimumCurrentObservationEnabled(CallerId);
        }

        internal bool DisableMaximumObservation()
        {
            return LoadProtect.DisableMaximumCurrentObservation(CallerId);
        }

        internal bool EnableMaximumObservation()
        {
            return LoadProtect.EnableMaximumCurrentObservation(CallerId);
        }

        internal bool IsMaximumObservationEnabled()
        {
            // Works like the minimum query but reports the maximum observation switch.
            return LoadProtect.IsMaximumCurrentObservationEnabled(CallerId);
        }

        /// <summary>
        /// Warning levels and delays are stored separately from the error ones, and nothing here
        /// enforces any ordering between them.
        /// </summary>
        internal float GetMaximumWarningLevel()
        {
            try
            {
                return LoadProtect.GetMaximumCurrentWarningLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMaximumWarningLevel(float value)
        {
            // Warning setters follow the same pattern as the error setters and target the warning
            // values.
            return LoadProtect.SetMaximumCurrentWarningLevel(value, CallerId);
        }

        internal float GetMinimumWarningLevel()
        {
            try
            {
                return LoadProtect.GetMinimumCurrentWarningLevel(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumWarningLevel(float value)
        {
            return LoadProtect.SetMinimumCurrentWarningLevel(value, CallerId);
        }

        internal float GetMaximumWarningDelay()
        {
            try
            {
                return LoadProtect.GetMaximumCurrentWarningDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMaximumWarningDelay(float value)
        {
            return LoadProtect.SetMaximumCurrentWarningDelay(value, CallerId);
        }

        internal float GetMinimumWarningDelay()
        {
            try
            {
                // Of the getters, this last one also wraps any failure through
                // LogAndWrapException.
                return LoadProtect.GetMinimumCurrentWarningDelay(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        internal bool SetMinimumWarningDelay(float value)
        {
            // This setter completes the warning set and, like the others, passes the value and the
            // caller id on unchanged.
            return LoadProtect.SetMinimumCurrentWarningDelay(value, CallerId);
        }
    }
}
