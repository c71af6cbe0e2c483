using System;
using System.Runtime.InteropServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Flat block of eight 4-byte floats, packed with no padding, so it always takes 32 bytes in
    /// field order. Reordering, adding or removing fields changes the byte layout that other code
    /// reads back.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SolarArrayTechnologyParameterData
    {
        /// <summary>
        /// Each field is pinned to a 4-byte IEEE float so the marshalled size stays fixed.
        /// </summary>
        [MarshalAs(UnmanagedType.R4)]
        public float Ffv;
        [MarshalAs(UnmanagedType.R4)]
        public float Ffi;
        [MarshalAs(UnmanagedType.R4)]
        public float Cg;
        [MarshalAs(UnmanagedType.R4)]
        public float Cv;
        [MarshalAs(UnmanagedType.R4)]
        public float Cr;
        [MarshalAs(UnmanagedType.R4)]
        public float Alpha;
        [MarshalAs(UnmanagedType.R4)]
        public float Beta;
        [MarshalAs(UnmanagedType.R4)]
        public float NuL2H;
    }

    /// <summary>
    /// Read-only view of the technology parameters of a simulation curve. The properties mirror the
    /// fields of SolarArrayTechnologyParameterData by name. ParameterData gives the same values as
    /// a byte array.
    /// </summary>
    public interface ISolarArrayTechnologyParameter
    {
        #region Parameter

        /// <summary>
        /// The fill factory to modify the OCV voltage. 
        /// </summary>
        float Ffv { get; }

        /// <summary>
        /// The fill factory to modify the SCC current.
        /// </summary>
        float Ffi { get; }

        /// <summary>
        /// The conductance influence to the rough curve.
        /// </summary>
        float Cg { get; }

        /// <summary>
        /// The voltage influence to the rough curve.
        /// </summary>
        float Cv { get; }

        /// <summary>
        /// The resistance influence to the rough curve.
        /// </summary>
        float Cr { get; }

        /// <summary>
        /// The temperature influence.
        /// </summary>
        float Alpha { get; }

        /// <summary>
        /// Unused.
        /// </summary>
        float Beta { get; }

        /// <summary>
        /// Unused.
        /// </summary>
        float NuL2H { get; }

        /// <summary>
        /// Returns the first 9 element out of the simulation array structure without the lookup table(converted to byte array).
        /// </summary>
        byte[] ParameterData { get; }

        #endregion
    }
}
