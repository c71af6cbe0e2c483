namespace Ixmeto.Common.DeviceAccess.ExtendedProtocol
{
    /// <summary>
    /// One object of one target: device type, index, subindex and target id.
    /// </summary>
    public class RequestData : IRequestData
    {
        public RequestData(ushort deviceType, ushort index, byte subIndex, byte deviceId, byte boardId)
        {
            DeviceType = deviceType;
            Index = index;
            SubIndex = subIndex;
            TargetId = new TargetId(deviceId, boardId);
        }

        public ushort DeviceType { get; }

        public ushort Index { get; }

        public byte SubIndex { get; }

        public TargetId TargetId { get; }

        /// <summary>
        /// Unique per object and target, from low to high byte: 0, board, device, subindex,
        /// index (2 bytes), device type (2 bytes).
        /// </summary>
        public ulong Key()
        {
            return ((ulong)DeviceType << 48) | ((ulong)Index << 32) | ((ulong)SubIndex << 24) |
                   ((ulong)TargetId.DeviceId << 16) | ((ulong)TargetId.SubBoardId << 8);
        }
    }
}
