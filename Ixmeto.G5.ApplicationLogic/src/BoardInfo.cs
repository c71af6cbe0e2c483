/*
 * Reads identification data from a device board and keeps it in protected fields for derived
 * classes to use. The constructor looks up the localized "not available" text and the logger.
 * RefreshBoardInformation then sets the target id and each version and serial value from the
 * board. Each value has its own read, so a failed read leaves that field empty without stopping
 * the others.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.G5.Resources;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic
{
    public abstract class BoardInfo
    {
        protected readonly string NotAvailable;
        protected readonly ILogging Logger;
        protected readonly G5DeviceType BoardType;
        protected const string Separator = " | ";
        protected TargetId TargetId;
        protected Version FirmwareVersion;
        protected Version BootLoaderVersion;
        protected Version FpgaVersion;
        protected Version ObjectDirectoryVersion;
        /// <summary>
        /// Null when there is no board or no firmware info, and an empty string when the read
        /// throws.
        /// </summary>
        protected string SerialNumber;


        protected BoardInfo(G5DeviceType boardType)
        {
            this.NotAvailable = GlobalResources.GetString("NotAvailable");
            this.Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

            this.BoardType = boardType;
        }

        protected virtual void RefreshBoardInformation(IBoard board)
        {
            // With no board, the default TargetId is used. Otherwise the device and board ids are
            // cast to byte, which keeps only their low eight bits.
            this.TargetId = board == null
                ? new TargetId()
                : new TargetId((byte)board.DeviceId,(byte)board.BoardId);

            // Null when the board or its firmware info is missing. Each ?. call below then yields
            // null instead of throwing.
            var fwInfo = board?.FirmwareVersions;

            // Only ValueItemException is caught. Any other exception ends the refresh, and the
            // fields not yet read keep their values from the previous refresh.
            try
            {
                this.FirmwareVersion = fwInfo?.GetFirmwareVersion();
            }
            catch (ValueItemException e)
            {
                this.Logger.LogError("Cannot read firmware version.", e);
                this.FirmwareVersion = null;
            }

            try
            {
                this.BootLoaderVersion = fwInfo?.GetBootLoaderVersion();
            }
            catch (ValueItemException e)
            {
                this.Logger.LogError("Cannot read bootloader version.", e);
                this.BootLoaderVersion = null;
            }

            try
            {
                this.FpgaVersion = fwInfo?.GetFpgaFirmwareVersion();
            }
            catch (ValueItemException e)
            {
                this.Logger.LogError("Cannot read fpga version.", e);
                this.FpgaVersion = null;
            }

            try
            {
                this.ObjectDirectoryVersion = fwInfo?.GetObjectDirectoryVersion();
            }
            catch (ValueItemException e)
            {
                this.Logger.LogError("Cannot read object directory version.", e);
                this.ObjectDirectoryVersion = null;
            }

            try
            {
                this.SerialNumber = fwInfo?.GetSerialNumber();
            }
            catch (ValueItemException e)
            {
                this.Logger.LogError("Cannot read serial number.", e);
                // Unlike the version fields, a failed serial-number read gives an empty string,
                // not null.
                this.SerialNumber = string.Empty;
            }
        }
    }
}
