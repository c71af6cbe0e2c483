/*
 * Holds an object directory as a header plus an ordered list of boards, and finds objects by
 * device type, group index and object index. Boards added through AddDeviceBoard or
 * InsertDeviceBoard are checked first, which keeps one board per device type. Lookups go from
 * board to group to object and return null at the first level that is missing or whose index is
 * too wide. Validate passes the shared error counter and text to each board in list order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// The object directory: its header and its boards, one per device type.
    /// </summary>
    public class DeviceObjectDirectory : IDeviceObjectDirectory
    {
        private readonly List<IDeviceBoard> _boards = new List<IDeviceBoard>();

        public IDeviceObjectDirectoryHeader Header { get; set; } = new DeviceObjectDirectoryHeader();

        /// <summary>
        /// Returns the backing list itself, not a copy, so changes made through it bypass the
        /// checks in InsertDeviceBoard.
        /// </summary>
        public IList<IDeviceBoard> DeviceBoardList => _boards;

        public bool AddDeviceBoard(IDeviceBoard deviceBoard) => InsertDeviceBoard(_boards.Count, deviceBoard);

        public bool InsertDeviceBoard(int index, IDeviceBoard deviceBoard)
        {
            // Returns false instead of throwing. A board is refused when its device type is
            // already present, even if it is another instance. The index may equal Count to
            // append, so with 2 boards indices 0 to 2 are accepted.
            if (deviceBoard == null || GetDeviceBoard(deviceBoard.DeviceType) != null || index < 0 || index > _boards.Count)
            {
                return false;
            }

            _boards.Insert(index, deviceBoard);
            return true;
        }

        /// <summary>
        /// When no board matches, GetDeviceBoard gives null; null is never inserted, so Remove
        /// finds nothing and returns false.
        /// </summary>
        public bool RemoveDeviceBoard(ushort deviceType) => _boards.Remove(GetDeviceBoard(deviceType));

        public bool RemoveDeviceBoard(string identifier) => _boards.Remove(GetDeviceBoard(identifier));

        public void RemoveAllDeviceBoards() => _boards.Clear();

        public IDeviceBoard GetDeviceBoard(ushort deviceType) => _boards.FirstOrDefault(b => b.DeviceType == deviceType);

        /// <summary>
        /// Ordinal exact match; identifiers are not checked for duplicates, so only the first board
        /// with that identifier is found.
        /// </summary>
        public IDeviceBoard GetDeviceBoard(string identifier) => _boards.FirstOrDefault(b => b.Identifier == identifier);

        public IDeviceObjectGroup GetDeviceObjectGroup(ushort deviceType, uint objectGroupIndex)
        {
            // An index such as 0x10000 gives null here instead of wrapping to group 0 through the
            // cast.
            return objectGroupIndex > ushort.MaxValue ? null : GetDeviceBoard(deviceType)?.GetDeviceObjectGroup((ushort)objectGroupIndex);
        }

        public IDeviceObject GetDeviceObject(ushort deviceType, uint objectGroupIndex, uint objectIndex)
        {
            // Object index 256 would cast to 0, so anything above 255 gives null.
            return objectIndex > byte.MaxValue ? null : GetDeviceObjectGroup(deviceType, objectGroupIndex)?.GetDeviceObject((byte)objectIndex);
        }

        public void Validate(ref int errorCounter, ref StringBuilder sbError)
        {
            foreach (IDeviceBoard board in _boards)
            {
                board.Validate(ref errorCounter, ref sbError);
            }
        }
    }

    /// <summary>
    /// Name, version and creation time of a directory.
    /// </summary>
    public class DeviceObjectDirectoryHeader : IDeviceObjectDirectoryHeader
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Version Version { get; set; } = new Version(1, 0);
        public ITimeStamp TimeStamp { get; set; } = new TimeStamp();
    }
}
