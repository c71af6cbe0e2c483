namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate;

using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.G5.DeviceControl;

/// <summary>        
/// Data transfer object holding the information of one firmware update entry of a firmware update manifest.
/// </summary>
public class FwUpdateManifestDto
{
    /// <summary>
    /// First Firmware Update to perform. Used to ensure we use the correct DSP loader with the new firmwares 
    /// </summary>
    /// <value>
    /// The required dsp fw version.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public string RequiredDspFwVersion { get; set; }

    /// <summary>
    /// Gets or sets the file path of the firmware of the selected board type.
    /// </summary>
    /// <value>
    /// The firmware file path.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public string FirmwareFilePath { get; set; }

    /// <summary>
    /// Gets or sets the type of the firmware that is used for storing and retrieving data about this firmwarefile.
    /// </summary>
    /// <value>
    /// The type of the firmware.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public EnumFirmwareType FirmwareType { get; set; }

    /// <summary>
    /// Gets or sets the root path of the firmware folder.
    /// </summary>
    /// <value>
    /// The folder root path.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public string FolderRootPath { get; set; }

    /// <summary>
    /// Gets or sets the type of the firmware loader which is used for updating the selected firmware type.
    /// on development this expect an object, because the manifest itself does not refer to the ApplicationLogic
    /// and the converter board has no FWU interface which could be abstracted.
    /// </summary>
    /// <value>
    /// The type of the firmware loader update.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public object FirmwareLoaderUpdateType { get; set; }        

    /// <summary>
    /// Gets or sets the order number for the firmware update by sorting all firmware updates out of all firmware updates which fits to the DUT type and the selected bootloader version
    /// the first firmware update to perform has ordernr = 1.
    /// </summary>
    /// <value>
    /// The order nr.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public int? OrderNr { get; set; }
    
    /// <summary>
    /// Gets or sets the reboot type.
    /// </summary>
    /// <value>
    /// The reboot type.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public string Reboot { get; set; }
    
    /// <summary>
    /// Gets or sets a value indicating whether the update should be skipped.
    /// </summary>
    /// <value>
    ///   <c>true</c> if the update should be skipped, <c>false</c> if the update should be performed.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public bool SkipUpdate { get; set; }
    
    /// <summary>
    /// Gets or sets the device type.
    /// </summary>
    /// <value>
    /// The device type.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public G5DeviceType G5DeviceType { get; set; }
    
    /// <summary>
    /// Gets or sets the firmware version contained in the firmware update file.
    /// </summary>
    /// <value>
    /// The version.
    /// </value>
    [CheckAboutMissingPublicDocumentation]
    public Version Version { get; set; }
}
