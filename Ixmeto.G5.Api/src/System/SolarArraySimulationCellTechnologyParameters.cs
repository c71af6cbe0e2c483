/*
 * Holds cell technology parameters for solar array simulation and converts them into the
 * application logic's SASTechnologyParamsEN50530Data.
 */
using Ixmeto.G5.ApplicationLogic.SolarArraySimulation;

namespace Ixmeto.G5.Api.System
{
    public class SolarArraySimulationCellTechnologyParameters
    {
        public float Ffv { get; set; }

        public float Ffi { get; set; }

        public float Cg { get; set; }

        public float Cv { get; set; }

        public float Cr { get; set; }

        public float Alpha { get; set; }

        public float Beta { get; set; }

        public float NuL2H { get; set; }

        public SolarArraySimulationCellTechnologyParameters(float ffv, float ffi, float cg, float cv, float cr, float alpha, float beta, float nul2h)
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
        /// Every value is copied unchanged except Alpha and Beta, which are multiplied by 0.01. For
        /// example, Alpha 4 becomes 0.04f. The properties keep their unscaled values, so repeated
        /// conversions do not compound the scaling.
        /// </summary>
        internal SASTechnologyParamsEN50530Data ConvertToSASTechnologyParamsEN50530Data()
        {
            var cellData = new SASTechnologyParamsEN50530Data
            {
                FFv = this.Ffv,
                FFi = this.Ffi,
                CG = Cg,
                CV = Cv,
                CR = Cr,
                Alpha = this.Alpha * 0.01f,
                Beta = this.Beta * 0.01f,
                Nu_L2H = NuL2H
            };
            return cellData;
        }
    }
}
