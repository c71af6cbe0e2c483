using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    /// <summary>
    /// Writes a firmware through the firmware update of a converter board.
    /// </summary>
    public class ConverterBoardFirmwareLoader : FirmwareLoader
    {
        private readonly IConverterBoardFirmwareUpdate _firmwareUpdate;
        private readonly Enum _firmwareType;

        /// <param name="firmwareUpdate">Firmware update interface of the firmware update of a converter board.</param>
        /// <param name="firmwareType">The <see cref="ConverterBoardFirmwareType"/> of the firmware to write.</param>
        /// <param name="logger">Logger.</param>
        public ConverterBoardFirmwareLoader(IConverterBoardFirmwareUpdate firmwareUpdate, Enum firmwareType, ILogging logger) : base(firmwareUpdate, logger)
        {
            _firmwareUpdate = firmwareUpdate;
            _firmwareType = firmwareType ?? throw new ArgumentNullException(nameof(firmwareType));
        }

        /// <inheritdoc />
        protected override bool SetFirmwareType()
        {
            return _firmwareUpdate.SetFirmwareType((ConverterBoardFirmwareType)_firmwareType);
        }
    }
}
