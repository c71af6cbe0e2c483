namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Maps between CommonDeviceType values and the device name strings the boards use.
    /// </summary>
    public static class CommonDeviceTypeExtension
    {
        /// <summary>
        /// String representation of <see cref="CommonDeviceType.ControllerBoard"/>.
        /// </summary>
        public const string G5ControllerBoardName = "CTR.TC5";

        /// <summary>
        /// String representation of <see cref="CommonDeviceType.ConverterBoard"/>.
        /// </summary>
        public const string G5ConverterBoardName = "CTR.TC5DCDC";

        /// <summary>
        /// The ACS boards have no documentation comment, unlike the two board names above.
        /// </summary>
        public const string AcsControlBoardName = "ACSC";
        public const string AcsInputBoardBoardName = "ACSI";
        public const string AcsOutputBoardName = "ACSO";

        /// <summary>
        /// Returns the device name corresponding to the device type enum.
        /// </summary>
        /// <param name="deviceType">The device type enum.</param>
        /// <returns>The device name corresponding to the device type enum.</returns>
        public static string DeviceTypeName(this CommonDeviceType deviceType)
        {
            string result;

            switch (deviceType)
            {
                case CommonDeviceType.ControllerBoard:
                    result = G5ControllerBoardName;
                    break;
                case CommonDeviceType.ConverterBoard:
                    result = G5ConverterBoardName;
                    break;
                case CommonDeviceType.CtrAcsC:
                        result = AcsControlBoardName;
                        break;
                case CommonDeviceType.CtrAcsI:
                        result = AcsInputBoardBoardName;
                        break;
                case CommonDeviceType.CtrAcsO:
                        result = AcsOutputBoardName;
                        break;
                        // Any type without a dedicated name falls back to the enum member's own
                        // name.
                        default:
                        result = deviceType.ToString();
                        break;
            }

            return (result);
        }

        /// <summary>
        /// Returns the device type enum corresponding to the device name.
        /// </summary>
        /// <param name="deviceTypeName">The device name.</param>
        /// <returns>The device type enum corresponding to the device name.</returns>
        public static CommonDeviceType CommonDeviceTypeEnum(this string deviceTypeName)
        {
            // Only the two G5 names are recognised. The ACS names and the enum-name fallback of
            // DeviceTypeName come back as Unknown, so a round trip does not hold for those types.
            switch (deviceTypeName)
            {
                // G5
                case G5ControllerBoardName:     return(CommonDeviceType.ControllerBoard);
                case G5ConverterBoardName:      return(CommonDeviceType.ConverterBoard);

                // Unrecognised and null names give Unknown rather than an exception.
                default:                            return(CommonDeviceType.Unknown);
            }
        }
    }
}
