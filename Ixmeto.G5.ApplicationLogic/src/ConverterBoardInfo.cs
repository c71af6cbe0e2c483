/*
 * Produces a one-line text summary of a converter board, with the DAB lookup table version in
 * place of a DSP version. GetInformationString refreshes the cached values first: the base class
 * fills the inherited ids, versions and serial number, and the override then reads the lookup
 * table version. The formatter prints each missing value as NotAvailable and joins the parts with
 * Separator in the order type name, DeviceId, BoardId, BootLoader, CpuFirmware, Fpga, Lut,
 * ObjectDirectory, SerialNumber.
 */
using System;
using System.Text;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IConverterBoardInfo"/>
    public sealed class ConverterBoardInfo : BoardInfo, IConverterBoardInfo
    {
        #region Fields

        /// <summary>
        /// Lookup table version from the latest refresh. It is null if the board was null, if its
        /// firmware versions object is not IConverterBoardFirmwareVersion, or if reading failed.
        /// </summary>
        private Version _dabLookupTableVersion;
        #endregion

        #region Construction/Destruction

        /// <inheritdoc />
        public ConverterBoardInfo()
            : base(G5DeviceType.Converter)
        {
        }
        #endregion

        #region Public methods

        /// <inheritdoc />
        public string GetInformationString(IConverterBoard board)
        {
            // Every call reads the board again before formatting, so the string reflects the
            // device at call time.
            RefreshBoardInformation(board);

            return GetBoardInfoString(TargetId,
                BootLoaderVersion,
                FirmwareVersion,
                FpgaVersion,
                ObjectDirectoryVersion,
                SerialNumber,
                _dabLookupTableVersion);
        }
        #endregion

        #region Private methods

        private string GetBoardInfoString(ITargetId targetId,
            Version bootLoaderVersion,
            Version firmwareVersion,
            Version fpgaVersion,
            Version objectDirectoryVersion,
            string serialNumber,
            Version dabLookupTableVersion)
        {
            StringBuilder infoString = new StringBuilder();
            infoString.Append($"{BoardType.DeviceTypeName()}: ");
            infoString.Append("DeviceId: ");
            // Both id entries depend on the same target id; when it is null, each prints
            // NotAvailable.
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
            infoString.Append("Fpga: ");
            infoString.Append((fpgaVersion == null)
                                  ? NotAvailable
                                  : fpgaVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("Lut: ");
            infoString.Append((dabLookupTableVersion == null)
                                  ? NotAvailable
                                  : dabLookupTableVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("ObjectDirectory: ");
            infoString.Append((objectDirectoryVersion == null)
                                  ? NotAvailable
                                  : objectDirectoryVersion.ToString());
            infoString.Append(Separator);
            infoString.Append("SerialNumber: ");
            // An empty serial number counts as missing, while version values are only checked for
            // null.
            infoString.Append(string.IsNullOrEmpty(serialNumber)
                                  ? NotAvailable
                                  : serialNumber);
            return infoString.ToString();
        }

        /// <inheritdoc />
        protected override void RefreshBoardInformation(IBoard board)
        {
            // Taken before the base refresh. A null board or a firmware versions object of another
            // type leaves this null, so the read below stores null without logging.
            IConverterBoardFirmwareVersion firmwareVersion = board?.FirmwareVersions as IConverterBoardFirmwareVersion;
            base.RefreshBoardInformation(board);

            try
            {
                _dabLookupTableVersion = firmwareVersion?.GetDabLookupTableVersion();
            }
            catch (ValueItemException e)
            {
                // Only ValueItemException is caught; other exceptions propagate out of
                // GetInformationString.
                Logger.LogError("Cannot read DabLookupTable version.", e);
                // Reset so that a failed read never leaves a stale version from a previous call.
                _dabLookupTableVersion = null;
            }
        }
        #endregion
    }
}
