using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    /// <summary>
    /// The device types under which a firmware package lists the firmwares of each board.
    /// </summary>
    public static class G5DeviceTypeName
    {
        /// <summary>Entries for the controller board.</summary>
        public const G5DeviceType Controller = G5DeviceType.ControllerBoard;

        /// <summary>Entries for the converter board (C-Front).</summary>
        public const G5DeviceType CFront = G5DeviceType.ConverterBoard;
    }
}
