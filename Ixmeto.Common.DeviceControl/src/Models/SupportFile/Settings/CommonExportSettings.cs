namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Settings
{
    /// <summary>
    /// Used for storing export settings to the user settings
    /// </summary>
    public class CommonExportSettings : ICommonExportSettings
    {
        public string LastUsedExportPath { get; set; } = string.Empty;

        /// <summary>
        /// Default limit of 500. The type is unsigned, so it can never be negative.
        /// </summary>
        public uint MaximumIncidentExportCount { get; set; } = 500;
    }
}
