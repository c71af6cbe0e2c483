/*
 * Describes a board, keyed by a DeviceType and an Identifier, that holds an ordered list of object
 * groups. Groups can be fetched, added, inserted, copied and removed either by group index or by
 * identifier. Validate adds to an error counter and a message builder passed by reference, so one
 * caller can collect errors across many boards.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.ObjectDirectory
{
    public interface IDeviceBoard : IDescription
    {
        ushort DeviceType { get; set; }
        ushort StartIndex { get; set; }
        ushort EndIndex { get; set; }
        IList<IDeviceObjectGroup> DeviceObjectGroupList { get; }
        IDeviceObjectGroup GetDeviceObjectGroup(ushort deviceObjectGroupIndex);
        bool AddDeviceObjectGroup(IDeviceObjectGroup deviceObjectGroup);
        bool InsertDeviceObjectGroup(int index, IDeviceObjectGroup deviceObjectGroup);
        IDeviceObjectGroup CopyDeviceObjectGroup(IDeviceObjectGroup deviceObjectGroup);
        bool RemoveDeviceObjectGroup(ushort deviceObjectGroupIndex);
        bool RemoveDeviceObjectGroup(string identifier);
        void RemoveAllObjectGroups();
        IDeviceObjectGroup GetDeviceObjectGroup(string identifier);

        void Validate(ref int errorCounter, ref System.Text.StringBuilder sb);

        string Identifier { get; }
    }
}
