namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate;

using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;

/// <summary>
/// Extension methods to simplify firmware type conversions.
/// </summary>
public static class FirmwareTypeConverter
{
    /// <summary>
    /// Converts the <see cref="ControllerBoardFirmwareType"/> to the <see cref="BroadcastFirmwareType"/>.
    /// </summary>
    /// <param name="controllerBoardFirmwareType">Firmware type of the controller board.</param>      
    /// <returns>The broadcast type of firmware for the connected controller board.</returns>    
    /// <exception cref="ArgumentException">If the  <see cref="ControllerBoardFirmwareType"/></exception> is undefined.
    public static BroadcastFirmwareType ConvertToBroadcastFirmwareType(ControllerBoardFirmwareType controllerBoardFirmwareType)
    {
        // Only the three controller board types have a broadcast form; anything else throws.
        switch (controllerBoardFirmwareType)
        {
            case ControllerBoardFirmwareType.Cpu:
                return BroadcastFirmwareType.ControllerBoardCpu;
            case ControllerBoardFirmwareType.Fpga:
                return BroadcastFirmwareType.ControllerBoardFpga;
            case ControllerBoardFirmwareType.BootLoader:
                return BroadcastFirmwareType.ControllerBoardBootLoader;
            default:
                throw new ArgumentException("controllerBoardFirmwareType " + StringResources.IsInvalid);
        }
    }

    /// <summary>
    /// Returns the firmware type name of the controller board.
    /// </summary>
    /// <param name="controllerBoardFirmwareType">Firmware type of the controller board.</param>      
    /// <returns>Name for the firmware reading of the controller board.</returns>
    public static string FirmwareTypeName(this ControllerBoardFirmwareType controllerBoardFirmwareType)
    {
        string firmwareTypeName;
        // Unknown types get a "not available" name instead of an exception.
        switch (controllerBoardFirmwareType)
        {
            case ControllerBoardFirmwareType.Cpu:
                firmwareTypeName = StringResources.Cpu;
                break;
            case ControllerBoardFirmwareType.Fpga:
                firmwareTypeName = StringResources.Fpga;
                break;
            case ControllerBoardFirmwareType.BootLoader:
                firmwareTypeName = StringResources.Bootloader;
                break;
            default:
                firmwareTypeName = StringResources.NotAvailable;
                break;
        }
        return firmwareTypeName;
    }

    /// <summary>
    /// When the external device is a Controller Board it converts the firmware type to the matching Enumeration used in a firmware manifest.
    /// </summary>
    /// <param name="controllerBoardFirmwareType">The firmware type of the controlle rboard</param>
    /// <returns> The firmware manifest enum value</returns>
    public static EnumFirmwareType ToEnumFirmwareType(this ControllerBoardFirmwareType controllerBoardFirmwareType)
    {
        // Unmapped types return Unknown rather than throwing, unlike
        // ConvertToBroadcastFirmwareType.
        switch (controllerBoardFirmwareType)
        {
            case ControllerBoardFirmwareType.Cpu:
                return EnumFirmwareType.Dsp;
            case ControllerBoardFirmwareType.Fpga:
                return EnumFirmwareType.Fpga;
            case ControllerBoardFirmwareType.BootLoader:
                return EnumFirmwareType.Bootloader;
            default:
                return EnumFirmwareType.Unknown;
        }
    }

    /// <summary>
    /// When the external device is a Converter Board it converts the firmware type to the matching Enumeration used in a firmware manifest.
    /// </summary>
    /// <param name="controllerBoardFirmwareType">The firmware type of the converter board</param>
    /// <returns> The firmware manifest enum value</returns>
    public static EnumFirmwareType ToEnumFirmwareType(this ConverterBoardFirmwareType controllerBoardFirmwareType)
    {
        // Converter FPGA and bootloader map to the same manifest values as the controller board
        // ones.
        switch (controllerBoardFirmwareType)
        {
            case ConverterBoardFirmwareType.Cpu1:
                return EnumFirmwareType.DspCpu1;
            case ConverterBoardFirmwareType.Cpu2:
                return EnumFirmwareType.DspCpu2;
            case ConverterBoardFirmwareType.Fpga:
                return EnumFirmwareType.Fpga;
            case ConverterBoardFirmwareType.BootLoader:
                return EnumFirmwareType.Bootloader;
            case ConverterBoardFirmwareType.DabLut:
                return EnumFirmwareType.DabLut;
            // Unknown converter types return Unknown instead of throwing.
            default:
                return EnumFirmwareType.Unknown;
        }
    }


    /// <summary>
    /// Converts the <see cref="ConverterBoardFirmwareType"/> to the <see cref="BroadcastFirmwareType"/>.
    /// </summary>
    /// <param name="converterBoardFirmwareType">Firmware type of the converter board.</param>      
    /// <returns>The broadcast type of firmware for the connected converter board.</returns>    
    /// <exception cref="ArgumentException">If the  <see cref="ConverterBoardFirmwareType"/></exception> is undefined.
    public static BroadcastFirmwareType ConvertToBroadcastFirmwareType(ConverterBoardFirmwareType converterBoardFirmwareType)
    {
        // Each converter type maps to its own broadcast value; an unknown one throws.
        switch (converterBoardFirmwareType)
        {
            case ConverterBoardFirmwareType.Cpu1:
                return BroadcastFirmwareType.ConverterBoardCpu1;
            case ConverterBoardFirmwareType.Cpu2:
                return BroadcastFirmwareType.ConverterBoardCpu2;
            case ConverterBoardFirmwareType.Fpga:
                return BroadcastFirmwareType.ConverterBoardFpga;
            case ConverterBoardFirmwareType.BootLoader:
                return BroadcastFirmwareType.ConverterBoardBootLoader;
            case ConverterBoardFirmwareType.DabLut:
                return BroadcastFirmwareType.ConverterBoardDabLut;
            default:
                throw new ArgumentException("converterBoardFirmwareType " + StringResources.IsInvalid);
        }
    }


    /// <summary>
    /// Returns the firmware type name of the converter board.
    /// </summary>
    /// <param name="converterBoardFirmwareType">Firmware type of the converter board.</param>      
    /// <returns>Name for the firmware reading of the converter board.</returns>
    public static string FirmwareTypeName(this ConverterBoardFirmwareType converterBoardFirmwareType)
    {
        string firmwareTypeName;
        // Unknown converter types get the "not available" name.
        switch (converterBoardFirmwareType)
        {
            case ConverterBoardFirmwareType.Cpu1:
                firmwareTypeName = StringResources.ConverterBoardCpu1;
                break;
            case ConverterBoardFirmwareType.Cpu2:
                firmwareTypeName = StringResources.ConverterBoardCpu2;
                break;
            case ConverterBoardFirmwareType.Fpga:
                firmwareTypeName = StringResources.Fpga;
                break;
            case ConverterBoardFirmwareType.DabLut:
                firmwareTypeName = StringResources.DabLut;
                break;
            case ConverterBoardFirmwareType.BootLoader:
                firmwareTypeName = StringResources.Bootloader;
                break;
            default:
                firmwareTypeName = StringResources.NotAvailable;
                break;
        }
        return firmwareTypeName;
    }
}
