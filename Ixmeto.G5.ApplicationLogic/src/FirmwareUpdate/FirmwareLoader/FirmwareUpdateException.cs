using System;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    /// <summary>
    /// A firmware update failed on the device (error state, a refused command or a stalled progress).
    /// </summary>
    public class FirmwareUpdateException : Exception
    {
        public FirmwareUpdateException(string message) : base(message)
        {
        }
    }
}
