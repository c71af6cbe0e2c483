namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate;

/// <summary>
/// This class provides data for an event which is triggered when the firmware is updated.
/// </summary>
public class FirmwareUpdateDataInformationChangedEventArgs : EventArgs
{
    #region Properties

    /// <summary>
    /// Gets the firmware update string that is currently running.
    /// </summary>
    public string CurrentlyRunningFirmwareUpdateString { get; protected internal set; }
    /// <summary>
    /// Gets additional text for the firmware update. 
    /// </summary>
    public string AdditionalUpdateInformationText { get; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="FirmwareUpdateDataInformationChangedEventArgs"/> class.
    /// </summary>
    /// <param name="currentlyRunningFirmwareUpdateString">The firmware update string that is currently running.</param>
    public FirmwareUpdateDataInformationChangedEventArgs(string currentlyRunningFirmwareUpdateString)
    {
        // AdditionalUpdateInformationText stays null with this constructor.
        CurrentlyRunningFirmwareUpdateString = currentlyRunningFirmwareUpdateString;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FirmwareUpdateDataInformationChangedEventArgs"/> class.
    /// </summary>
    /// <param name="currentlyRunningFirmwareUpdateString">The firmware update string that is currently running.</param>
    /// <param name="additionalUpdateInformationText">Additional text for the firmware update.</param>
    public FirmwareUpdateDataInformationChangedEventArgs(string currentlyRunningFirmwareUpdateString, string additionalUpdateInformationText)
    {
        // Both texts are stored as given; null is not checked.
        CurrentlyRunningFirmwareUpdateString = currentlyRunningFirmwareUpdateString;
        AdditionalUpdateInformationText = additionalUpdateInformationText;
    }
    #endregion
}
