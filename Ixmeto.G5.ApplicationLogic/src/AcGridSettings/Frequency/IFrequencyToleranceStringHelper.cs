using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
    /// <summary>
    /// Frequency tolerance string helper.
    /// </summary>
    public interface IFrequencyToleranceStringHelper
    {
        /// <summary>
        /// Set by the legacy string methods. It is true only after the min/max fallback text was
        /// produced for a fixed-deviation standard whose nominal value lies outside its limits, and
        /// false after a deviation text was produced. The other standards leave it unchanged.
        /// </summary>
        bool IncorrectConfiguration { get; set; }

        /// <summary>
        /// Gets <see cref="AcGridFrequencyStandard" /> item string for extended mode.
        /// </summary>
        ///
        /// <param name="acGridFrequencyStandard">'AcGridFrequencyStandard' to translate.</param>
        ///
        /// <returns>The translated string.</returns>
        string GetExtendedModeItemString(AcGridFrequencyStandard acGridFrequencyStandard);

        /// <summary>
        /// Gets <see cref="AcGridFrequencyStandard" /> item string for legacy mode.
        /// </summary>
        ///
        /// <param name="acGridFrequencyStandard">'AcGridFrequencyStandard' to translate.</param>
        /// <param name="commonGridFrequencyStandards">Basic 'CommonGridFrequencyStandards'.</param>
        /// <param name="minimumAcInputFrequency">Minimum AC input frequency.</param>
        /// <param name="nominalAcInputFrequency">Nominal AC input frequency.</param>
        /// <param name="maximumAcInputFrequency">Maximum AC input frequency.</param>
        ///
        /// <returns>The translated string.</returns>
        string GetLegacyModeItemString(
            AcGridFrequencyStandard acGridFrequencyStandard,
            CommonGridFrequencyStandards commonGridFrequencyStandards,
            float minimumAcInputFrequency,
            float nominalAcInputFrequency,
            float maximumAcInputFrequency);
    }
}
