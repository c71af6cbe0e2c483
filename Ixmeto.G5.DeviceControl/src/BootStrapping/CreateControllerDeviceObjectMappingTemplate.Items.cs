/*
 * Registers a fixed table of device object mappings for a controller. Each private method appends
 * DeviceObjectItemMapper entries to TemplateList, and each entry pairs a functions group and a
 * function object with a 16-bit object index and a subindex. Most methods cover one object index.
 * The parameterless BuildScopeChannelSettings spreads one three-entry layout over eight
 * consecutive indices through its overload. Nothing here reads TemplateList or checks it for
 * duplicates, so the entries pile up in the order the methods are called.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        #region Device Control Board64-fold

        #region dcbSense group Index 8352 (0x20A0)

        /// <summary>
        /// Builds the sense values.
        /// </summary>
        private void BuildSenseValues()
        {
            // Sense entries all sit under object index 0x20A0 with subindices 1 through 9 in a
            // row. Each mapper is added to TemplateList before the local is reassigned, so reusing
            // the variable loses no entry. Inserting an item in the middle would mean renumbering
            // the subindices after it.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.EnableVoltageSensing, 0x20A0, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.SenseVoltageAdjustmentMaximum, 0x20A0, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.SenseVoltageDropCutOffFrequency, 0x20A0, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.SensePowerDropCutOffFrequency, 0x20A0, 4);
            TemplateList.Add(mapper);

            // Subindices 5 and 6 map the filtered drop values. They pair with the cut-off
            // frequency items at 3 and 4 only by name; the code ties them together in no way.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.FilteredSenseVoltageDrop, 0x20A0, 5);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.FilteredSensePowerDrop, 0x20A0, 6);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.EnableSenseVoltageDropObservation, 0x20A0, 7);
            TemplateList.Add(mapper);

            // Subindices 8 and 9 close the group. A new Sense item would take subindex 10 unless
            // an existing number is reused, and nothing here would catch such a clash.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.SenseVoltageDropObservationLevelMaximum, 0x20A0, 8);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.Sense, EFunctionObject.SenseVoltageDropObservationDelayMaximum, 0x20A0, 9);
            TemplateList.Add(mapper);

        }
        #endregion

        #region dcbPfcConfiguration group Index 8203 (0x200B)

        /// <summary>
        /// Builds the controller device object template for PFC Configuration
        /// </summary>
        private void PfcConfigurationValues()
        {
            // The PFC group uses object index 0x200B with subindices 1 to 4. The three AC input
            // frequency items fill subindices 1 to 3 in the order minimum, nominal, maximum.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.PfcConfiguration, EFunctionObject.MinimumAcInputFrequency, 0x200B, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.PfcConfiguration, EFunctionObject.NominalAcInputFrequency, 0x200B, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.PfcConfiguration, EFunctionObject.MaximumAcInputFrequency, 0x200B, 3);
            TemplateList.Add(mapper);

            // PowerLimitSystemSynchronization shares object index 0x200B with the frequency items
            // but takes the next free subindex, 4.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.PfcConfiguration, EFunctionObject.PowerLimitSystemSynchronization, 0x200B, 4);
            TemplateList.Add(mapper);
        }
        #endregion

        #endregion

        #region layer1EthernetSettings group Index 8216 (0x2018)
        /// <summary>
        /// Builds the controller device object template for Ethernet settings.
        /// </summary>
        private void BuildEthernetSettings()
        {
            DeviceObjectItemMapper mapper;
            // Ethernet entries start at subindex 2 of object index 0x2018. Subindex 1 gets no
            // mapper in this method, so the method adds 23 entries covering subindices 2 through
            // 24.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.MacAddress, 0x2018, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.DhcpActive, 0x2018, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.IpAddress, 0x2018, 4);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.SubNetMask, 0x2018, 5);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.Gateway, 0x2018, 6);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.MediaState, 0x2018, 7);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.ConnectionSpeed, 0x2018, 8);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.DuplexMode, 0x2018, 9);
            TemplateList.Add(mapper);

            // DhcpMode sits at subindex 10. DhcpActive has its own entry at subindex 3, and the
            // two are separate mappings with different subindices.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.DhcpMode, 0x2018, 10);
            TemplateList.Add(mapper);

            // The static address, mask and gateway take subindices 11 to 13. These are distinct
            // entries from IpAddress, SubNetMask and Gateway at 4 to 6, even though their names
            // pair up.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.StaticIpAddress, 0x2018, 11);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.StaticSubNetMask, 0x2018, 12);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.StaticGateway, 0x2018, 13);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.DomainName, 0x2018, 14);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.NetworkDeviceName, 0x2018, 15);
            TemplateList.Add(mapper);

            // ChangeSettings at subindex 16 is registered like every other entry. Nothing in this
            // method treats it differently or orders it relative to the address items.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.ChangeSettings, 0x2018, 16);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.OptionalPorts, 0x2018, 17);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.IpV6Address, 0x2018, 18);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.EnableIpV6Interface, 0x2018, 19);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.DualMacMode, 0x2018, 20);
            TemplateList.Add(mapper);

            // The HMI-specific items sit at subindices 21, 22 and 24, and the user port item sits
            // at 23. The HMI entries do not form one unbroken block.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.HmiIpV6Address, 0x2018, 21);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.HmiPortAutoNegotiationEnable, 0x2018, 22);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.UserPortAutoNegotiationEnable, 0x2018, 23);
            TemplateList.Add(mapper);

            // HmiPortMacAddress at subindex 24 is the last Ethernet entry. A new item would
            // normally take subindex 25.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EthernetSettings, EFunctionObject.HmiPortMacAddress, 0x2018, 24);
            TemplateList.Add(mapper);
        }
        #endregion

        #region layer4ScopeInformation group Index 9232 (0x2410)

        /// <summary>
        /// Maps the scope information group at object index 0x2410 as 14 entries with subindices 1
        /// through 14, added in subindex order.
        /// </summary>
        private void BuildScopeInformations()
        {
            DeviceObjectItemMapper mapper;
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationInterfaceVersion, 0x2410, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationTimeBase, 0x2410, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationMaximumNumbersOfChannels, 0x2410, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationBufferSize, 0x2410, 4);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationNumberOfSamplesRecorded, 0x2410, 5);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationState, 0x2410, 6);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationMaximumNumberOfSamplesPerChannel, 0x2410, 7);
            TemplateList.Add(mapper);

            // Subindices 8 and 9 follow the buffer-related items at 4, 5 and 7. Like the rest,
            // they are plain mappings with no size or type data attached here.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationNumberOf16BitWordsPerReadOutTransfer, 0x2410, 8);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationChannelReadOutDataBlock, 0x2410, 9);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationActualValueOfTriggerVariable, 0x2410, 10);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationActualTriggerEventPosition, 0x2410, 11);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationNumberOfSamplesRecordedTriggerBased, 0x2410, 12);
            TemplateList.Add(mapper);

            // The two time stamp items take subindices 13 and 14, ending the group.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationFirstSampleTimeStamp, 0x2410, 13);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeInformationTriggerTimeStamp, 0x2410, 14);
            TemplateList.Add(mapper);

        }

        #endregion

        #region layer4ScopeCommands group Index 9233 (0x2411)

        /// <summary>
        /// Maps the four scope command entries at object index 0x2411, subindices 1 to 4. The order
        /// of these calls sets only the list order, not any order in which commands run.
        /// </summary>
        private void BuildScopeCommands()
        {
            DeviceObjectItemMapper mapper;
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeCommands, EFunctionObject.ScopeCommandsStartRecord, 0x2411, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeCommands, EFunctionObject.ScopeCommandsStopRecord, 0x2411, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeCommands, EFunctionObject.ScopeCommandsResetReadPointer, 0x2411, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeCommands, EFunctionObject.ScopeCommandsFeatures, 0x2411, 4);
            TemplateList.Add(mapper);
        }

        #endregion

        #region layer4ScopeGeneralSettings group Index 9234 (0x2412)

        /// <summary>
        /// Scope general settings have two entries at object index 0x2412, subindices 1 and 2.
        /// </summary>
        private void BuildScopeGeneralSettings()
        {
            DeviceObjectItemMapper mapper;
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeGeneralSettings, EFunctionObject.ScopeGeneralSettingsNumberOfSamplesPerChannel, 0x2412, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeGeneralSettings, EFunctionObject.ScopeGeneralSettingsTimeBetweenTwoSamples, 0x2412, 2);
            TemplateList.Add(mapper);
        }

        #endregion

        #region layer4ScopeTriggerSettings group Index 9235 (0x2413)
        /// <summary>
        /// Trigger settings use object index 0x2413 with subindices 1 to 6. This index sits just
        /// below the first channel settings index, 0x2414.
        /// </summary>
        private void BuildScopeTriggerSettings()
        {
            DeviceObjectItemMapper mapper;

            // The function object name ScopeTriggerSettingsTriggerAdress is kept as the enum
            // member is spelled. Renaming it here alone would not compile.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsTriggerAdress, 0x2413, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsTriggerLevel, 0x2413, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsTriggerDelay, 0x2413, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsTriggerDataType, 0x2413, 4);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsTriggerMode, 0x2413, 5);
            TemplateList.Add(mapper);

            // EnableSystemTrigger at subindex 6 is the last trigger settings entry.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ScopeTriggerSettings, EFunctionObject.ScopeTriggerSettingsEnableSystemTrigger, 0x2413, 6);
            TemplateList.Add(mapper);
        }
        #endregion

        #region layer4ScopeChannelSettings group Index 9236-9243 (0x2414-0x241B)
        /// <summary>
        /// Gives each of eight channel groups its own object index, one step apart. Channel n lands
        /// at 0x2413 + n, so channel 1 gets 0x2414 and channel 8 gets 0x241B. The eight calls add
        /// 24 entries in all. Adding a channel means a new EFunctionsGroups member and the next
        /// index, 0x241C, so it does not collide with an existing group.
        /// </summary>
        private void BuildScopeChannelSettings()
        {
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel1, 0x2414);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel2, 0x2415);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel3, 0x2416);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel4, 0x2417);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel5, 0x2418);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel6, 0x2419);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel7, 0x241A);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel8, 0x241B);
        }

        /// <summary>
        /// Adds the same three-item channel layout, Enable at 1, Address at 2 and DataType at 3,
        /// under the given group and object index. Every channel shares these three EFunctionObject
        /// values. Only objectGroup and objectGroupIndex tell one channel's entries from another's,
        /// so passing a repeated index would give two groups identical index and subindex pairs.
        /// </summary>
        private void BuildScopeChannelSettings(EFunctionsGroups objectGroup, ushort objectGroupIndex)
        {

            // Each entry takes its group and index from the parameters rather than from constants.
            // A wrong argument at a call site therefore moves all three entries of that channel
            // together.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(objectGroup, EFunctionObject.ScopeChannelSettingsEnable, objectGroupIndex, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(objectGroup, EFunctionObject.ScopeChannelSettingsAddress, objectGroupIndex, 2);
            TemplateList.Add(mapper);

            // DataType at subindex 3 is the last per-channel item. A new per-channel item would be
            // added after it with subindex 4, and it would then appear in all eight channels.
            mapper = new DeviceObjectItemMapper(objectGroup, EFunctionObject.ScopeChannelSettingsDataType, objectGroupIndex, 3);
            TemplateList.Add(mapper);
        }
        #endregion

    }
}
