using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// Currently set cell technology parameters.
    /// </summary>
    [Description("Currently set cell technology parameters.")]
    public struct SolarArraySimulationCellTechnologyParameters
    {
        /// <summary>
        /// Voltage form factor
        /// </summary>
        [JsonProperty("Ffv")]
        [Description("Voltage form factor")]
        public float Ffv { get; }

        /// <summary>
        /// Current form factor
        /// </summary>
        [JsonProperty("Ffi")]
        [Description("Current form factor")]
        public float Ffi { get; }

        /// <summary>
        /// Correction factor CG
        /// </summary>
        [JsonProperty("Cg")]
        [Description("Correction factor CG [W/m2]")]
        public float Cg { get; }

        /// <summary>
        /// Correction factor CV
        /// </summary>
        [JsonProperty("Cv")]
        [Description("Correction factor CV")]
        public float Cv { get; }

        /// <summary>
        /// Correction factor CR
        /// </summary>
        [JsonProperty("Cr")]
        [Description("Correction factor CR [m2/W]")]
        public float Cr { get; }

        /// <summary>
        /// Temperature coefficient for current
        /// </summary>
        [JsonProperty("Alpha")]
        [Description("Current temperature coefficient [%/°C]")]
        public float Alpha { get; }
        
        /// <summary>
        /// Temperature coefficient for voltage
        /// </summary>
        [JsonProperty("Beta")]
        [Description("Voltage temperature coefficient [%/°C]")]
        public float Beta { get; }

        /// <summary>
        /// Factor for level light to high light transit
        /// </summary>
        [JsonProperty("NuL2H")]
        [Description("Value of vL2H")]
        public float NuL2H { get; }

        /// <summary>
        /// Ctor: Solar Array Simulation Cell Technology Parameters
        /// </summary>
        /// <param name="ffv">[Ffv] Voltage form factor</param>
        /// <param name="ffi">[Ffi] Current form factor</param>
        /// <param name="cg">[Cg] Correction factor CG</param>
        /// <param name="cv">[Cv] Correction factor CV</param>
        /// <param name="cr">[Cr] Correction factor CR</param>
        /// <param name="alpha">[Alpha] Temperature coefficient for current</param>
        /// <param name="beta">[Beta] Temperature coefficient for voltage</param>
        /// <param name="nul2h">[NuL2H]Factor for level light to high light transit</param>
        [JsonConstructor]
        public SolarArraySimulationCellTechnologyParameters(float ffv, float ffi, float cg, float cv, float cr, float alpha, float beta, float nul2h)
        {
            // Every property is get-only, so the parameters can only be set through this
            // constructor. Changing one means building a new value.
            Ffv     = ffv;
            Ffi     = ffi;
            Cg      = cg;
            // The order of the constructor arguments matches this assignment order, so callers
            // must pass Cg, Cv and Cr in that sequence.
            Cv      = cv;
            Cr      = cr;
            // Alpha and Beta hold percent per degree Celsius as written in their descriptions, so
            // a coefficient of -0.4 %/°C is stored as -0.4, not as -0.004.
            Alpha   = alpha;
            Beta    = beta;
            // Since this is a struct with no parameterless constructor of its own, default(...)
            // leaves every factor at 0, and that is also what fields not set in a JSON payload
            // will hold.
            NuL2H   = nul2h;
        }
    }
}
