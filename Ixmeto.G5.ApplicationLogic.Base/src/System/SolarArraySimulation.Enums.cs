using System;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// The ramps for the different simulation values.
    /// </summary>
    [Serializable]
    [Flags]
    public enum SolarArraySimulationRamp
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Irradiance value
        /// </summary>
        Irradiance = 1,

        /// <summary>
        /// Temperature value
        /// </summary>
        Temperature = 2,

        /// <summary>
        /// All
        /// </summary>
        All = 3
    }

    /// <summary>
    /// The shunt temperature compensation parameter.
    /// </summary>
    public enum ShuntTemperatureCompensationParameter
    {
        /// <summary>
        /// Parameter A. Influence to the main parameter.
        /// </summary>
        ParameterA,

        /// <summary>
        /// Parameter B. Position in Y-direction.
        /// </summary>
        ParameterB,

        /// <summary>
        /// Parameter C. Influence to the temperature.
        /// </summary>
        ParameterC
    }
}
