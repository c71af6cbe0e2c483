/*
 * Provides a directory object bound to its owning group, and a lookup that returns a board's
 * object by index and subindex. The lookup returns the stored object itself when it already is an
 * IDeviceObjectItem and wraps any other object in a copy. The item does not store its device type,
 * group index, combined index or identifier; it reads them from its group on each access. Value
 * checks go through ValidateValueString: string types are limited by length, other types by the
 * DataRange text through RangeString.
 */
using System.Globalization;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// One object of a group, seen with its board's device type and its group's index.
    /// </summary>
    public class DeviceObjectItem : IDeviceObjectItem
    {
        /// <summary>
        /// The combined indices and Identifier read this group on every access, so they throw if it
        /// is null.
        /// </summary>
        private readonly IDeviceObjectGroup _group;

        public DeviceObjectItem(IDeviceObjectGroup group, byte objectIndex, string name, DataType dataType, AccessType accessType, ulong maximumDataLength)
        {
            _group = group;
            ObjectIndex = objectIndex;
            Name = name;
            DataType = dataType;
            AccessType = accessType;
            MaximumDataLength = maximumDataLength;
            // Float and Double give FloatingPoint, Ascii and Unicode give String, and every other
            // type gives Decimal.
            DataRepresentation = dataType is DataType.Float or DataType.Double ? DataRepresentation.FloatingPoint
                : dataType is DataType.Ascii or DataType.Unicode ? DataRepresentation.String : DataRepresentation.Decimal;
        }

        /// <summary>
        /// A copy of <paramref name="source"/> placed in <paramref name="group"/>.
        /// </summary>
        public DeviceObjectItem(IDeviceObjectGroup group, IDeviceObject source)
            : this(group, source.ObjectIndex, source.Name, source.DataType, source.AccessType, source.MaximumDataLength)
        {
            Description = source.Description;
            // Overwrites the representation derived by the chained constructor, so a copy keeps
            // the source's choice.
            DataRepresentation = source.DataRepresentation;
            DataRange = source.DataRange;
            DefaultValue = source.DefaultValue;
            UnitOfMeasure = source.UnitOfMeasure;
            ReadAccessLevel = source.ReadAccessLevel;
            WriteAccessLevel = source.WriteAccessLevel;
            MemoryType = source.MemoryType;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public byte ObjectIndex { get; set; }
        public DataType DataType { get; set; }
        public DataRepresentation DataRepresentation { get; set; }
        public string DataRange { get; set; }
        public ulong MaximumDataLength { get; set; }
        public string DefaultValue { get; set; }
        public string UnitOfMeasure { get; set; }
        public AccessType AccessType { get; set; }
        public AccessLevel ReadAccessLevel { get; set; }
        public AccessLevel WriteAccessLevel { get; set; }
        public MemoryType MemoryType { get; set; }

        // The plain directory file carries no bus-specific data.
        public IDeviceObjectExtension DeviceObjectExtension => null;
        public IDeviceObjectCanMp DeviceObjectCanMp => null;
        public IDeviceObjectEtherCat DeviceObjectEtherCat => null;
        public IDeviceObjectActiveInterface DeviceObjectActiveInterface => null;
        public IDeviceObjectScpi DeviceObjectScpi => null;

        /// <summary>
        /// Only a concrete DeviceObjectGroup that has a board yields a device type; otherwise this
        /// is 0.
        /// </summary>
        public ushort DeviceType => (_group as DeviceObjectGroup)?.Board?.DeviceType ?? 0;
        public ushort ObjectGroupIndex => _group.ObjectGroupIndex;
        /// <summary>
        /// Puts the group index above the 8-bit object index, e.g. group 0x2000 with object 3 gives
        /// 0x200003.
        /// </summary>
        public int ObjectItemIndex => (ObjectGroupIndex << 8) | ObjectIndex;
        /// <summary>
        /// E.g. group 0x2000, object 3 and name Speed give 0x2000/3:Speed; the object index is
        /// written in decimal.
        /// </summary>
        public string Identifier => $"0x{ObjectGroupIndex:X4}/{ObjectIndex}:{Name}";

        /// <summary>
        /// Values are turned into text with the invariant culture, so the double 1.5 is checked as
        /// "1.5" on any machine; null fails.
        /// </summary>
        public bool ValidateValue(object value) => value != null && ValidateValueString(System.Convert.ToString(value, CultureInfo.InvariantCulture));

        public bool ValidateValueString(string valueString)
        {
            if (valueString == null)
            {
                return false;
            }

            if (DataType is DataType.Ascii or DataType.Unicode)
            {
                // Length counts UTF-16 characters, and a maximum of 0 means no limit. With a
                // maximum of 4, "abcd" passes and "abcde" fails.
                return (ulong)valueString.Length <= MaximumDataLength || MaximumDataLength == 0;
            }

            // With no range text, any non-null string passes for non-string types without being
            // parsed.
            return string.IsNullOrEmpty(DataRange) || RangeString.ValidateValue(valueString, DataRange, DataType);
        }
    }

    /// <summary>
    /// Looks up the directory item of a board by index and subindex.
    /// </summary>
    public static class DeviceObjectItemFactory
    {
        /// <summary>
        /// Null if the board has no such group or object.
        /// </summary>
        public static IDeviceObjectItem GetDeviceObjectItem(IDeviceBoard deviceBoard, uint index, uint subIndex)
        {
            // Indices too wide for a group or object fail here instead of wrapping through the
            // casts below.
            if (deviceBoard == null || index > ushort.MaxValue || subIndex > byte.MaxValue)
            {
                return null;
            }

            IDeviceObjectGroup group = deviceBoard.GetDeviceObjectGroup((ushort)index);
            IDeviceObject deviceObject = group?.GetDeviceObject((byte)subIndex);
            // Any other object is copied into a new DeviceObjectItem bound to the group, so
            // changes to that copy do not reach the board's object.
            return deviceObject as IDeviceObjectItem ?? (deviceObject == null ? null : new DeviceObjectItem(group, deviceObject));
        }
    }
}
