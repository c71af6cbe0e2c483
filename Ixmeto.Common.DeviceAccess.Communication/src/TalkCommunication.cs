using System;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    #region Enumerations

    /// <summary>
    /// Member values are the command IDs themselves, so renaming a member is harmless but changing
    /// a value alters what is requested from the device.
    /// </summary>
    [Serializable]
    enum TalkId : int
    {
        /*System commands are reserved within the range from 1 to 31 for all protocol types.
         * IDs between 32 and 255 are free for protocol specific commands.
         */
        MonActLogin = 0x01, //Login
        /// <summary>
        /// This ID falls inside the reserved system range 1 to 31.
        /// </summary>
        MonStatusService = 0x03, //Status Service
        /// <summary>
        /// The protocol-specific commands start here at 32. The members are not in numeric order,
        /// so check for duplicate values when adding one.
        /// </summary>
        MonActStartProg = 0x20, //Requests a software restart with the data in the flash
        MonActStopProg = 0x21, //Requests a "break" from the current start
        MonActResetDev = 0x22, //Requests a hardware restart of the MCU
        MonActEraseFlash = 0x23, //Clear flash memory
        MonActChkBlock = 0x24, //Compares the content of a flash block with the content in the TALK telegram
        MonActGetInfoMode = 0x25, //Display the internal control state of the MCU
        MonGetMemWord = 0x10, //Reads one 16-bit value from memory
        MonSetMemWord = 0x11, //Writes one 16-bit value to memory
        MonGetParamWord = 0x14, //Gets a Sysram parameter (16-bit)
        MonSetParamWord = 0x15, //Sets a Sysram parameter (16-bit)
        MonGetMemDoubleWord = 0x40, //Reads a 32-bit value from memory
        MonSetMemDoubleWord = 0x41, //Writes a 32-bit value to memory
        MonGetPramDoubleWord = 0x42, //Gets a Sysram parameter (32-bit)
        MonSetPramDoubleWord = 0x43, //Sets a Sysram parameter (32-bit)
        MonGetParamBlock = 0x38, //Gets more than 1 Sysram parameter
        MonSetParamBlock = 0x39, //Sets more than 1 Sysram parameter
        MonGetParamString = 0x36, //Gets a string from memory in Sysram
        MonSetParamString = 0x37, // Sets a string in memory in Sysram
    }

    #endregion

    #region Structures

    /// <summary>
    /// This structure enables the handling of the following data types in the same memory location in order to facilitate an easy 
    /// access:
    /// - Signed 16-bit integer
    /// - Unsigned 16-bit integer
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct Value16Bit
    {
        /// <summary>
        /// Both fields share offset 0, so writing SignedInt = -1 reads back as UnsignedInt = 65535
        /// with no conversion.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public short SignedInt;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public ushort UnsignedInt;
    }

    /// <summary>
    /// This structure enables the handling of the following data types in the same memory location in order to facilitate an easy 
    /// access:
    /// - Signed 32-bit integer
    /// - Unsigned 32-bit integer
    /// - Single precision floating point value
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct Value32Bit
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public int SignedInt;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public uint UnsignedInt;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public float Float;
    }

    /// <summary>
    /// This structure enables the handling of the following data types in the same memory location in order to facilitate an easy 
    /// access:
    /// - Signed 64-bit integer
    /// - Double precision floating point value
    /// - Unsigned 64-bit integer
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct Value64Bit
    {
        /// <summary>
        /// All three fields overlay the same 8 bytes. Writing Float and reading UnsignedInt yields
        /// the raw IEEE 754 bit pattern, not a numeric conversion. For example, 1.0 reads as
        /// 0x3FF0000000000000.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public long SignedInt;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public double Float;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public ulong UnsignedInt;
    }

    #endregion

}
