/*
 * Incident data for support files: a list of current incidents plus the incident history.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    public interface IIncidentData
    {
        List<IncidentInformation> CurrentIncidents { get; }

        IncidentHistory IncidentHistory { get; }
    }
}
