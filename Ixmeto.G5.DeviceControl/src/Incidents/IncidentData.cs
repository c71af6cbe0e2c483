/*
 * Incident record marshalled as raw bytes: an id byte, a reserved byte, then the IncidentData16Bit
 * and IncidentData32Bit parts in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixmeto.G5.DeviceControl.Incidents
{
    /// <summary>
    /// Pack = 1 leaves no padding between fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IncidentData
    {
        [MarshalAs(UnmanagedType.U1)]
        public readonly byte Id;

        [MarshalAs(UnmanagedType.U1)]
        public readonly byte Reserved;

        [MarshalAs((UnmanagedType.Struct))]
        public readonly IncidentData16Bit Data1;

        [MarshalAs((UnmanagedType.Struct))]
        public readonly IncidentData32Bit Data2;
    }
}
