using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// A 32-bit live value offered as unsigned, signed and float views.
    /// </summary>
    public interface IUpdateValue32Bit : IRealValueItemBase
    {
        /// <summary>
        /// Read unsigned value
        /// </summary>
        uint UnsignedValue { get; set; }

        /// <summary>
        /// Read signed value
        /// </summary>
        int SignedValue { get; set; }

        /// <summary>
        /// Read float value
        /// </summary>
        float FloatValue { get; set; }
    }
}
