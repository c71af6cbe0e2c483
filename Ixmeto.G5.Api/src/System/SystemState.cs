using System;
using System.Collections.Generic;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Interface for getting overall system/device state.
    /// </summary>
    public sealed class SystemState : ApiBase
    {
        #region Constructors

        private SystemState()
        {
        }

        internal SystemState(SystemMediator systemMediator, ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            _systemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));

            // State owns the device state reads; the mediator is used only for the connection
            // check in IsVoltageOn.
            State = new State(system, logger, callerId);

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        /// <summary>
        /// On disconnect State is released; a second disconnect would dereference null.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            if (!Initialized)
            {
                State.SetConnection(false, 0);
                State = null;
            }
        }

        #endregion

        #region Private

        private State State { get; set; }

        private readonly SystemMediator _systemMediator;

        #endregion

        #region Public

        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the current device state.
        /// private void GetState()
        /// {
        ///     var state = _systemState.GetState();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns the current device state.</returns>
        public G5State GetState()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return State.GetState();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if errors exist.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if errors exist.
        /// private bool HasErrors()
        /// {
        ///      var hasError = _systemState.HasErrors();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns <c>true</c> if error exists, otherwise <c>false</c>.</returns>
        public bool HasErrors()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return State.HasErrors();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if warnings exist.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if warnings exist.
        /// private bool HasWarnings()
        /// {
        ///     var hasWarning = _systemState.HasWarnings();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns <c>true</c> if warning exists, otherwise <c>false</c>.</returns>
        public bool HasWarnings()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return State.HasWarnings();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Gets the current incidents.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets a list of the current incidents.
        /// private IList<Incident> GetIncidents()
        /// {
        ///     var incidents = _systemState.GetIncidents(); 
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns a list of the current incidents.</returns>
        public IList<Incident> GetIncidents()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                var incidents = new List<Incident>();

                #pragma warning disable 618
                // The obsolete overload is used on purpose, with the warning silenced, and it runs
                // without cancellation.
                var cpiIncidents = State.GetIncidents(global::System.Threading.CancellationToken.None);
                #pragma warning restore 618

                // Each device incident is wrapped in a public Incident; an empty source gives an
                // empty list, never null.
                foreach (Ixmeto.Common.DeviceControl.Incidents.IIncident incident in cpiIncidents)
                {
                    incidents.Add(new Incident(incident));
                }

                return incidents;
            }
            catch (Exception exception) {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Check if the device output is on.
        /// </summary>
        /// <example> returns <c>true</c> when the State is 'VoltageOn'</example>
        /// <example> returns <c>false</c> when the State is 'PowerUp', 'VoltageOnLeave' or 'Ready'</example>
        /// <returns>The voltage state.</returns>
        public bool IsVoltageOn()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // When the mediator is disconnected the result is false without asking the device,
                // so no read is attempted.
                if (_systemMediator.IsConnected == false) return false;

                switch (State.GetState())
                {
                    case G5State.VoltageOn:
                        return true;
                    case G5State.VoltageOnLeave:
                    case G5State.Ready:
                        return false;
                    // Any other state, such as PowerUp, counts as off, which matches the
                    // explicit cases above.
                    default:
                        return false;
                }
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion
    }
}
