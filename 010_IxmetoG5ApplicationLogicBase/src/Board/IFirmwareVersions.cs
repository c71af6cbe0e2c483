namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using global::System;

    /// <summary>
    /// Versions and identity of one board.
    /// </summary>
    public interface IFirmwareVersions
    {
        Version GetFirmwareVersion(byte callerId = (byte)0);


        Version GetBootLoaderVersion(byte callerId = (byte)0);


        Version GetFpgaFirmwareVersion(byte callerId = (byte)0);


        Version GetObjectDirectoryVersion(byte callerId = (byte)0);


        string GetSerialNumber(byte callerId = (byte)0);


        /// <summary>
        /// Returns true when the serial number was written.
        /// </summary>
        bool SetSerialNumber(string serialNumber, byte callerId = (byte)0);

    }
}
