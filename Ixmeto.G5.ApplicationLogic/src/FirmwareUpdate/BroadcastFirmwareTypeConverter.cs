namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate;

using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;

/// <summary>
/// Extension methods to simplify broadcast firmware type conversions.
/// </summary>
public static class BroadcastFirmwareTypeConverter
{
    /// <summary>
    /// Returns the firmware type name.
    /// </summary>
    /// <param name="broadcastFirmwareType">Firmware type of the board.</param>
    /// <returns>Name of source firmware.</returns>
    public static string FirmwareTypeName(this BroadcastFirmwareType broadcastFirmwareType)
    {
        string firmwareTypeName;

        // Controller and converter FPGA and bootloader share one display name, so the name alone
        // does not tell which board is meant.
        switch (broadcastFirmwareType)
        {
            case BroadcastFirmwareType.ControllerBoardCpu:
                firmwareTypeName = StringResources.Cpu;
                break;

            case BroadcastFirmwareType.ControllerBoardFpga:
            case BroadcastFirmwareType.ConverterBoardFpga:
                firmwareTypeName = StringResources.Fpga;
                break;

            case BroadcastFirmwareType.ControllerBoardBootLoader:
            case BroadcastFirmwareType.ConverterBoardBootLoader:
                firmwareTypeName = StringResources.Bootloader;
                break;

            case BroadcastFirmwareType.ConverterBoardCpu1:
                firmwareTypeName = StringResources.ConverterBoardCpu1;
                break;

            case BroadcastFirmwareType.ConverterBoardCpu2:
                firmwareTypeName = StringResources.ConverterBoardCpu2;
                break;
            case BroadcastFirmwareType.ConverterBoardDabLut:
                firmwareTypeName = StringResources.DabLut;
                break;
            // Unknown values yield a "not available" text instead of throwing, unlike the
            // conversions below.
            default:
                firmwareTypeName = StringResources.NotAvailable;
                break;
        }
        return firmwareTypeName;
    }

    /// <summary>
    /// Converts the <see cref="BroadcastFirmwareType"/> to the <see cref="EnumFirmwareType"/>.
    /// </summary>
    /// <param name="broadcastFirmwareType">Firmware type of the board.</param>
    /// <returns>The type of firmware according to the firmware manifest.</returns>
    /// <exception cref="ArgumentException">If the <see cref="BroadcastFirmwareType"/> is undefined.</exception>
    public static EnumFirmwareType ToEnumFirmwareType(this BroadcastFirmwareType broadcastFirmwareType)
    {
        // Both boards' FPGA and bootloader map to the same manifest type; the board must be taken
        // from ToG5DeviceType.
        switch (broadcastFirmwareType)
        {
            case BroadcastFirmwareType.ControllerBoardCpu:
                return EnumFirmwareType.Dsp;
            case BroadcastFirmwareType.ControllerBoardFpga:
            case BroadcastFirmwareType.ConverterBoardFpga:
                return EnumFirmwareType.Fpga;
            case BroadcastFirmwareType.ControllerBoardBootLoader:
            case BroadcastFirmwareType.ConverterBoardBootLoader:
                return EnumFirmwareType.Bootloader;
            case BroadcastFirmwareType.ConverterBoardCpu1:
                return EnumFirmwareType.DspCpu1;
            case BroadcastFirmwareType.ConverterBoardCpu2:
                return EnumFirmwareType.DspCpu2;
            case BroadcastFirmwareType.ConverterBoardDabLut:
                return EnumFirmwareType.DabLut;
            // Unmapped broadcast types throw instead of returning a default manifest type.
            default:
                throw new ArgumentException();
        }
    }

    /// <summary>
    /// Converts the <see cref="BroadcastFirmwareType"/> to the <see cref="G5DeviceType"/>.
    /// </summary>
    /// <param name="broadcastFirmwareType">Firmware type of the board.</param>
    /// <returns>The type of device according to the firmware manifest.</returns>
    /// <exception cref="ArgumentException">If the <see cref="BroadcastFirmwareType"/> is undefined.</exception>
    public static G5DeviceType ToG5DeviceType(this BroadcastFirmwareType broadcastFirmwareType)
    {
        // DabLut counts as converter board firmware.
        switch (broadcastFirmwareType)
        {
            case BroadcastFirmwareType.ControllerBoardCpu:
            case BroadcastFirmwareType.ControllerBoardBootLoader:
            case BroadcastFirmwareType.ControllerBoardFpga:
                return G5DeviceType.ControllerBoard;
            case BroadcastFirmwareType.ConverterBoardCpu1:
            case BroadcastFirmwareType.ConverterBoardCpu2:
            case BroadcastFirmwareType.ConverterBoardFpga:
            case BroadcastFirmwareType.ConverterBoardBootLoader:
            case BroadcastFirmwareType.ConverterBoardDabLut:
                return G5DeviceType.ConverterBoard;
            // Unmapped values throw so no firmware is sent to a guessed board.
            default:
                throw new ArgumentException();
        }
    }
}
