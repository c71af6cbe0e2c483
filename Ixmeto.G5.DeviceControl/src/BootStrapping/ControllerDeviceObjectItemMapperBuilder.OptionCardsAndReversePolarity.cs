/*
 * Fills the builder's shared TemplateList with DeviceObjectItemMapper entries, one for each
 * EFunctionObject, each tagged with an EFunctionsGroups value. Every entry pairs its group and
 * object with two numbers: a group key (such as 9300 or 8736) shared by all entries a method adds,
 * and a position inside that group that starts at 1. The methods only append; they never read,
 * remove or check existing entries. List order therefore follows the order in which the methods
 * are called, and nothing here guards against calling one twice. The option card entries come from
 * one overload that runs once per slot with a different group and key.
 */
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using System.Linq;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    /// <summary>
    /// Loads all necessary device object item mapper for the application from the controller.
    /// </summary>
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Builds the mapper for the data collector buffer.
        /// </summary>
        private void BuildDataCollectorBuffer()
        {
            // data collector buffer group polls all necessary data to poll
            DeviceObjectItemMapper dataCollectorBufferMapper = new(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorBufferStatus, 9300, 1);
            // Eleven entries share key 9300, at positions 1 through 11 with no gaps. Each `new`
            // makes a fresh object, so reassigning the local afterwards leaves the entry already
            // added unchanged.
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorResetBufferOverflow, 9300, 2);
            // Each mapper is added right after it is built, because the next statement points the
            // local at a different object.
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorMaximumBufferSize, 9300, 3);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorBufferSize, 9300, 4);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorClearBuffer, 9300, 5);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorEnableChannelAutoIncrement, 9300, 6);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorReadOutChannel, 9300, 7);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorTimeStampBuffer, 9300, 8);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorChannelDataBuffer, 9300, 9);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorBytesPerSample, 9300, 10);
            this.TemplateList.Add(dataCollectorBufferMapper);

            dataCollectorBufferMapper = new DeviceObjectItemMapper(EFunctionsGroups.DataCollectorBuffer, EFunctionObject.DataCollectorNumberOfAvailableChannels, 9300, 11);
            // Last entry of the 9300 group. Positions are passed explicitly, so moving these
            // statements changes the order of the list but not the position any entry carries.
            this.TemplateList.Add(dataCollectorBufferMapper);
        }

        /// <summary>
        /// Builds the mapper for the option cards.
        /// </summary>
        private void BuildOptionCardInformation()
        {
            // option card information group polls all necessary data to poll
            this.BuildOptionCardInformation(EFunctionsGroups.OptionCardInformationSlot1, 8241);

            // Slot keys run one apart: slot 1 uses 8241, slot 2 uses 8242 and slot 3 uses 8243.
            // Each slot's entries therefore land under their own key and group tag while naming
            // the same objects.
            this.BuildOptionCardInformation(EFunctionsGroups.OptionCardInformationSlot2, 8242);

            // After this third call the list has gained 33 option card entries, eleven per slot,
            // in slot order 1, 2, 3.
            this.BuildOptionCardInformation(EFunctionsGroups.OptionCardInformationSlot3, 8243);
        }

        /// <summary>
        /// Appends the same eleven option card objects at positions 1 through 11 under whatever
        /// group and key the caller passes. For example, slot 2 yields entries keyed 8242/1 up to
        /// 8242/11, each tagged OptionCardInformationSlot2.
        /// </summary>
        private void BuildOptionCardInformation(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
        {
            // Only the objects and positions are fixed here. The group tag and key both come from
            // the arguments, and they are what tell one slot's entries apart from another's in the
            // list.
            DeviceObjectItemMapper mapper = new(functionsGroup, EFunctionObject.OptionCardCardDetected, objectGroupIndex, 1);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardInfoBlockLength, objectGroupIndex, 2);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardInfoBlockType, objectGroupIndex, 3);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardType, objectGroupIndex, 4);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardHardwareRevision, objectGroupIndex, 5);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardInterfaceResources, objectGroupIndex, 6);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardDioResources, objectGroupIndex, 7);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardChecksum, objectGroupIndex, 8);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardDioLines, objectGroupIndex, 9);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardIoExpanderLine, objectGroupIndex, 10);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.OptionCardEepromRawData, objectGroupIndex, 11);
            // Position 11 is the last option card object. An object added in this overload is
            // added for all three slots at once, under each slot's key.
            this.TemplateList.Add(mapper);
        }
        /// <summary>
        /// Builds the mapper for the reverse polarity protection on device level.
        /// </summary>
        private void BuildDeviceReversePolarityProtection()
        {
            // sets all mandatory information for the commands
            DeviceObjectItemMapper deviceRppMapper = new(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppObservationLevel, 8354, 1);
            // Positions 1 to 4 under key 8354 hold the first four device level objects.
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppObservationTime, 8354, 2);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppInstalled, 8354, 3);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppEnabled, 8354, 4);
            TemplateList.Add(deviceRppMapper);

            // Numbering jumps from 4 to 16 here, so positions 5 through 15 have no entry under
            // 8354. Code that assumes this group's positions are contiguous, or that its entry
            // count equals its highest position, will not match it.
            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayState, 8354, 16);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayCloseMaximumVoltageDifference, 8354, 17);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppControllerEnabledTime, 8354, 18);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelaySwitchingDelay, 8354, 19);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppVoltageBelowThresholdMinimumTime, 8354, 20);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelaySwitchingTimeout, 8354, 21);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayOpenMaximumCurrent, 8354, 22);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayOpenCurrentLimit, 8354, 23);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayCloseCurrentLimit, 8354, 24);
            TemplateList.Add(deviceRppMapper);

            deviceRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.DeviceReversePolarityProtection, EFunctionObject.DeviceRppRelayCloseVoltageOffset, 8354, 25);
            // Position 25 ends the group. That gives 14 entries in all: four at positions 1 to 4
            // and ten at positions 16 to 25.
            TemplateList.Add(deviceRppMapper);
        }

        /// <summary>
        /// Builds the mapper for the reverse polarity protection on system level.
        /// </summary>
        private void BuildSystemReversePolarityProtection()
        {
            // sets all mandatory information for the commands
            DeviceObjectItemMapper systemRppMapper = new(EFunctionsGroups.SystemReversePolarityProtection, EFunctionObject.SystemRppEnable, 8358, 1);
            // The system level group uses its own key, 8358, separate from the device level key
            // 8354. Its three positions, 1 to 3, are contiguous.
            TemplateList.Add(systemRppMapper);

            systemRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.SystemReversePolarityProtection, EFunctionObject.SystemRppInstallationStatus, 8358, 2);
            TemplateList.Add(systemRppMapper);

            systemRppMapper = new DeviceObjectItemMapper(EFunctionsGroups.SystemReversePolarityProtection, EFunctionObject.SystemRppMixedModeMaximumVoltage, 8358, 3);
            TemplateList.Add(systemRppMapper);
        }

        /// <summary>
        /// Builds the mapper for the operating hours
        /// </summary>
        private void BuildOperatingHours()
        {
            // sets all mandatory information for the commands
            DeviceObjectItemMapper operatingTimeMapper = new(EFunctionsGroups.OperatingTime, EFunctionObject.OperatingTime, 8248, 1);
            // Six operating time entries go under key 8248 at positions 1 to 6. The counters and
            // the reset objects are all registered the same way, as ordinary entries.
            TemplateList.Add(operatingTimeMapper);

            operatingTimeMapper = new DeviceObjectItemMapper(EFunctionsGroups.OperatingTime, EFunctionObject.OperatingTimeVoltageOn, 8248, 2);
            TemplateList.Add(operatingTimeMapper);

            operatingTimeMapper = new DeviceObjectItemMapper(EFunctionsGroups.OperatingTime, EFunctionObject.OperatingTimeRelative, 8248, 3);
            TemplateList.Add(operatingTimeMapper);

            operatingTimeMapper = new DeviceObjectItemMapper(EFunctionsGroups.OperatingTime, EFunctionObject.OperatingTimeVoltageOnRelative, 8248, 4);
            TemplateList.Add(operatingTimeMapper);

            // Positions 5 and 6 hold the reset objects. They come after the four time objects, so
            // they are also last in list order for this group.
            operatingTimeMapper = new DeviceObjectItemMapper(EFunctionsGroups.OperatingTime, EFunctionObject.ResetRelativeOperatingTime, 8248, 5);
            TemplateList.Add(operatingTimeMapper);

            operatingTimeMapper = new DeviceObjectItemMapper(EFunctionsGroups.OperatingTime, EFunctionObject.ResetRelativeOperatingTimeVoltageOn, 8248, 6);
            TemplateList.Add(operatingTimeMapper);
        }

        /// <summary>
        /// Appends four connection watchdog entries under key 8253 at positions 1 to 4. The local
        /// keeps its enable-based name, but it is reused for each entry, including timeout, reset
        /// timeout and active state.
        /// </summary>
        private void BuildConnectionWatchdog()
        {
            // Position 1 is the enable object. The remaining three follow in ascending order with
            // no gaps.
            DeviceObjectItemMapper enableConnectionWatchdogMapper = new(EFunctionsGroups.ConnectionWatchdog, EFunctionObject.ConnectionWatchdogEnable, 8253, 1);
            TemplateList.Add(enableConnectionWatchdogMapper);

            enableConnectionWatchdogMapper = new DeviceObjectItemMapper(EFunctionsGroups.ConnectionWatchdog, EFunctionObject.ConnectionWatchdogTimeout, 8253, 2);
            TemplateList.Add(enableConnectionWatchdogMapper);

            enableConnectionWatchdogMapper = new DeviceObjectItemMapper(EFunctionsGroups.ConnectionWatchdog, EFunctionObject.ConnectionWatchdogResetTimeout, 8253, 3);
            TemplateList.Add(enableConnectionWatchdogMapper);

            enableConnectionWatchdogMapper = new DeviceObjectItemMapper(EFunctionsGroups.ConnectionWatchdog, EFunctionObject.ConnectionWatchdogIsActive, 8253, 4);
            TemplateList.Add(enableConnectionWatchdogMapper);
        }

        /// <summary>
        /// Builds the parameter set directory commands mapper.
        /// </summary>
        private void BuildParameterSetDirectory()
        {
            // sets all mandatory information for the commands
            DeviceObjectItemMapper parameterSetNumberOfSets = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryNumberOfSets, 8736, 1);
            // Each of the 14 parameter set directory entries gets its own local rather than one
            // reused variable. The effect on the list is the same: one append per entry, under key
            // 8736, at positions 1 to 14.
            TemplateList.Add(parameterSetNumberOfSets);

            DeviceObjectItemMapper parameterSetMaximumNumberOfSets = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryMaximumNumberOfSets, 8736, 2);
            TemplateList.Add(parameterSetMaximumNumberOfSets);

            // Positions 3 and 4 map separate First and Next objects. Each is an independent entry
            // here; nothing in this method links one entry to another.
            DeviceObjectItemMapper parameterSetFirst = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryFirst, 8736, 3);
            TemplateList.Add(parameterSetFirst);

            DeviceObjectItemMapper parameterSetNext = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryNext, 8736, 4);
            TemplateList.Add(parameterSetNext);

            DeviceObjectItemMapper parameterSetId = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryId, 8736, 5);
            TemplateList.Add(parameterSetId);

            DeviceObjectItemMapper parameterSetVersion = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryVersion, 8736, 6);
            TemplateList.Add(parameterSetVersion);

            DeviceObjectItemMapper parameterSetObjectDirectoryVersion = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryObjectDirectoryVersion, 8736, 7);
            TemplateList.Add(parameterSetObjectDirectoryVersion);

            DeviceObjectItemMapper parameterSetUserVersion = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryUserVersion, 8736, 8);
            TemplateList.Add(parameterSetUserVersion);

            DeviceObjectItemMapper parameterSetName = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryName, 8736, 9);
            TemplateList.Add(parameterSetName);

            DeviceObjectItemMapper parameterSetTimeStamp = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryTimeStamp, 8736, 10);
            TemplateList.Add(parameterSetTimeStamp);

            // Position 11 sits between the name and time stamp objects and the parameter count.
            // Numbering here follows the call order, so a new object inserted mid-list would need
            // the later positions shifted by hand.
            DeviceObjectItemMapper parameterSetLoadAtPowerUp = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryLoadAtPowerUp, 8736, 11);
            TemplateList.Add(parameterSetLoadAtPowerUp);

            DeviceObjectItemMapper parameterSetNumberOfParameters = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryNumberOfParameters, 8736, 12);
            TemplateList.Add(parameterSetNumberOfParameters);

            DeviceObjectItemMapper parameterSetLoadUserLevel = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryLoadUserLevel, 8736, 13);
            TemplateList.Add(parameterSetLoadUserLevel);

            DeviceObjectItemMapper parameterSetStoreUserLevel = new(EFunctionsGroups.ParameterSetDirectory, EFunctionObject.ParameterSetDirectoryStoreUserLevel, 8736, 14);
            // Position 14 is the last entry. Like the data collector group, this group has no gaps
            // in its positions.
            TemplateList.Add(parameterSetStoreUserLevel);
        }
    }
}
