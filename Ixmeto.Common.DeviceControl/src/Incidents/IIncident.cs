using System;

namespace Ixmeto.Common.DeviceControl.Incidents
{
    /// <summary>
    ///     Defining data off an incident
    /// </summary>
    public interface IIncident : IComparable<IIncident>
    {
        /// <summary>
        ///     Just a position number - id is necessary to read more details from communication channel with
        /// </summary>
        ushort Code { get; }

        /// <summary>
        ///     Group id for gathering errors with same meaning (e.g. Error is group 17)
        /// </summary>
        ushort Group { get; }

        /// <summary>
        ///     Indicates the type of incident
        /// </summary>
        IncidentType Type { get; }

        /// <summary>
        ///     Full timestamp of the incident,
        ///     comparing it with another incident should compare the value numerically (e.g. ulong.CompareTo)
        /// </summary>
        ulong TimeStamp { get; }

        /// <summary>
        ///     Indicates if the errors that caused the incident are resolved but it still needs to be cleared
        /// </summary>
        bool IsClearable { get; }

        /// <summary>
        ///     Indicates if the error prevents the device from switching to \"Error Standby\"
        /// </summary>
        bool IsBlocking { get; }

        /// <summary>
        ///     All additional details regarding the incident (e.g additional data on incident)
        /// </summary>
        IIncidentDetails IncidentDetails { get; }
    }
}
