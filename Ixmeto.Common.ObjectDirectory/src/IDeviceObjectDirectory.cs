using System.Collections.Generic;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Root of the directory; boards are looked up by device type, then groups and objects by their
    /// indexes.
    /// </summary>
    public interface IDeviceObjectDirectory
    {
        /// <summary>
        /// Gets or sets the Header.
        /// </summary>
        /// <value>The Header.</value>
        IDeviceObjectDirectoryHeader Header { get; set; }

        /// <summary>
        /// Gets a List of Unique DeviceBoards.
        /// </summary>
        /// <value> The Board List.</value>
        IList<IDeviceBoard> DeviceBoardList { get; }


        /// <summary>
        /// Returns false when the board could not be added.
        /// </summary>
        bool AddDeviceBoard(IDeviceBoard deviceBoard);


        bool InsertDeviceBoard(int index, IDeviceBoard deviceBoard);


        bool RemoveDeviceBoard(ushort deviceType);

 
        void RemoveAllDeviceBoards();

        /// <summary>
        /// Returns the device board with the specified Device Type.
        /// </summary>
        /// <param name="deviceType">The device type of the board.</param>    
        /// <returns>The device board.</returns>
        IDeviceBoard GetDeviceBoard(ushort deviceType);



        /// <summary>
        /// Group indexes are passed as uint here although groups store a ushort index.
        /// </summary>
        IDeviceObjectGroup GetDeviceObjectGroup(ushort deviceType, uint objectGroupIndex);

        IDeviceObject GetDeviceObject(ushort deviceType, uint objectGroupIndex, uint objectIndex);


        /// <summary>
        /// Appends found problems to sbError and increases errorCounter by their number.
        /// </summary>
        void Validate(ref int errorCounter, ref System.Text.StringBuilder sbError);

        bool RemoveDeviceBoard(string identifier);
         
        IDeviceBoard GetDeviceBoard(string identifier);
    }
}
