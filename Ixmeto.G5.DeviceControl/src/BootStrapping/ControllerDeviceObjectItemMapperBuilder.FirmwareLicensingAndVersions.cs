/*
 * Builds the controller's device object item mappings for flash file system, firmware update,
 * licensing, user handling, incident history, time stamp, version, scope variable and data
 * collector functions, one function group per method. Each method creates a DeviceObjectItemMapper
 * that ties a function group and a function object to a fixed group index and item number. It then
 * adds that mapper to the builder's shared TemplateList, so the list grows in the order the
 * methods and their lines run. The two version methods share BuildVersionsOverview for their first
 * eight items and then add their own extras. Nothing here checks the numbers for clashes, so each
 * index and item pair is kept right by hand.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping;

public partial class ControllerDeviceObjectItemMapperBuilder
{
    /// <summary>
    /// Maps thirteen flash file system objects onto group index 0x200f, items 1 through 0x0d. These
    /// are the format command and its status, the total free, used and file count figures, and a
    /// free and used space pair for each of four storage areas.
    /// </summary>
    private void BuildFlashFileSystem()
    {
        // A new DeviceObjectItemMapper is created for every entry and the local variable is only
        // reassigned after each Add, so TemplateList ends up holding thirteen separate mapper
        // objects.
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemFormatCommand, 0x200f, 1);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemFormatCommandStatus, 0x200f, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemTotalFreeSpace, 0x200f, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        // From here the item numbers are written in hex, but they still run on one by one: 0x04 to
        // 0x0d are items 4 to 13.
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemTotalUsedSpace, 0x200f, 0x04);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemTotalNumberOfFiles, 0x200f, 0x05);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemFunctionGeneratorSequenceFreeSpace, 0x200f, 0x06);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemFunctionGeneratorSequenceUsedSpace, 0x200f, 0x07);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemParameterFreeSpace, 0x200f, 0x08);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemParameterUsedSpace, 0x200f, 0x09);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemCanMpFreeSpace, 0x200f, 0x0a);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemCanMpUsedSpace, 0x200f, 0x0b);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemLoggingFreeSpace, 0x200f, 0x0c);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.FlashFileSystem, EFunctionObject.FileSystemLoggingUsedSpace, 0x200f, 0x0d);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the seven controller board firmware update objects onto a single group index, items 1
    /// to 7 in order.
    /// </summary>
    private void BuildFirmwareUpdate()
    {
        // The decimal 8704 used for items 1 to 4 is the same number as the hex 0x2200 used for
        // items 5 to 7. A change to the group index must therefore be made in both notations.
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateType, 8704, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateDataLength, 8704, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateCommand, 8704, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateWriteData, 8704, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        // The index is written in hex from here on, and the explicit constructor form is used
        // instead of target-typed new; the resulting mapper is built the same way.
        deviceObjectItemMapper = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateDataBufferSize, 0x2200, 5);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateProgress, 0x2200, 6);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareUpdate, EFunctionObject.FirmwareUpdateState, 0x2200, 7);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the licensing objects onto group index 0x2211, covering option selection, activation,
    /// transfer, validation, flags, error code and option clearing.
    /// </summary>
    private void BuildLicensing()
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingOption, 0x2211, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingActivationCode, 0x2211, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingActivate, 0x2211, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingTransferRequest, 0x2211, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingTransfer, 0x2211, 5);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingValidateLicensee, 0x2211, 6);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingActivationDate, 0x2211, 7);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingActivationDuration, 0x2211, 8);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingValid, 0x2211, 9);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingFlags, 0x2211, 10);
        TemplateList.Add(deviceObjectItemMapper);

        // The item number jumps from 10 to 12 here, so nothing is mapped to item 11 of 0x2211.
        // Items 12 to 15 follow on without further gaps.
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingNumberOfOptions, 0x2211, 12);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingValidationCode, 0x2211, 13);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingErrorCode, 0x2211, 14);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.Licensing, EFunctionObject.LicensingClearOption, 0x2211, 15);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the four user handling objects onto group index 0x2212, items 1 to 4.
    /// </summary>
    private void BuildUserHandling()
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.UserHandling, EFunctionObject.UserHandlingRandomNumber, 0x2212, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.UserHandling, EFunctionObject.UserHandlingChangeUserCode, 0x2212, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.UserHandling, EFunctionObject.UserHandlingResetUserLevel, 0x2212, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.UserHandling, EFunctionObject.UserHandlingActiveUserLevel, 0x2212, 4);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the six incident history objects onto one group index, items 1 to 6.
    /// </summary>
    private void BuildIncidentHistory()
    {
        // Holding the index in a local constant means changing it here moves all six incident
        // entries together. The other methods instead repeat their index literal on every line.
        const ushort objectGroupIndex = 0x202e;

        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.FirstIncident, objectGroupIndex, 1);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.NextIncident, objectGroupIndex, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.IncidentTimeStamp, objectGroupIndex, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.IncidentDetails, objectGroupIndex, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.NumberOfIncidents, objectGroupIndex, 5);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.IncidentHistory, EFunctionObject.ClearIncidentHistory, objectGroupIndex, 6);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the single time stamp object to item 1 of group index 0x202f.
    /// </summary>
    private void BuildTimeStamp()
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.TimeStamp, EFunctionObject.TimeStamp, 0x202f, 1);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the device version objects onto group index 0x2036. The eight shared version items from
    /// BuildVersionsOverview come first, then the downgrade limit as item 9.
    /// </summary>
    private void BuildDeviceVersions()
    {
        BuildVersionsOverview(EFunctionsGroups.DeviceVersions, 0x2036);

        // The downgrade limit is item 9 in this group but item 10 under the system versions index
        // 0x2037. The same function object therefore sits at a different item number in each
        // version group.
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.DeviceVersions, EFunctionObject.ControllerBoardFimrwareVersionDowngradeLimit, 0x2036, 9);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the system version objects onto group index 0x2037: the same eight shared items as the
    /// device versions, followed by two extra items.
    /// </summary>
    private void BuildSystemVersions()
    {
        BuildVersionsOverview(EFunctionsGroups.SystemVersions, 0x2037);

        // The lower object directory version takes item 9 here, which moves the downgrade limit to
        // item 10 in this group.
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.SystemVersions, EFunctionObject.ControllerBoardLowerMostObjectDirectoryVersion, 0x2037, 9);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new DeviceObjectItemMapper(EFunctionsGroups.SystemVersions, EFunctionObject.ControllerBoardFimrwareVersionDowngradeLimit, 0x2037, 10);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Adds the eight version items common to both version groups, numbered 1 to 8 under the given
    /// group index and function group. For example, with DeviceVersions and 0x2036 the entries run
    /// from FirmwarePackageId at item 1 to ConverterBoardDabLookupTableVersion at item 8. Both
    /// callers add their own items from 9 upward, so a ninth shared item added here would take the
    /// same number as those extras.
    /// </summary>
    private void BuildVersionsOverview(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(functionsGroup, EFunctionObject.FirmwarePackageId, objectGroupIndex, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ControllerBoardBootLoaderVersion, objectGroupIndex, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ControllerBoardFirmwareVersion, objectGroupIndex, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ControllerBoardFpgaFirmwareVersion, objectGroupIndex, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ConverterBoardBootLoaderVersion, objectGroupIndex, 5);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ConverterBoardFirmwareVersion, objectGroupIndex, 6);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ConverterBoardFpgaFirmwareVersion, objectGroupIndex, 7);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(functionsGroup, EFunctionObject.ConverterBoardDabLookupTableVersion, objectGroupIndex, 8);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the scope variable objects onto group index 0x2450, items 1 to 11. The count and the
    /// first and next variable objects come first, ahead of the per-variable fields from id to
    /// description.
    /// </summary>
    private void BuildScopeVariables()
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.NumberOfScopeVariables, 0x2450, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.FirstScopeVariable, 0x2450, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.NextScopeVariable, 0x2450, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableId, 0x2450, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableName, 0x2450, 5);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableUserLevel, 0x2450, 6);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableDataType, 0x2450, 7);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableAddress, 0x2450, 8);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableScaleFactor, 0x2450, 9);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableUnit, 0x2450, 10);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.ScopeVariableDescription, 0x2450, 11);
        TemplateList.Add(deviceObjectItemMapper);
        // This entry reuses item 6 of 0x2450 under the UserLevel function object. Both
        // ScopeVariableUserLevel and UserLevel therefore map to the same group index and item,
        // with UserLevel added last, after the description.
        deviceObjectItemMapper = new(EFunctionsGroups.ScopeVariables, EFunctionObject.UserLevel, 0x2450, 6);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the five data collector objects onto group index 0x2451, items 1 to 5, covering its
    /// version, status, start, stop and time resolution.
    /// </summary>
    private void BuildDataCollector()
    {
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.DataCollector, EFunctionObject.DataCollectorVersion, 0x2451, 1);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollector, EFunctionObject.DataCollectorStatus, 0x2451, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollector, EFunctionObject.DataCollectorStart, 0x2451, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollector, EFunctionObject.DataCollectorStop, 0x2451, 4);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollector, EFunctionObject.DataCollectorTimeResolution, 0x2451, 5);
        TemplateList.Add(deviceObjectItemMapper);
    }

    /// <summary>
    /// Maps the four data collector channel settings onto group index 0x2452, a separate index from
    /// the data collector objects at 0x2451.
    /// </summary>
    private void BuildDataCollectorChannelSettings()
    {
        // The maximum channel count is item 1. Channel selection, enabling and the signal id
        // follow as items 2 to 4 in that order.
        DeviceObjectItemMapper deviceObjectItemMapper = new(EFunctionsGroups.DataCollectorChannelSettings, EFunctionObject.DataCollectorMaximumNumberOfChannels, 0x2452, 1);
        TemplateList.Add(deviceObjectItemMapper);

        deviceObjectItemMapper = new(EFunctionsGroups.DataCollectorChannelSettings, EFunctionObject.DataCollectorSelectChannelNumber, 0x2452, 2);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollectorChannelSettings, EFunctionObject.DataCollectorEnableChannel, 0x2452, 3);
        TemplateList.Add(deviceObjectItemMapper);
        
        deviceObjectItemMapper = new(EFunctionsGroups.DataCollectorChannelSettings, EFunctionObject.DataCollectorChannelSignalId, 0x2452, 4);
        TemplateList.Add(deviceObjectItemMapper);
    }
}
