namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Gives access to provide firmware update events. 
    /// </summary>
    public interface IFirmwareUpdateEventGeneration
    {
        /// <summary>
        /// Events raised while updates run, shared by the update implementations.
        /// </summary>
        IFirmwareUpdateRelatedEvents FirmwareUpdateRelatedEvents { get; }
    }
}
