/*
 * A string-valued real value item whose Value carries the text read.
 */
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	public interface IUpdateValueString : IRealValueItemBase
	{
        /// <summary>
        /// Read value
        /// </summary>
        string Value { get; set; }
    }
}
