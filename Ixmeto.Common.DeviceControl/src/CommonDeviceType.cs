namespace Ixmeto.Common.DeviceControl
{
	/// <summary>
	/// Identifies the type of a common device.
	///
	/// The device types are grouped as follows:
	///   0x0000       Unkown
	///   0x0001-0x00FF PWR-Hardware
	///   0x0100-0x01FF PWR- and Regacontr-Hardware
	///   0x0200-0x02FF Regacontr-Hardware
	///   0x0300-0x0FFF free for CTR-usage
	///   0x1000-0x10FF ACS-Hardware
	/// </summary>
	[System.Serializable]
    public enum CommonDeviceType
    {

        /// <summary>
        /// The value 0x0000 is unkown.
        /// </summary>
        Unknown = 0x0000,

        /// <summary>
        /// The value 0x00C8 indicates a controller board.
        /// </summary>
        ControllerBoard = 0x00C8,

        /// <summary>
        /// The value 0x00C9 indicates a converter board.
        /// </summary>
        ConverterBoard = 0x00C9,

        /// <summary>
        /// CtrAcsO value
        /// </summary>
        CtrAcsO = 0x3EB,

        /// <summary>
        /// CtrAcsC value
        /// </summary>
        CtrAcsC = 0x3EC,

        /// <summary>
        /// CtrAcsI value
        /// </summary>
        CtrAcsI = 0x3EA,

    }
}
