namespace Ixmeto.Common.DeviceControl.CommonSystem
{
    /// <summary>
    /// Contract for a connected device system. IsConnected reflects whether GetCommonDevices
    /// succeeded, so device queries made while disconnected may return no devices.
    /// </summary>
    public interface ICommonSystem
    {
        /// <summary>
        /// Raised when the system changes; subscribers may need to re-query devices and boards.
        /// </summary>
        event SystemChangedDelegate OnSystemChanged;

        /// <summary>
        /// Check if is Connected,  => GetCommonDevices() was successful
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Gives access to all current errors, warnings and events in the
        /// device.
        /// </summary>
        /// <see cref="ISystemIncidentHistoryLists"/>
        ISystemIncidentHistoryLists IncidentHistoryLists { get; }        

        /// <summary>
        /// Retrieves the common device related to the given device id.
        /// </summary>
        /// <param name="deviceId">device id to be retrieved</param>
        /// <returns>the common device</returns>
        Device.ICommonDevice GetCommonDevice(ushort deviceId);

        /// <summary>
        /// Retrieves all common devices.
        /// </summary>
        /// <returns>list of common devices</returns>
        System.Collections.Generic.IList< Device.ICommonDevice> GetCommonDevices();

        /// <summary>
        /// Retrieves the connected common board.
        /// </summary>
        /// <returns></returns>
        Board.ICommonBoard GetConnectedCommonBoard();
    }
}
