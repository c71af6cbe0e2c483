using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    /// <summary>
    /// Writes a firmware through the firmware broadcast to all boards.
    /// </summary>
    public class BroadcastFirmwareLoader : FirmwareLoader
    {
        private readonly IFirmwareBroadCast _firmwareUpdate;
        private readonly Enum _firmwareType;

        /// <param name="firmwareUpdate">Firmware update interface of the firmware broadcast to all boards.</param>
        /// <param name="firmwareType">The <see cref="BroadcastFirmwareType"/> of the firmware to write.</param>
        /// <param name="logger">Logger.</param>
        public BroadcastFirmwareLoader(IFirmwareBroadCast firmwareUpdate, Enum firmwareType, ILogging logger) : base(firmwareUpdate, logger)
        {
            _firmwareUpdate = firmwareUpdate;
            _firmwareType = firmwareType ?? throw new ArgumentNullException(nameof(firmwareType));
        }

        /// <inheritdoc />
        protected override bool SetFirmwareType()
        {
            return _firmwareUpdate.SetFirmwareType((BroadcastFirmwareType)_firmwareType);
        }
    }
}
