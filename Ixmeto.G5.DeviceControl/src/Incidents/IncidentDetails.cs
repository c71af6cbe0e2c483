/*
 * Holds an incident's two raw data values together with a content id. The content id decides which
 * of the two values is present and how each one should be read, signed, unsigned or float. A
 * property gives null when its value is not part of that content id.
 */
namespace Ixmeto.G5.DeviceControl.Incidents
{
    using Ixmeto.Common.DeviceControl.Incidents;
    using Ixmeto.Common.Utilities.Unions;
    using System;

    public class IncidentDetails : IIncidentDetails
    {
        /// <summary>
        /// Ids 1 and 2 carry only the 16-bit value, 3 to 5 only the 32-bit value, and 6 to 11 carry
        /// both. Any other id, 0 included, carries neither.
        /// </summary>
        private readonly byte _contentId;
        private readonly IValue16Bit _incidentData1;
        private readonly IValue32Bit _incidentData2;
        public IncidentDetails(byte contentId, IValue16Bit incidentData1, IValue32Bit incidentData2)
        {
            this._contentId = contentId;
            this._incidentData1 = incidentData1;
            this._incidentData2 = incidentData2;
        }

        #region IIncidentDetails Members
        /// <summary>
        /// Ids 1, 7, 9 and 10 read the value as Int16, and ids 2, 6, 8 and 11 read it as UInt16. A
        /// new tuple is built on each read.
        /// </summary>
        public Tuple<IValue16Bit, TypeCode> IncidentData1
        {
            get
            {
                switch (this._contentId)
                {
                    case 1:
                    case 7:
                    case 9:
                    case 10:
                        return new Tuple<IValue16Bit, TypeCode>(this._incidentData1, TypeCode.Int16);
                    case 2:
                    case 6:
                    case 8:
                    case 11:
                        return new Tuple<IValue16Bit, TypeCode>(this._incidentData1, TypeCode.UInt16);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Ids 3, 9 and 11 read the value as Int32, ids 4, 6 and 10 as UInt32, and ids 5, 7 and 8
        /// as Single. For example, id 7 pairs an Int16 first value with a float second value.
        /// </summary>
        public Tuple<IValue32Bit, TypeCode> IncidentData2
        {
            get
            {
                switch (this._contentId)
                {
                    case 3:
                    case 9:
                    case 11:
                        return new Tuple<IValue32Bit, TypeCode>(this._incidentData2, TypeCode.Int32);
                    case 4:
                    case 6:
                    case 10:
                        return new Tuple<IValue32Bit, TypeCode>(this._incidentData2, TypeCode.UInt32);
                    case 5:
                    case 7:
                    case 8:
                        return new Tuple<IValue32Bit, TypeCode>(this._incidentData2, TypeCode.Single);
                    default:
                        return null;
                }
            }
        }
        #endregion
    }
}
