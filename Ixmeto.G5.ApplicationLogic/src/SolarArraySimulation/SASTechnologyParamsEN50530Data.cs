/*
 * Holds the technology coefficients passed to the EN50530 model wrapper in
 * SolarArraySimulationMathModel, which reads them and never changes them. The default constructor
 * zeroes every coefficient. The two static factories return fixed presets for thin-film and
 * crystalline cells.
 */
namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation
{
    public class SASTechnologyParamsEN50530Data
    {
        public SASTechnologyParamsEN50530Data()
        {
            FFv = 0f;
            FFi = 0f;
            CG = 0f;
            CV = 0f;
            CR = 0f;
            Alpha = 0f;
            Beta = 0f;
            Nu_L2H = 0f;
            Reserved = new float[10];
        }

        public float FFv { get; set; }

        public float FFi { get; set; }

        public float CG { get; set; }

        public float CV { get; set; }

        public float CR { get; set; }

        public float Alpha { get; set; }

        public float Beta { get; set; }

        public float Nu_L2H { get; set; }

        /// <summary>
        /// The property is get-only, so the ten-element array created in the constructor is never
        /// replaced; SetReserved overwrites only its contents.
        /// </summary>
        public float[] Reserved { get; }

        /// <summary>
        /// Copies exactly source[0] to source[9] and ignores anything beyond that. A source shorter
        /// than ten throws IndexOutOfRangeException partway through, leaving the earlier slots
        /// already overwritten.
        /// </summary>
        public void SetReserved(float[] source)
        {
            for (var i = 0; i < 10; i++)
            {
                Reserved[i] = source[i];
            }
        }

        /// <summary>
        /// The object initializer sets only the named coefficients, so Reserved keeps the ten zeros
        /// from the constructor.
        /// </summary>
        public static SASTechnologyParamsEN50530Data GetSASTechnologyParamsEn50530DataForThinFilm()
        {
            return new SASTechnologyParamsEN50530Data
            {
                FFv = 0.72f,
                FFi = 0.8f,
                CG = 0.001252f,
                CV = 0.08419f,
                CR = 0.0001476f,
                Nu_L2H = 0.98f,
                Alpha = 0.0002f,
                Beta = -0.002f
            };
        }

        public static SASTechnologyParamsEN50530Data GetSASTechnologyParamsEn50530DataForCsi()
        {
            return new SASTechnologyParamsEN50530Data
            {
                FFv = 0.8f,
                FFi = 0.9f,
                CG = 0.002514f,
                CV = 0.08593f,
                CR = 0.0001088f,
                Nu_L2H = 0.95f,
                Alpha = 0.0004f,
                Beta = -0.004f
            };
        }
    }
}
