/*
 * Represents one device incident: its code, group, type, timestamp, flags and optional details. An
 * incident can be built from explicit values, copied from another IIncident, or decoded from a
 * packed 32-bit mask. The private helpers unpack the mask's bit fields, and the mask constructors
 * chain so that a timestamp or details are applied after decoding. Incidents compare to each other
 * by timestamp only.
 */
namespace Ixmeto.G5.DeviceControl.Incidents
{
    using System;
    using Ixmeto.Common;
    using Ixmeto.Common.DeviceControl.Incidents;

    public class Incident : IIncident, IComparable<IIncident>
    {
        public Incident(ushort code, ushort group, IncidentType type, ulong timeStamp, bool isClearable, bool isBlocking)
        {
            this.Code = code;
            this.Group = group;
            this.Type = type;
            this.TimeStamp = timeStamp;
            this.IsClearable = isClearable;
            this.IsBlocking = isBlocking;
            this.IncidentDetails = null;
        }

        public Incident(ushort code, ushort group, IncidentType type, ulong timeStamp, bool isClearable, bool isBlocking, IIncidentDetails incidentDetails) : this(code, group, type, timeStamp, isClearable, isBlocking)
        {
            this.IncidentDetails = incidentDetails;
        }

        /// <summary>
        /// Copies the fields one by one; the details reference is shared with the source incident.
        /// </summary>
        public Incident(IIncident incident)
        {
            this.Code = incident.Code;
            this.Group = incident.Group;
            this.Type = incident.Type;
            this.TimeStamp = incident.TimeStamp;
            this.IsClearable = incident.IsClearable;
            this.IsBlocking = incident.IsBlocking;
            this.IncidentDetails = incident.IncidentDetails;
        }

        /// <summary>
        /// Bits 0–9 give the code, bits 10–15 the group, bits 16–18 the type, bit 19 the clearable
        /// flag and bit 20 the blocking flag; bits 21–31 are ignored. Example: 0x001A0805 gives
        /// code 5, group 2, type value 2, clearable true and blocking true.
        /// </summary>
        public Incident(uint incidentMask)
        {
            this.Code = this.GetIncidentCodeFromIncidentMask(incidentMask);
            this.Group = this.GetIncidentGroupFromIncidentMask(incidentMask);
            this.Type = this.GetIncidentTypeFromIncidentMask(incidentMask);
            // Mask-only construction has no time information, so the timestamp is 0 unless the
            // timestamp overload sets it afterwards.
            this.TimeStamp = 0;
            this.IsClearable = this.GetIncidentIsClearableFromIncidentMask(incidentMask);
            this.IsBlocking = this.GetIncidentIsBlockingFrommIncidentMask(incidentMask);
            this.IncidentDetails = null;
        }

        public Incident(uint incidentMask, IIncidentDetails incidentDetails) : this(incidentMask)
        {
            this.IncidentDetails = incidentDetails;
        }

        public Incident(uint incidentMask, ulong timeStamp) : this(incidentMask)
        {
            this.TimeStamp = timeStamp;
        }

        public Incident(uint incidentMask, ulong timeStamp, IIncidentDetails incidentDetails) : this(incidentMask, timeStamp)
        {
            this.IncidentDetails = incidentDetails;
        }

        #region IIncident related methods and properties
        /// <summary>
        /// A null argument puts this incident after it. Two incidents with the same timestamp
        /// compare equal even when their codes differ.
        /// </summary>
        public int CompareTo(IIncident incident)
        {
            if (incident == null)
            {
                return 1;
            }

            return this.TimeStamp.CompareTo(incident.TimeStamp);
        }

        #endregion
        #region private methods
        /// <summary>
        /// Masks the low 10 bits, so codes run 0–1023. For 0x00000C05 this gives 5, because bits 10
        /// and 11 belong to the group.
        /// </summary>
        private ushort GetIncidentCodeFromIncidentMask(uint incidentMask)
        {
            //Bit0-Bit9
            return (ushort)(incidentMask & 0x000003FF);
        }

        /// <summary>
        /// Six bits after the shift give groups 0–63. For 0x00000C05, shifting by 10 gives 3.
        /// </summary>
        private ushort GetIncidentGroupFromIncidentMask(uint incidentMask)
        {
            //Bit10-Bit15
            return (ushort)((incidentMask >> 10) & 0x0000003F);
        }

        private IncidentType GetIncidentTypeFromIncidentMask(uint incidentMask)
        {
            //Bit16-Bit18
            uint value = (incidentMask >> 16);
            // Three bits allow values 0–7, but only values defined in IncidentType are kept.
            value &= 0x00000007;
            IncidentType type = IncidentType.NotDefined;
            // A value the enum does not define, such as an unused 7, becomes NotDefined instead of
            // an undefined enum value.
            if (System.Enum.IsDefined(typeof(IncidentType), (int)value))
            {
                type = (IncidentType)value;
            }

            return type;
        }

        /// <summary>
        /// Tests only bit 19. For example, 0x00080000 is clearable and 0x00100000 is not.
        /// </summary>
        private bool GetIncidentIsClearableFromIncidentMask(uint incidentMask)
        {
            //Bit19
            return (((incidentMask >> 19) & 0x00000001) == 0x00000001);
        }

        /// <summary>
        /// Tests only bit 20, independently of the clearable bit, so an incident can be both
        /// clearable and blocking.
        /// </summary>
        private bool GetIncidentIsBlockingFrommIncidentMask(uint incidentMask)
        {
            //Bit20
            return (((incidentMask >> 20) & 0x00000001) == 0x00000001);
        }
        #endregion
        #region IIncident Members
        public ushort Code { get; }
        public ushort Group { get; }
        public IncidentType Type { get; }
        public ulong TimeStamp { get; }
        public bool IsClearable { get; }
        public bool IsBlocking { get; }
        public IIncidentDetails IncidentDetails { get; }
        #endregion
    }
}
