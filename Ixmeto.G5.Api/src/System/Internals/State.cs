/*
 * Reads the system state for the API: the overall state, the error and warning flags, the incident
 * mask as a BitArray, and the list of incidents. SetConnection stores the caller id and
 * initialized flag and takes the system state interface. Each query forwards CallerId to it.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Ixmeto.Common.DeviceControl.Incidents;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class State : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private State()
        {
        }

        internal State(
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

            SystemState = _system.SystemState;
        }

        private ISystemState SystemState { get; set; }

        /// <summary>
        /// This class returns the mask as the interface gives it, without reading or altering its
        /// bits.
        /// </summary>
        internal BitArray GetIncidentMask()
        {
            return SystemState.GetIncidentMask(CallerId);
        }

        internal G5State GetState()
        {
            return SystemState.GetState(CallerId);
        }

        internal bool HasErrors()
        {
            return SystemState.HasErrors(CallerId);
        }

        internal bool HasWarnings()
        {
            return SystemState.HasWarnings(CallerId);
        }

        /// <summary>
        /// Unlike the other queries, this one takes the caller's cancellation token and passes it
        /// ahead of CallerId, so the caller controls cancellation of the incident read.
        /// </summary>
        internal IList<IIncident> GetIncidents(CancellationToken cancellationToken)
        {
            return SystemState.GetIncidents(cancellationToken, CallerId);
        }
    }
}
