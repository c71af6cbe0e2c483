/*
 * Reads a board's firmware, boot loader, FPGA and object directory versions as System.Version, and
 * reads or writes its serial number string.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    public interface IFirmwareVersions
    {
        Version GetFirmwareVersion(byte callerId = 0);


        Version GetBootLoaderVersion(byte callerId = 0);


        Version GetFpgaFirmwareVersion(byte callerId = 0);


        Version GetObjectDirectoryVersion(byte callerId = 0);


        string GetSerialNumber(byte callerId = 0);


        bool SetSerialNumber(string serialNumber, byte callerId = 0);

    }
}
