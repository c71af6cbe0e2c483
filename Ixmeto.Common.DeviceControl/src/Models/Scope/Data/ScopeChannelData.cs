using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Data
{
    /// <summary>
    /// The recorded values of one scope channel: sample time in milliseconds from the first sample
    /// to value.
    /// </summary>
    public class ScopeChannelData : IConfigurationData
    {
        public ScopeChannelData()
        {
            Id = -1;
            Values = new Dictionary<double, double>();
        }

        /// <summary>
        /// The id of the channel (ScopeChannel.Id) the values belong to.
        /// </summary>
        public int Id { get; set; }

        public Dictionary<double, double> Values { get; set; }
    }
}
