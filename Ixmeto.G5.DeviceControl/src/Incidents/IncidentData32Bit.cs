/*
 * A 4-byte incident data value read as a signed integer, an unsigned integer and a
 * single-precision float. The three backing fields overlap at offset 0.
 */
using Ixmeto.Common.Utilities.Unions;

namespace Ixmeto.G5.DeviceControl.Incidents
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit)]
    public struct IncidentData32Bit : IValue32Bit
    {
        public IncidentData32Bit(byte[] value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            // Only an array of exactly 4 bytes is accepted; null throws ArgumentNullException and
            // every other length throws ArgumentException.
            if (value.Length != 4) { throw new ArgumentException(nameof(value)); }

            // All three views decode the same bytes in machine byte order. On a little-endian host
            // {0x00, 0x00, 0x80, 0x3F} gives UnsignedInt 1065353216 (0x3F800000) and Float 1.0.
            this.SignedInt = BitConverter.ToInt32(value, 0);
            this.UnsignedInt = BitConverter.ToUInt32(value, 0);
            this.Float = BitConverter.ToSingle(value, 0);
        }

        #region IValue32Bit Members
        [field: FieldOffset(0)]
        [field: MarshalAs(UnmanagedType.I4)]
        public int SignedInt { get; }

        [field: FieldOffset(0)]
        [field: MarshalAs(UnmanagedType.U4)]
        public uint UnsignedInt { get; }

        [field: FieldOffset(0)]
        [field: MarshalAs(UnmanagedType.R4)]
        public float Float { get; }
        #endregion
    }
}
