using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// A 64-bit live value offered as unsigned, signed and double views.
    /// </summary>
    public interface IUpdateValue64Bit : IRealValueItemBase
    {
        /// <summary>
        /// Read unsigned value
        /// </summary>
        ulong UnsignedValue { get; set; }

        /// <summary>
        /// Read signed value
        /// </summary>
        long SignedValue { get; set; }

        /// <summary>
        /// Read float value
        /// </summary>
        double FloatValue { get; set; }
    }
}
