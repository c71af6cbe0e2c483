namespace Ixmeto.Common.DeviceAccess.ExtendedProtocol
{
    /// <summary>
    /// Addresses one device and one of its boards. Id packs both: device in the high byte, board
    /// in the low byte. The local ids (0/0) address the device and board the channel is connected to.
    /// </summary>
    public class TargetId : ITargetId
    {
        public const byte LocalDeviceId = 0;
        public const byte LocalBoardId = 0;

        public TargetId() : this(LocalDeviceId, LocalBoardId)
        {
        }

        public TargetId(byte deviceId, byte subBoardId)
        {
            DeviceId = deviceId;
            SubBoardId = subBoardId;
        }

        public TargetId(ushort id) : this((byte)(id >> 8), (byte)(id & 0xFF))
        {
        }

        public byte DeviceId { get; }

        public byte SubBoardId { get; }

        public ushort Id => (ushort)((DeviceId << 8) | SubBoardId);

        public override string ToString() => $"{DeviceId}/{SubBoardId}";
    }
}
