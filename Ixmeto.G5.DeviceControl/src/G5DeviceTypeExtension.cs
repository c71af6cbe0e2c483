/*
 * Maps G5 device types to display names and back, reusing the common device type names for the two
 * board types.
 */
using System;
using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.DeviceControl
{
    public static class G5DeviceTypeExtension
    {
        public static string DeviceTypeName(this G5DeviceType deviceType)
        {
            switch (deviceType)
            {
                case G5DeviceType.ControllerBoard:
                    return CommonDeviceType.ControllerBoard.DeviceTypeName();
                case G5DeviceType.ConverterBoard:
                    return CommonDeviceType.ConverterBoard.DeviceTypeName();
                default:
                    // Any other value, including Unknown, is named by its enum identifier.
                    return deviceType.ToString();
            }
        }

        /// <summary>
        /// The lookup uses an exact, case-sensitive string comparison. A name that matches neither
        /// board, including null, yields Unknown.
        /// </summary>
        public static G5DeviceType G5DeviceTypeEnum(this string deviceTypeName)
        {
            var result = G5DeviceType.Unknown;

            if (G5DeviceType.ControllerBoard.DeviceTypeName().Equals(deviceTypeName))
            {
                result = G5DeviceType.ControllerBoard;
            }
            if (G5DeviceType.ConverterBoard.DeviceTypeName().Equals(deviceTypeName))
            {
                result = G5DeviceType.ConverterBoard;
            }
            return result;
        }
    }
}
