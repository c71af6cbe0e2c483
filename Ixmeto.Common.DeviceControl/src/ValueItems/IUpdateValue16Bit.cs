using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// A 16-bit live value offered as both unsigned and signed views.
    /// </summary>
    public interface IUpdateValue16Bit : IRealValueItemBase
    {
        /// <summary>
        /// Read unsigned value
        /// </summary>
        ushort UnsignedValue { get; set; }

        /// <summary>
        /// Read signed value
        /// </summary>
        short SignedValue { get; set; }
    }
}
