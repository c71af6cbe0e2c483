namespace Ixmeto.Common.DeviceControl.Board
{
    /// <summary>
    /// Represents a board in a Common device.
    ///
    /// A board constitutes part of the device's hardware. The device
    /// may have multiple boards, whose characteristics are represented by
    /// objects of this type.
    /// 
    /// When a board is part of multiple Common devices, objects of
    /// this type mirror its characteristics in each of these.
    /// </summary>
    public interface ICommonBoard
    {
        /// <summary>
        /// Gets the id of this board in its Common device.
        /// </summary>
        /// <returns>the board id</returns>
        ushort BoardId { get; }

        /// <summary>
        /// Gets the id of the Common device housing this board.
        /// </summary>
        /// <returns>the device id</returns>
        ushort DeviceId { get; }

        /// <summary>
        /// Gets the type of this instance's Common device.
        /// </summary>
        /// <returns>the device type</returns>
        CommonDeviceType CommonDeviceType { get; }

        /// <summary>
        /// Gets the incident history lists for this board.
        /// </summary>
        /// <return>the incident history lists</return>
        IIncidentHistoryLists IncidentHistoryLists { get; }

        /// <summary>
        /// Gets the incident history for this board.
        /// </summary>
        /// <return>the incident history</return>
        IIncidentHistory IncidentHistory { get; }

        /// <summary>
        /// Gets the name of the board.
        /// </summary>
        /// <returns>the board's name</returns>
        public string GetBoardName();

        /// <summary>
        /// Gets the serial number of the board.
        /// </summary>
        /// <returns>the board's serial number</returns>
        public string GetSerialNumber();
    }
}
