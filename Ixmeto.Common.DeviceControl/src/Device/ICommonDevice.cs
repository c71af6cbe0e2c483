using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.Common.DeviceControl.Device
{
    /// <summary>
    /// A device inside a system; its id and role are set when it joins the system and are only
    /// meaningful within it.
    /// </summary>
    public interface ICommonDevice
    {
        /// <summary>
        /// returns the device id which is a unique identifier of a device.
        /// this id is only valid in the current system and may change when the device is newly added.
        /// (eg .system1.addDevice(LCR100K3PH) could generate id=1
        ///     system1.plugDevice(LCR50K3PH) could generate id=2)
        /// </summary>
        ushort DeviceId { get; }

        /// <summary>
        /// Returns the device role which has been assigned while this device is added to the system 
        /// (eg .system1.addDevice(LCR100K3PH) could generate role=master
        ///     system1.addDevice(LCR50K3PH) could generate role=slave)
        /// </summary>
        Role Role { get; }

        /// <summary>
        /// Returns the common device type (LCR, ST, reactor,...) depending on the subboard types
        /// </summary>
        CommonDeviceType CommonDeviceType { get; }

        /// <summary>
        /// Gets the incident history lists
        /// </summary>
        IDeviceIncidentHistoryLists IncidentHistoryLists { get; }

        /// <summary>
        /// returns a specific board from the device
        /// </summary>
        ICommonBoard GetBoard(ushort boardId);

        /// <summary>
        /// returns all boards this device has
        /// </summary>
        IList<ICommonBoard> GetBoards();

        /// <summary>
        /// returns the serial number of the master board of the device
        /// </summary>
        /// <returns>serial number if master board is present and serial number is read successfully  otherwise a <see cref="string.Empty"/></returns>
        string GetSerialNumber();
    }
}
