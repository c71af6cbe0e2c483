/*
 * Holds scope settings loaded from or saved to a file, exposed through IScopeConfiguration. The
 * constructor fills timing, channel and file-name defaults, and every property has a public
 * setter, so callers replace them after construction.
 */
using System;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    /// <summary>
    /// Object should contain scope related data either loaded or stored to a file
    /// </summary>
    public class ScopeRelatedData : IScopeConfiguration
    {
        public ScopeRelatedData()
        {
            // Standard Scope Time Settings
            ScopeDefaultTimeResolution = 0.0125; // 12.5us
            // With these defaults, 4096 samples times 0.0125 gives a span of 51.2 in the
            // resolution's unit.
            ScopeDefaultNumberOfSamples = 4096;
            // Standard Scope File Handling Strings
            ScopeDefaultConfigurationFileName = String.Empty;
            // These file strings start empty rather than null; ScopeFileSuffix is not set here and
            // stays null.
            ScopeNewConfigurationFileHeader = String.Empty;
            ScopeConfigurationSaveFileFilter = String.Empty;
            ScopeConfigurationLoadFileFilter = String.Empty;
            DefaultScopeConfigurationFileName = String.Empty;
            // Standard Scope Channel Settings
            ScopeMaximalChannels = 8;
        }
        #region properties

        public string DefaultScopeConfigurationFileName { get; set; }

        public UInt16 ScopeDefaultNumberOfSamples { get; set; }
        public double ScopeDefaultTimeResolution { get; set; }

        public String ScopeDefaultConfigurationFileName { get; set; }
        public String ScopeNewConfigurationFileHeader { get; set; }
        public UInt32 ScopeMaximalChannels { get; set; }
        public String ScopeFileSuffix { get; set; }

        public String ScopeConfigurationLoadFileFilter { get; set; }
        public String ScopeConfigurationSaveFileFilter { get; set; }

        /// <summary>
        /// These three indices are not set in the constructor and start at 0.
        /// </summary>
        public UInt16 ParameterChannelSettingsIndex { get; set; }
        public UInt16 ParameterScopeGeneralSettingsIndex { get; set; }
        public UInt16 ParameterScopeTriggerSettingsIndex { get; set; }

        #endregion
    }
}
