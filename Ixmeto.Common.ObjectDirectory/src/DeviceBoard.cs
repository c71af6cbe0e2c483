/*
 * Holds the object directory tree of one board: a board keeps an ordered list of object groups,
 * and each group keeps an ordered list of objects. Each list refuses null entries and a second
 * entry with an index it already holds, so lookups by index return at most one match. Validate
 * walks the board's groups, counting and describing those outside the board's index range. It then
 * checks each group's objects whose range text fails RangeString.ValidateRange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// A board of the directory, keyed by its device type, holding its object groups.
    /// </summary>
    public class DeviceBoard : IDeviceBoard
    {
        private readonly List<IDeviceObjectGroup> _groups = new List<IDeviceObjectGroup>();

        public DeviceBoard(ushort deviceType, string name)
        {
            DeviceType = deviceType;
            Name = name;
            // StartIndex stays 0 and EndIndex starts at the largest ushort, so by default no group
            // is out of range.
            EndIndex = ushort.MaxValue;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public ushort DeviceType { get; set; }
        public ushort StartIndex { get; set; }
        public ushort EndIndex { get; set; }
        /// <summary>
        /// For example, device type 3 and name "Main" give "3:Main".
        /// </summary>
        public string Identifier => $"{DeviceType}:{Name}";
        public IList<IDeviceObjectGroup> DeviceObjectGroupList => _groups;

        public IDeviceObjectGroup GetDeviceObjectGroup(ushort deviceObjectGroupIndex) => _groups.FirstOrDefault(g => g.ObjectGroupIndex == deviceObjectGroupIndex);

        /// <summary>
        /// If several groups share an identifier, the first one wins.
        /// </summary>
        public IDeviceObjectGroup GetDeviceObjectGroup(string identifier) => _groups.FirstOrDefault(g => g.Identifier == identifier);

        public bool AddDeviceObjectGroup(IDeviceObjectGroup deviceObjectGroup) => InsertDeviceObjectGroup(_groups.Count, deviceObjectGroup);

        public bool InsertDeviceObjectGroup(int index, IDeviceObjectGroup deviceObjectGroup)
        {
            // Refuses null, a group whose index is already present, and a position outside
            // 0..Count; a position equal to Count appends.
            if (deviceObjectGroup == null || GetDeviceObjectGroup(deviceObjectGroup.ObjectGroupIndex) != null || index < 0 || index > _groups.Count)
            {
                return false;
            }

            _groups.Insert(index, deviceObjectGroup);
            return true;
        }

        /// <summary>
        /// Adds a copy of the group (with copies of its objects) to this board; null if the index is taken.
        /// </summary>
        public IDeviceObjectGroup CopyDeviceObjectGroup(IDeviceObjectGroup deviceObjectGroup)
        {
            // The copy belongs to this board and keeps the source's index, name, description,
            // category and export level.
            var copy = new DeviceObjectGroup(this, deviceObjectGroup.ObjectGroupIndex, deviceObjectGroup.Name)
            {
                Description = deviceObjectGroup.Description,
                Category = deviceObjectGroup.Category,
                ExportLevel = deviceObjectGroup.ExportLevel,
            };
            foreach (IDeviceObject item in deviceObjectGroup.DeviceObjectList)
            {
                // Each object is wrapped in a new DeviceObjectItem owned by the copy.
                copy.AddDeviceObject(new DeviceObjectItem(copy, item));
            }

            // When this board already has a group with the same index, the copy is dropped and
            // null is returned.
            return AddDeviceObjectGroup(copy) ? copy : null;
        }

        /// <summary>
        /// A missing index makes the lookup return null, and Remove then returns false, since no
        /// null is ever stored.
        /// </summary>
        public bool RemoveDeviceObjectGroup(ushort deviceObjectGroupIndex) => _groups.Remove(GetDeviceObjectGroup(deviceObjectGroupIndex));

        public bool RemoveDeviceObjectGroup(string identifier) => _groups.Remove(GetDeviceObjectGroup(identifier));

        public void RemoveAllObjectGroups() => _groups.Clear();

        public void Validate(ref int errorCounter, ref StringBuilder sb)
        {
            foreach (IDeviceObjectGroup group in _groups)
            {
                // For example, StartIndex 0x2000, EndIndex 0x2FFF and a group at 0x3000 add one
                // error. The group's objects are still checked.
                if (group.ObjectGroupIndex < StartIndex || group.ObjectGroupIndex > EndIndex)
                {
                    errorCounter++;
                    sb.AppendLine($"{Name}: group 0x{group.ObjectGroupIndex:X4} is outside 0x{StartIndex:X4}-0x{EndIndex:X4}");
                }

                group.Validate(Name, ref errorCounter, ref sb);
            }
        }
    }

    /// <summary>
    /// A group of objects of one board, addressed by its index.
    /// </summary>
    public class DeviceObjectGroup : IDeviceObjectGroup
    {
        private readonly List<IDeviceObject> _objects = new List<IDeviceObject>();

        public DeviceObjectGroup(IDeviceBoard board, ushort objectGroupIndex, string name)
        {
            Board = board;
            ObjectGroupIndex = objectGroupIndex;
            Name = name;
            // New groups are exported at every level until this is changed.
            ExportLevel = ExportLevel.All;
        }

        public IDeviceBoard Board { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ushort ObjectGroupIndex { get; set; }
        public string Category { get; set; }
        public ExportLevel ExportLevel { get; set; }
        /// <summary>
        /// For example, index 0x2000 and name "Scope" give "0x2000:Scope".
        /// </summary>
        public string Identifier => $"0x{ObjectGroupIndex:X4}:{Name}";
        public IList<IDeviceObject> DeviceObjectList => _objects;

        public IDeviceObject GetDeviceObject(byte deviceObjectIndex) => _objects.FirstOrDefault(o => o.ObjectIndex == deviceObjectIndex);

        public bool AddDeviceObject(IDeviceObject deviceObject) => InsertDeviceObject(_objects.Count, deviceObject);

        public bool InsertDeviceObject(int index, IDeviceObject deviceObject)
        {
            // Same rules as for groups: no null, no repeated object index, and a position within
            // 0..Count.
            if (deviceObject == null || GetDeviceObject(deviceObject.ObjectIndex) != null || index < 0 || index > _objects.Count)
            {
                return false;
            }

            _objects.Insert(index, deviceObject);
            return true;
        }

        public bool RemoveDeviceObject(byte deviceObjectIndex) => _objects.Remove(GetDeviceObject(deviceObjectIndex));

        public void RemoveAllDeviceObjects() => _objects.Clear();

        public void Validate(string callerName, ref int errorCounter, ref StringBuilder sbError)
        {
            foreach (IDeviceObject item in _objects)
            {
                // Objects with no range text are skipped. Each failing range adds one error naming
                // the board, the group and the object index.
                if (!string.IsNullOrEmpty(item.DataRange) && !RangeString.ValidateRange(item.DataRange, item.DataType))
                {
                    errorCounter++;
                    sbError.AppendLine($"{callerName}/{Identifier}/{item.ObjectIndex}: invalid range '{item.DataRange}'");
                }
            }
        }
    }
}
