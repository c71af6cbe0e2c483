using System;
using System.Runtime.InteropServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Provides parameters representing a solar array technology.
    /// </summary>
    public class SolarArrayTechnologyParameter : ISolarArrayTechnologyParameter
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="SolarArrayTechnologyParameter"/> with the parameters.
        /// </summary>
        /// <param name="ffv">Fill factor for voltage source characteristic.</param>
        /// <param name="ffi">Fill factor for current source characteristic.</param>
        /// <param name="cg">Conductance constant.</param>
        /// <param name="cv">Concavity constant.</param>
        /// <param name="cr">Reverse current constant.</param>
        /// <param name="alpha">Temperature coefficient.</param>
        /// <param name="beta">Irradiation coefficient.</param>
        /// <param name="nul2h">MPP-shift low to high power ratio.</param>
        public SolarArrayTechnologyParameter(float ffv, float ffi, float cg, float cv, float cr, float alpha, float beta, float nul2h)
        {
            Ffv = ffv;
            Ffi = ffi;
            Cg = cg;
            Cv = cv;
            Cr = cr;
            Alpha = alpha;
            Beta = beta;
            NuL2H = nul2h;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SolarArrayTechnologyParameter"/> from the binary parameter data.
        /// </summary>
        public SolarArrayTechnologyParameter(byte[] parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException(nameof(parameterData));
            }
            // The byte array must match the marshalled size of SolarArrayTechnologyParameterData
            // exactly, so a truncated or padded buffer is rejected before any reading takes place.
            var structSize = Marshal.SizeOf(typeof(SolarArrayTechnologyParameterData));
            if (parameterData.Length != structSize)
            {
                throw new ArgumentException($"Invalid data size. Data size must be {structSize}.", nameof(parameterData));
            }
            // The array is pinned so the garbage collector cannot move it while PtrToStructure
            // reads from its address.
            var dataHandle = GCHandle.Alloc(parameterData, GCHandleType.Pinned);
            try
            {
                // The fields are filled in the layout order of SolarArrayTechnologyParameterData,
                // so the binary format follows that struct's declaration and packing, not the
                // order of this constructor's parameters.
                var parameters = (SolarArrayTechnologyParameterData)Marshal.PtrToStructure(dataHandle.AddrOfPinnedObject(), typeof(SolarArrayTechnologyParameterData));
                Ffv = parameters.Ffv;
                Ffi = parameters.Ffi;
                Cg = parameters.Cg; 
                Cv = parameters.Cv;
                Cr = parameters.Cr;
                Alpha = parameters.Alpha;
                Beta = parameters.Beta;
                NuL2H = parameters.NuL2H;
            }
            finally
            {
                // The handle is always freed, even if marshalling throws, so the array is never
                // left pinned.
                dataHandle.Free();
            }
        }

        #endregion

        #region ISolarArrayTechnologyParameter

        /// <summary>
        /// Gets the fill factor for voltage source characteristic.
        /// </summary>
        public float Ffv { get; }

        /// <summary>
        /// Gets the fill factor for current source characteristic.
        /// </summary>
        public float Ffi { get; }

        /// <summary>
        /// Gets the conductance constant.
        /// </summary>
        public float Cg { get; }

        /// <summary>
        /// Gets the concavity constant.
        /// </summary>
        public float Cv { get; }

        /// <summary>
        /// Gets the reverse current constant.
        /// </summary>
        public float Cr { get; }

        /// <summary>
        /// Gets the temperature coefficient.
        /// </summary>
        public float Alpha { get; }

        /// <summary>
        /// Gets the irradiation coefficient.
        /// </summary>
        public float Beta { get; }
        
        /// <summary>
        /// Gets the MPP-shift low to high power ratio.
        /// </summary>
        public float NuL2H { get; }

        /// <summary>
        /// Gets the technology parameters as binary data.
        /// </summary>
        public byte[] ParameterData
        {
            // Each read builds a new array. Passing the result to the byte-array constructor gives
            // back the same eight values, so the two form a round trip.
            get
            {
                var structData = new SolarArrayTechnologyParameterData
                {
                    Ffv = Ffv,
                    Ffi = Ffi,
                    Cg = Cg,
                    Cv = Cv,
                    Cr = Cr,
                    Alpha = Alpha,
                    Beta = Beta,
                    NuL2H = NuL2H
                };
                // The buffer size comes from the struct layout, the same value the byte-array
                // constructor checks against.
                var size = Marshal.SizeOf(structData);
                var bytes = new byte[size];

                // The unmanaged block is needed because StructureToPtr writes to a pointer, not to
                // a managed array. It is always released in the finally block.
                var ptr = Marshal.AllocHGlobal(size);
                try
                {
                    //copy the struct into the buffer 
                    Marshal.StructureToPtr(structData, ptr, true);
                    // The bytes are copied out before the block is freed, so the returned array
                    // does not depend on unmanaged memory.
                    Marshal.Copy(ptr, bytes, 0, size);
                    return bytes;
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }

        #endregion

    }
}
