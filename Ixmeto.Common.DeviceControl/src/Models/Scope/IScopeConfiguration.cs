/*
 * Settable defaults for scope configuration: file names, header text, suffix and load filter,
 * sample count, time resolution and maximum channel count.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    public interface IScopeConfiguration
    {
        string DefaultScopeConfigurationFileName { get; set; }
        /// <summary>
        /// The sample count is a ushort, so defaults cannot exceed 65535.
        /// </summary>
        ushort ScopeDefaultNumberOfSamples { get; set; }
        double ScopeDefaultTimeResolution { get; set; }
        string ScopeDefaultConfigurationFileName { get; set; }
        string ScopeNewConfigurationFileHeader { get; set; }
        uint ScopeMaximalChannels { get; set; }
        string ScopeFileSuffix { get; set; }
        string ScopeConfigurationLoadFileFilter { get; set; }
    }
}
