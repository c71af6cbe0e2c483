/*
 * Names the nominal grid frequency family: 50 Hz, 60 Hz or any other.
 */
namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    public enum CommonGridFrequencyStandards
    {
        Frequency50Hz,
        Frequency60Hz,
        /// <summary>
        /// Pinned to 99, so members added before it keep Others at the same value.
        /// </summary>
        Others = 99
    }
}
