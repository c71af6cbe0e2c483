/*
 * A 2-byte incident data value read as both a signed and an unsigned 16-bit integer, whose backing
 * fields overlap at offset 0.
 */
using Ixmeto.Common.Utilities.Unions;

namespace Ixmeto.G5.DeviceControl.Incidents
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Explicit layout lets the backing fields of both properties share the same two bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct IncidentData16Bit : IValue16Bit
    {
        public IncidentData16Bit(byte[] value)
        {
            if (value == null) { throw new ArgumentNullException(nameof(value)); }

            // Any length other than exactly 2 is rejected, so a longer buffer is never read in
            // part.
            if (value.Length != 2) { throw new ArgumentException(nameof(value)); }

            // BitConverter uses the machine's byte order. On a little-endian host {0xFF, 0xFF}
            // gives -1 signed and 65535 unsigned, and {0x34, 0x12} gives 0x1234.
            this.SignedInt = BitConverter.ToInt16(value, 0);
            this.UnsignedInt = BitConverter.ToUInt16(value, 0);
        }

        #region IValue16Bit Members
        [field: FieldOffset(0)]
        [field: MarshalAs(UnmanagedType.I2)]
        public short SignedInt { get; }

        [field: FieldOffset(0)]
        [field: MarshalAs(UnmanagedType.U2)]
        public ushort UnsignedInt { get; }
        #endregion
    }
}
