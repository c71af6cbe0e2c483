/*
 * Translates between G5DeviceType and CommonDeviceType in both directions for the three members
 * both enums share: ControllerBoard, ConverterBoard and Unknown.
 */
using System;
using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.DeviceControl
{
    public static class G5DeviceTypeToCommonDeviceTypeConverter
    {
        public static CommonDeviceType Convert(G5DeviceType g5DeviceType)
        {
            switch (g5DeviceType)
            {
                case G5DeviceType.ControllerBoard:
                    return CommonDeviceType.ControllerBoard;
                case G5DeviceType.ConverterBoard:
                    return CommonDeviceType.ConverterBoard;
                case G5DeviceType.Unknown:
                    return CommonDeviceType.Unknown;
                default:
                    // Any value outside the three cases, such as an integer cast to the enum,
                    // throws NotImplementedException instead of being mapped.
                    throw new NotImplementedException();
            }
        }

        public static G5DeviceType ConvertBack(CommonDeviceType commonDeviceType)
        {
            switch (commonDeviceType)
            {
                case CommonDeviceType.ControllerBoard:
                    return G5DeviceType.ControllerBoard;
                case CommonDeviceType.ConverterBoard:
                    return G5DeviceType.ConverterBoard;
                case CommonDeviceType.Unknown:
                    return G5DeviceType.Unknown;
                default:
                    // The same three-way rule holds in reverse, so a round trip through Convert
                    // and ConvertBack returns the starting value for those three members.
                    throw new NotImplementedException();
            }
        }
    }
}
