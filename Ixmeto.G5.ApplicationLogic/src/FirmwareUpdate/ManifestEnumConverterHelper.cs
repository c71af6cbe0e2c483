/*
 * Extension methods that turn the manifest's board-neutral firmware types into board-specific
 * enums, either from an EnumFirmwareType or from a firmware type string. The broadcast conversions
 * depend on both the firmware type and the board, because Fpga and Bootloader exist on both
 * boards. The controller and converter conversions look only at the firmware type, so callers must
 * first keep only items of the right board. Unknown combinations throw rather than return a
 * default. The broadcast conversions throw NotSupportedException and the board conversions throw
 * ArgumentException.
 */
using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;
using System;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    /// <summary>
    /// Holds no state, so each method is a plain lookup that can be called in any order.
    /// </summary>
    public static class ManifestEnumConverterHelper
    {
        #region Methods
        /// <summary>
        /// The same EnumFirmwareType maps differently depending on the board. For example, Fpga
        /// gives ControllerBoardFpga on a controller and ConverterBoardFpga on a converter. Cpu is
        /// valid only on the controller, and the converter CPUs only on the converter.
        /// </summary>
        public static BroadcastFirmwareType ConvertToBroadcastFwType(this EnumFirmwareType firmwareType, G5DeviceType g5DeviceType)
        {
            // The None check comes before the switch, so a type valid on both boards, such as
            // Fpga, still throws when no board is given.
            if (g5DeviceType == G5DeviceType.None)
            {
                throw new NotSupportedException();
            }

            if (g5DeviceType == G5DeviceType.G5ControllerBoard)
            {
                // The controller accepts three values. Its CPU appears as Dsp, so DspCpu1 or
                // DspCpu2 with the controller board fall to the default and throw.
                switch (firmwareType)
                {
                    case EnumFirmwareType.Dsp:
                        return BroadcastFirmwareType.ControllerBoardCpu;
                    case EnumFirmwareType.Fpga:
                        return BroadcastFirmwareType.ControllerBoardFpga;
                    case EnumFirmwareType.Bootloader:
                        return BroadcastFirmwareType.ControllerBoardBootLoader;
                    default:
                        throw new NotSupportedException("Value does not exist.");
                }
            }
            else if (g5DeviceType == G5DeviceType.G5ConverterBoard)
            {
                // The converter accepts five values. Plain Dsp is not among them, so a controller
                // CPU entry paired with the converter board throws.
                switch (firmwareType)
                {
                    case EnumFirmwareType.DspCpu1:
                        return BroadcastFirmwareType.ConverterBoardCpu1;
                    case EnumFirmwareType.DspCpu2:
                        return BroadcastFirmwareType.ConverterBoardCpu2;
                    case EnumFirmwareType.Fpga:
                        return BroadcastFirmwareType.ConverterBoardFpga;
                    case EnumFirmwareType.Bootloader:
                        return BroadcastFirmwareType.ConverterBoardBootLoader;
                    case EnumFirmwareType.DabLut:
                        return BroadcastFirmwareType.ConverterBoardDabLut;
                    default:
                        throw new NotSupportedException("Value does not exist.");
                }
            }
            else
            {
                // Reached for any board value other than None and the two boards handled above.
                throw new NotSupportedException("Value does not exist.");
            }
        }

        /// <summary>
        /// Unlike ConvertToBroadcastFwType, unsupported values throw ArgumentException here, not
        /// NotSupportedException.
        /// </summary>
        public static ControllerBoardFirmwareType ConvertToControllerBoardFirmwareType(this EnumFirmwareType firmwareType)
        {
            // No board is passed in, so an Fpga item maps to ControllerBoardFirmwareType.Fpga even
            // if it came from the converter board.
            switch (firmwareType)
            {
                case EnumFirmwareType.Dsp:
                    return ControllerBoardFirmwareType.Cpu;
                case EnumFirmwareType.Fpga:
                    return ControllerBoardFirmwareType.Fpga;
                case EnumFirmwareType.Bootloader:
                    return ControllerBoardFirmwareType.BootLoader;

                default:
                    throw new ArgumentException("Value does not exist.");
            }
        }

        /// <summary>
        /// Dsp is missing here, so a controller CPU item passed to this method throws
        /// ArgumentException instead of mapping to a converter CPU.
        /// </summary>
        public static ConverterBoardFirmwareType ConvertToConverterBoardFirmwareType(this EnumFirmwareType firmwareType)
        {
            switch (firmwareType)
            {
                case EnumFirmwareType.DspCpu1:
                    return ConverterBoardFirmwareType.Cpu1;
                case EnumFirmwareType.DspCpu2:
                    return ConverterBoardFirmwareType.Cpu2;
                case EnumFirmwareType.Fpga:
                    return ConverterBoardFirmwareType.Fpga;
                case EnumFirmwareType.Bootloader:
                    return ConverterBoardFirmwareType.BootLoader;
                case EnumFirmwareType.DabLut:
                    return ConverterBoardFirmwareType.DabLut;

                default:
                    throw new ArgumentException("Value does not exist.");
            }
        }

        /// <summary>
        /// forward from generic class FwUpdateManifestDto to ConverterBoard-/ControllerBoard-specific enums for
        /// method CreateFirmwareLoader and converting to string representation in log report
        /// </summary>
        public static BroadcastFirmwareType ConvertToBroadcastFwType(this string firmwareTypeString, G5DeviceType g5DeviceType)
        {
            // The string is checked before the board, so an empty string with board None gives
            // ArgumentException, not NotSupportedException.
            if (string.IsNullOrEmpty(firmwareTypeString))
            {
                throw new ArgumentException("Invalid firmware type");
            }

            switch (g5DeviceType)
            {
                case G5DeviceType.G5ControllerBoard:
                    // string.Equals with one argument is an ordinal, case-sensitive comparison
                    // against the resource text, so a string that differs only in case or spacing
                    // does not match.
                    if (firmwareTypeString.Equals(StringResources.Cpu))
                    {
                        return BroadcastFirmwareType.ControllerBoardCpu;
                    }
                    else if (firmwareTypeString.Equals(StringResources.Fpga))
                    {
                        return BroadcastFirmwareType.ControllerBoardFpga;
                    }
                    else if (firmwareTypeString.Equals(StringResources.Bootloader))
                    {
                        return BroadcastFirmwareType.ControllerBoardBootLoader;
                    }
                    // An unmatched string on a known board breaks out of the switch and reaches
                    // the exception at the end of the method.
                    break;
                case G5DeviceType.G5ConverterBoard:
                    // The Fpga and Bootloader resource strings are the same ones the controller
                    // branch checks, so the board argument alone decides which broadcast value
                    // they give.
                    if (firmwareTypeString.Equals(StringResources.ConverterBoardCpu1))
                    {
                        return BroadcastFirmwareType.ConverterBoardCpu1;
                    }
                    else if (firmwareTypeString.Equals(StringResources.ConverterBoardCpu2))
                    {
                        return BroadcastFirmwareType.ConverterBoardCpu2;
                    }
                    else if (firmwareTypeString.Equals(StringResources.Fpga))
                    {
                        return BroadcastFirmwareType.ConverterBoardFpga;
                    }
                    else if (firmwareTypeString.Equals(StringResources.Bootloader))
                    {
                        return BroadcastFirmwareType.ConverterBoardBootLoader;
                    }
                    else if (firmwareTypeString.Equals(StringResources.DabLut))
                    {
                        return BroadcastFirmwareType.ConverterBoardDabLut;
                    }

                    break;
                // None and any other board type throw before the string is matched.
                default:
                    throw new NotSupportedException("The provided firmware type is not supported.");
            }

            // Reached only through the two breaks above, when the board is known but the string
            // matches none of its firmware names.
            throw new NotSupportedException("Value does not exist.");
        }
        #endregion
    }
}
