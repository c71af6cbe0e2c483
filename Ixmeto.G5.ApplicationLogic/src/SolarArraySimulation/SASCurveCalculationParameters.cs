using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation
{
    /// <summary>
    /// Value type, so each copy carries the same reference to the technology parameter object;
    /// changes made through that object are seen by every copy.
    /// </summary>
    public struct SASCurveCalculationParameters
    {
        /// <summary>
        /// Get or set EN50530 technology parameters
        /// </summary>
        public SASTechnologyParamsEN50530Data SasTechnologyParamsEn50530Data { get; set; }

        /// <summary>
        /// Get or set maximum layer size
        /// </summary>
        public uint MaxArraySize { get; set; }

        /// <summary>
        /// Get or set math model type
        /// </summary>
        public SolarArraySimulationModelType MathModelType { get; set; }

        /// <summary>
        /// Get or set cell technology
        /// </summary>
        public SolarArrayCellTechnology CellTechnology { get; set; }

        /// <summary>
        /// Get or set system nominal voltage [V]
        /// </summary>
        public float SystemNominalVoltage { get; set; }

        /// <summary>
        /// Get or set system maximal current [A]
        /// </summary>
        public float SystemMaximalCurrent { get; set; }

        /// <summary>
        /// Get or set system nominal power [W]
        /// </summary>
        public float SystemNominalPower { get; set; }

        /// <summary>
        /// Get or set OpenCircuitVoltage [V]
        /// </summary>
        public float OpenCircuitVoltage { get; set; }

        /// <summary>
        /// Get or set ShortCircuitCurrent [A]
        /// </summary>
        public float ShortCircuitCurrent { get; set; }

        /// <summary>
        /// Get or set NominalIrradiance
        /// </summary>
        public float NominalIrradiance { get; set; }

        /// <summary>
        /// Get or set NominalTemperature [°C]
        /// </summary>
        public float NominalTemperature { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SASCurveCalculationParameters" /> class.
        /// </summary>
        /// <param name="sasTechnologyParamsEn50530Data">EN50530 technology parameters</param>
        /// <param name="maxArraySize">Maximum layer size</param>
        /// <param name="mathModelType">Math model type</param>
        /// <param name="cellTechnology">Cell technology</param>
        /// <param name="systemNominalVoltage">System nominal voltage [V]</param>
        /// <param name="systemMaximalCurrent">System maximal current [A]</param>
        /// <param name="systemNominalPower">System nominal power [W]</param>
        /// <param name="openCircuitVoltage">OpenCircuitVoltage [V]</param>
        /// <param name="shortCircuitCurrent">ShortCircuitCurrent [A]</param>
        /// <param name="nominalIrradiance">NominalIrradiance</param>
        /// <param name="nominalTemperature">NominalTemperature [°C]</param>
        public SASCurveCalculationParameters(SASTechnologyParamsEN50530Data sasTechnologyParamsEn50530Data, uint maxArraySize, SolarArraySimulationModelType mathModelType, SolarArrayCellTechnology cellTechnology, float systemNominalVoltage, float systemMaximalCurrent, float systemNominalPower, float openCircuitVoltage, float shortCircuitCurrent, float nominalIrradiance, float nominalTemperature)
        {
            // Every field must be assigned before a struct constructor returns, so all parameters
            // are stored here even if some caller ignores them.
            SasTechnologyParamsEn50530Data = sasTechnologyParamsEn50530Data;
            // MaxArraySize sets the buffer length for the voltage and current arrays handed to the
            // curve calculation and caps the number of points created.
            MaxArraySize = maxArraySize;
            MathModelType = mathModelType;
            CellTechnology = cellTechnology;
            SystemNominalVoltage = systemNominalVoltage;
            SystemMaximalCurrent = systemMaximalCurrent;
            SystemNominalPower = systemNominalPower;
            // Open-circuit voltage and short-circuit current above the system nominal voltage and
            // maximal current are clamped to those limits when the curve is computed.
            OpenCircuitVoltage = openCircuitVoltage;
            ShortCircuitCurrent = shortCircuitCurrent;
            NominalIrradiance = nominalIrradiance;
            NominalTemperature = nominalTemperature;
        }
    }
}
