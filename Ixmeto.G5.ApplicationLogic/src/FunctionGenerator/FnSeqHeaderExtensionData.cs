namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// G5 extension sections for the fnseq header.
    /// </summary>
    public class FnSeqHeaderExtensionData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FnSeqHeaderExtensionData"/> class.
        /// </summary>
        public FnSeqHeaderExtensionData()
        {
            // The curve ID is held in four separate uint parts; nothing here limits their range,
            // so combining them is left to the user of this class.
            CurveID48 = 0;
            CurveID32 = 0;
            CurveID16 = 0;
            CurveID0 = 0;
            NominalIrradiance = 0.0f;
            NominalTemperature = 0.0f;
            MPPVoltage = 0.0f;
            MPPCurrent = 0.0f;
            OpenCircuitVoltage = 0.0f;
            ShortCircuitCurrent = 0.0f;
            MathModel = 0;
            // The validity flags start false next to the zeroed values, so a default instance
            // marks neither the curve ID nor the MPP values as valid.
            CurveIDValid = false;
            CellTechnology = 0;
            MPPValid = false;
        }

        /// <summary>
        /// Gets or sets CurveID48
        /// </summary>
        public uint CurveID48 { get; set; }

        /// <summary>
        /// Gets or sets CurveID32
        /// </summary>
        public uint CurveID32 { get; set; }

        /// <summary>
        /// Gets or sets CurveID16
        /// </summary>
        public uint CurveID16 { get; set; }

        /// <summary>
        /// Gets or sets CurveID0
        /// </summary>
        public uint CurveID0 { get; set; }

        /// <summary>
        /// Gets or sets NominalIrradiance
        /// </summary>
        public float NominalIrradiance { get; set; }

        /// <summary>
        /// Gets or sets NominalTemperature
        /// </summary>
        public float NominalTemperature { get; set; }

        /// <summary>
        /// Gets or sets MPPVoltage
        /// </summary>
        public float MPPVoltage { get; set; }

        /// <summary>
        /// Gets or sets MPPCurrent
        /// </summary>
        public float MPPCurrent { get; set; }

        /// <summary>
        /// Gets or sets OpenCircuitVoltage
        /// </summary>
        public float OpenCircuitVoltage { get; set; }

        /// <summary>
        /// Gets or sets ShortCircuitCurrent
        /// </summary>
        public float ShortCircuitCurrent { get; set; }

        /// <summary>
        /// Gets or sets MathModel
        /// </summary>
        public uint MathModel { get; set; }

        /// <summary>
        /// Gets or sets CurveIDValid
        /// </summary>
        public bool CurveIDValid { get; set; }

        /// <summary>
        /// Gets or sets CellTechnology
        /// </summary>
        public uint CellTechnology { get; set; }

        /// <summary>
        /// Gets or sets MPPValid
        /// </summary>
        public bool MPPValid { get; set; }
    }
}
