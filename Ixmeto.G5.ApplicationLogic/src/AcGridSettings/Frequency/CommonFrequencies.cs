/*
 * Float constants for nominal grid frequencies in hertz, grouped around 50 Hz and 60 Hz in 0.5 Hz
 * steps from 1 Hz below to 1 Hz above, plus a zero value for an unset frequency.
 */
namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    public struct CommonFrequencies
    {
        /// <summary>
        /// Zero lies outside both nominal bands, so it cannot be mistaken for a real grid
        /// frequency.
        /// </summary>
        public const float Undefined = 0.0f;

        public const float Hertz49 = 49f;

        public const float Hertz49Point5 = 49.5f;

        public const float Hertz50 = 50f;

        public const float Hertz50Point5 = 50.5f;

        public const float Hertz51 = 51f;

        public const float Hertz59 = 59f;

        public const float Hertz59Point5 = 59.5f;

        public const float Hertz60 = 60f;

        public const float Hertz60Point5 = 60.5f;

        public const float Hertz61 = 61f;
    }
}
