/*
 * Immutable holder for four flags about one functionality: whether it is available, enabled,
 * read-only and supported by firmware, each fixed once by the constructor.
 */
namespace Ixmeto.G5.ApplicationLogic.AvailabilityInformation
{
    public class AvailabilityInformationDto
    {
        public bool FunctionalityAvailable { get; }
        public bool FunctionalityEnabled { get; }
        public bool FunctionalityReadOnly { get; }
        public bool FunctionalityIsSupportedByFirmware { get; }

        /// <summary>
        /// Firmware support defaults to false when callers pass only the first three flags.
        /// </summary>
        public AvailabilityInformationDto(bool functionalityAvailable, bool functionalityEnabled, bool functionalityReadOnly, bool functionalityIsSupportedByFirmware = false)
        {
            FunctionalityAvailable = functionalityAvailable;
            FunctionalityEnabled = functionalityEnabled;
            FunctionalityReadOnly = functionalityReadOnly;
            FunctionalityIsSupportedByFirmware = functionalityIsSupportedByFirmware;
        }
    }
}
