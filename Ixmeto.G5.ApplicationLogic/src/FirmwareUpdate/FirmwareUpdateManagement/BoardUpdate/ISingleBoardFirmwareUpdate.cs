namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;

/// <summary>
/// The interface <see cref="ISingleBoardFirmwareUpdate"/> is just implemented for single board firmware updates.
/// <see cref="IFirmwareUpdateEventGeneration"/> implements interfaces <see cref="IDisposable"/>
/// </summary>
public interface ISingleBoardFirmwareUpdate : IFirmwareUpdateEventGeneration, global::System.IDisposable
{
    /// <summary>
    /// Gets the information instance <see cref="ISingleConverterBoardFirmwareUpdate"/>
    /// </summary>
    ISingleConverterBoardFirmwareUpdate SingleConverterBoardFirmwareUpdate { get; }

    /// <summary>
    /// Gets the information instance <see cref="ISingleControllerBoardFirmwareUpdate"/>
    /// </summary>
    ISingleControllerBoardFirmwareUpdate SingleControllerBoardFirmwareUpdate { get; }
}
