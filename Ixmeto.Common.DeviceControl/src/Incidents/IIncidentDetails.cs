/*
 * Exposes two incident data values, from IValue16Bit and IValue32Bit, each paired with a TypeCode.
 */
using System;
using Ixmeto.Common.Utilities.Unions;

namespace Ixmeto.Common.DeviceControl.Incidents
{
    public interface IIncidentDetails
    {
        Tuple<IValue16Bit, TypeCode> IncidentData1 { get; }
        Tuple<IValue32Bit, TypeCode> IncidentData2 { get; }
    }
}
