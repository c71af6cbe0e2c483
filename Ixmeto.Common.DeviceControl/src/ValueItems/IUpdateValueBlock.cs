using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// A block value transferred in pieces no larger than MaxTransferUnit bytes.
    /// </summary>
    public interface IUpdateValueBlock : IRealValueItemBase
    {
        /// <summary>
        /// The maximum data block length in byte can be transferred
        /// </summary>
        ushort MaxTransferUnit { get; set; }

        /// <summary>
        /// Read byte array
        /// </summary>
        byte[] ByteArray { get; set; }

        /// <summary>
        /// block size
        /// </summary>
        int BlockSize { get; set; }
    }
}
