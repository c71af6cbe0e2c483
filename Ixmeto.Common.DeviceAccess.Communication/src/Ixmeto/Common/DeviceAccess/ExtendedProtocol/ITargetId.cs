namespace Ixmeto.Common.DeviceAccess.ExtendedProtocol
{
    /// <summary>
    /// Provides properties to identify a specific SUB or device.
    /// </summary>
    public interface ITargetId
    {
        /// <summary>
        /// The ID of the device.
        /// </summary>
        byte DeviceId { get; }

        /// <summary>
        /// The ID of the SUB.
        /// </summary>
        byte SubBoardId { get; }

        /// <summary>
        /// <see cref="ITargetId.DeviceId"/> and <see cref="ITargetId.SubBoardId"/> as 16 bit integer value.
        /// </summary>
        ushort Id { get; }  
    }
}
