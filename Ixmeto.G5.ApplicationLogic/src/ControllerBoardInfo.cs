/*
 * Produces a one-line text summary of a controller board. GetInformationString first calls
 * RefreshBoardInformation, which lets the base class fill the inherited version, id and serial
 * values and then reads the DSP firmware version into a field. Only after that does it format
 * those cached values. Each value that could not be obtained is written as NotAvailable, and the
 * parts are joined with Separator in a fixed order: type name, DeviceId, BoardId, BootLoader,
 * CpuFirmware, DspFirmware, Fpga, ObjectDirectory, SerialNumber.
 */
using System;
using System.Text;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IControllerBoardInfo"/>
    public sealed class ControllerBoardInfo : BoardInfo, IControllerBoardInfo
    {
        #region Fields

        /// <summary>
        /// Holds the DSP version from the latest refresh. It is null when the board is null, when
        /// its firmware versions are not controller versions, or when the read failed.
        /// </summary>
        private Version _dspFirmwareVersion;
        #endregion

        #region Construction/Destruction

        /// <inheritdoc />
        public ControllerBoardInfo()
            : base(G5DeviceType.Controller)
        {
        }
        #endregion

        #region Public methods

        /// <inheritdoc />
        public string GetInformationString(IControllerBoard board)
        {
            // Re-reads the board on every call; formatting must follow because it uses only the
            // refreshed fields.
            RefreshBoardInformation(board);

            return GetBoardInfoString(TargetId, BootLoaderVersion, FirmwareVersion, FpgaVersion, ObjectDirectoryVersion, SerialNumber, _dspFirmwareVersion);
        }
        #endregion

        #region Private methods

        private string GetBoardInfoString(ITargetId targetId,
            Version bootLoaderVersion,
            Version firmwareVersion,
            Version fpgaVersion,
            Version objectDirectoryVersion,
            string serialNumber,
            Version dspFirmwareVersion)
        {
            StringBuilder infoString = new StringBuilder();
            infoString.Append($"{BoardType.DeviceTypeName()}: ");
            infoString.Append("DeviceId: ");
            // A null target id turns both DeviceId and BoardId into NotAvailable.
            infoString.Append(ReferenceEquals(targetId, null)
                                  ? NotAvailable
                                  : targetId.DeviceId.ToString());
            infoString.Append(Separator);
            infoString.Append("BoardId: ");
            infoString.Append(ReferenceEquals(targetId, null)
                                  ? NotAvailable
                                  : targetId.SubBoardId.ToString());
            infoString.Append(Separator);
            infoString.Append("BootLoader: ");
            infoString.Append((bootLoaderVersion == null)
                                  ? NotAvailable
                                  : bootLoaderVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("CpuFirmware: ");
            infoString.Append((firmwareVersion == null)
                                  ? NotAvailable
                                  : firmwareVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("DspFirmware: ");
            infoString.Append((dspFirmwareVersion == null)
                                  ? NotAvailable
                                  : dspFirmwareVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("Fpga: ");
            infoString.Append((fpgaVersion == null)
                                  ? NotAvailable
                                  : fpgaVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("ObjectDirectory: ");
            infoString.Append((objectDirectoryVersion == null)
                                  ? NotAvailable
                                  : objectDirectoryVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("SerialNumber: ");
            // Unlike the versions, which are checked only for null, an empty serial number is also
            // shown as NotAvailable.
            infoString.Append(string.IsNullOrEmpty(serialNumber)
                                  ? NotAvailable
                                  : serialNumber);
            return infoString.ToString();
        }

        /// <inheritdoc />
        protected override void RefreshBoardInformation(IBoard board)
        {
            // The as-cast yields null for a null board or for firmware versions of another type,
            // which makes the DSP read below a silent no-op that stores null.
            IControllerBoardFirmwareVersions firmwareVersion = board?.FirmwareVersions as IControllerBoardFirmwareVersions;
            base.RefreshBoardInformation(board);

            try
            {
                _dspFirmwareVersion = firmwareVersion?.GetDspFirmwareVersion();
            }
            catch (ValueItemException e)
            {
                // Only ValueItemException is handled here; any other exception from the read
                // reaches the caller of GetInformationString.
                Logger.LogError("Cannot read DSP firmware version.", e);
                // Cleared so that a value from an earlier refresh is not shown after a failed
                // read.
                _dspFirmwareVersion = null;
            }
        }
        #endregion
    }
}
