/*
 * Collects version information across boards. It returns a firmware package id, the boot loader,
 * firmware and FPGA versions of both the controller and converter boards, and the converter's
 * DabLookupTable version. It also returns the controller firmware downgrade limit.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    public interface IFirmwareVersionsOverview
    {
        uint GetFirmwarePackageId(byte callerId = 0);

        Version GetControllerBoardBootLoaderVersion(byte callerId = 0);

        Version GetControllerBoardFirmwareVersion(byte callerId = 0);

        Version GetControllerBoardFpgaFirmwareVersion(byte callerId = 0);

        /// <summary>
        /// The limit below which the controller firmware is not meant to go.
        /// </summary>
        Version GetControllerBoardFirmwareVersionDowngradeLimit(byte callerId = 0);

        Version GetConverterBoardBootLoaderVersion(byte callerId = 0);

        Version GetConverterBoardFirmwareVersion(byte callerId = 0);

        Version GetConverterBoardFpgaFirmwareVersion(byte callerId = 0);

        Version GetConverterBoardDabLookupTableVersion(byte callerId = 0);
    }
}
