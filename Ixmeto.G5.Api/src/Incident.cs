using System;
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.Incidents;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Defines the <see cref="Incident" />
    /// </summary>
    public sealed class Incident
    {
        /// <summary>
        /// Gets the Code class of this <see cref="Incident" />.
        /// </summary>
        /// <value>The code.</value>
        public ushort Code { get; }
        /// <summary>
        /// Gets the group.
        /// </summary>
        /// <value>The group.</value>
        public ushort Group { get; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public IncidentType Type { get; }

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime TimeStamp { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is clearable.
        /// </summary>
        /// <value><c>true</c> if this instance is clearable; otherwise, <c>false</c>.</value>
        public bool IsClearable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is blocking.
        /// </summary>
        /// <value><c>true</c> if this instance is blocking; otherwise, <c>false</c>.</value>
        public bool IsBlocking { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Incident"/> class.
        /// </summary>
        /// <param name="incident">The device incident.</param>
        /// <exception cref="ArgumentNullException"></exception>
        internal Incident(IIncident incident)
        {
            // Null is rejected before any field is read.
            if (incident == null)
                throw new ArgumentNullException(nameof(incident));

            // All values are copied at construction, so the Incident is an immutable snapshot that
            // does not follow later changes on the device.
            Code = incident.Code;
            Group = incident.Group;
            Type = incident.Type;
            IsClearable = incident.IsClearable;
            IsBlocking = incident.IsBlocking;
            // The device timestamp is converted to a DateTime here. The exact conversion is done
            // by TimeStampConverter.
            TimeStamp = TimeStampConverter.ConvertToTimeStamp(incident.TimeStamp);
        }
    }
}
