/*
 * Reports device state: the overall G5State and whether errors or warnings exist. Incident lists
 * can be fetched in full, limited to a count, or within a DateTime interval, and every listing
 * takes a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    using Ixmeto.Common.DeviceControl.Incidents;
    using Ixmeto.G5.Common;

    public interface IState
    {
        G5State GetState(byte callerId = 0);


        bool HasErrors(byte callerId = 0);


        bool HasWarnings(byte callerId = 0);


        IList<IIncident> GetIncidents(CancellationToken cancellationToken, byte callerId = 0);

        IList<IIncident> GetIncidents(uint numberOfIncidents, CancellationToken cancellationToken, byte callerId = 0);


        IList<IIncident> GetIncidents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CancellationToken cancellationToken, byte callerId = 0);

    }
}
