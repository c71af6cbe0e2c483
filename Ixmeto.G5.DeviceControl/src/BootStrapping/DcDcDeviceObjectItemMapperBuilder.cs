/*
 * Builds a table that ties each pair of function group and item enum value to a device object
 * index and sub-index of the board, with one DeviceObjectItemMapper record per pair. The
 * constructor calls each private Build method once, in a fixed order, and each one appends its
 * records straight to TemplateList, the class's only state. No Build method reads earlier entries,
 * so the methods depend on each other only through the order in which they append. Nothing here
 * sorts the list or rejects a repeated index and sub-index pair, and the table is complete as soon
 * as the constructor returns.
 */
using System.Collections.Generic;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    /// <summary>
    /// Helper to create device object item mapper lists for G5 DCDC device.
    /// </summary>
    internal class DcDcDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Filled once by the constructor and never cleared here, so every instance carries the
        /// complete table for the board. Entries keep the order in which the Build methods add
        /// them.
        /// </summary>
        internal List<DeviceObjectItemMapper> TemplateList { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DcDcDeviceObjectItemMapperBuilder()
        {
            // The list must exist before any Build method runs, because each one appends to it
            // directly.
            TemplateList = new List<DeviceObjectItemMapper>();

            // The call order sets the order of entries in the list, not the index order. For
            // example, the incident history group at 0x221F is added before connection monitoring
            // at 0x2009. Code that walks the list sees entries in this order.
            BuildBoardState();
            // Board state adds ten entries at list positions 0 to 9, counted from zero, so
            // VoltageOn, the first command, lands at position 10 and the nine commands fill 10 to
            // 18. Code that read entries by list position would depend on the exact count each
            // earlier method adds.
            BuildCommands();
            // Incident history adds six entries at positions 19 to 24 and reuses FirstIncident,
            // NextIncident and IncidentTimeStamp from board state. Board state entries are
            // appended first, so a scan that matched the item alone and stopped at its first hit
            // would reach the 0x2000 entry before the 0x221F one.
            BuildIncidentHistory();
            // Connection monitoring adds four entries at positions 25 to 28, because 10 board
            // state, 9 command and 6 incident history entries come before it.
            BuildConnectionMonitoring();
            // The five scope calls from here on run back to back, so the whole 0x4400 to 0x440B
            // block forms one unbroken run of 14 + 3 + 2 + 6 + 24 = 49 entries. It starts at
            // position 29, after the 25 + 4 entries added so far, and ends at 77.
            BuildScopeInformations();
            // Scope commands take positions 43 to 45, right after the 14 information entries at 29
            // to 42.
            BuildScopeCommands();
            // General settings take positions 46 and 47.
            BuildScopeGeneralSettings();
            // Trigger settings take positions 48 to 53. The 24 channel entries then fill 54 to 77.
            BuildScopeTriggerSettings();
            BuildScopeChannelSettings();
            // General test control at 0x2024 goes in before the PFC, DAB and buck test control
            // groups at 0x2020 to 0x2022. Its seven entries therefore sit at positions 78 to 84,
            // ahead of theirs, although its index is higher.
            BuildTestControl();
            // PFC test control adds twelve entries at positions 85 to 96. It is the only test
            // group that maps two items, PfcState and State, to the same sub-index.
            BuildPfcTestControl();
            // DAB test control takes positions 97 to 102, after PFC test control's twelve entries.
            BuildDabTestControl();
            // Buck test control takes positions 103 to 108 and closes the run of test groups.
            BuildBuckTestControl();
            // The four control loop groups go in by ascending index, 0x2110, 0x2115, 0x2116 and
            // 0x2117. The buck parameter group at 0x2118 is appended only after the three manual
            // control groups, so it does not follow them directly in the list.
            BuildPfcControl();
            // DAB control's eight entries take positions 115 to 122, after PFC control's six at
            // 109 to 114.
            BuildDabControl();
            // Voltage buck control comes before current buck control. For the items the two groups
            // share, a front-to-back scan that ignored the group would therefore meet the 0x2116
            // entry first.
            BuildVoltageBuckControl();
            // Current buck control takes positions 130 to 136, after the voltage group at 123 to
            // 129.
            BuildBuckCurrentControl();
            // Manual control groups 0x2010 to 0x2012 are appended after the control loop groups at
            // 0x211x, although their indexes are lower. PFC manual control takes positions 137 to
            // 144.
            BuildPfcManualControl();
            // DAB manual control's eleven entries take positions 145 to 155.
            BuildDabManualControl();
            // Buck manual control takes positions 156 to 161.
            BuildBuckManualControl();
            // This call fills the group BuckModeControl at 0x2118 with twelve entries at positions
            // 162 to 173.
            BuildBuckParameter();
            // The three flash groups go in by ascending index: 0x2209, then 0x2210, then 0x2211.
            // The single flash access entry sits at position 174.
            BuildFlashAccess();
            // DSP flash access adds 27 entries at positions 175 to 201, the second largest group
            // in the table.
            BuildDspFlashAccess();
            // FPGA flash access adds two entries, at positions 202 and 203.
            BuildFpgaFlashAccess();
            // Firmware versions at 0x2007 are added here, after the flash groups, although 0x2007
            // is lower than any index added since the commands at 0x2001. Its six entries take
            // positions 204 to 209.
            BuildFirmwareVersions();
            // The adjustment groups go in as 0x2144, 0x2143, then 0x2140, 0x2141 and 0x2142.
            // Identification adjustment takes positions 210 to 217.
            BuildIdentificationAdjustment();
            // Power supply adjustment takes positions 218 to 220.
            BuildPowerSupplyAdjustment();
            // PFC adjustment is the largest group, 29 entries at positions 221 to 249.
            BuildPfcAdjustment();
            // DAB adjustment's 17 entries take positions 250 to 266.
            BuildDabAdjustment();
            // Buck adjustment's 16 entries, including the two that share sub-index 0x10, take
            // positions 267 to 282.
            BuildBuckAdjustment();
            // Actual values go in as 0x2105, 0x2100, 0x2101, 0x2102, 0x2104 and 0x2103. The single
            // power supply entry sits at position 283.
            BuildPowerSupplyActualValues();
            // PFC actual values take positions 284 to 300.
            BuildPfcActualValues();
            // DAB actual values take positions 301 to 303.
            BuildDabActualValues();
            // Buck actual values take positions 304 to 306.
            BuildBuckActualValues();
            // Fan speeds at 0x2104 are appended before the temperatures at 0x2103 and take
            // positions 307 to 311.
            BuildFanActualValues();
            // Temperatures take positions 312 to 324.
            BuildTemperatureActualValues();
            // Fan control adds one entry at position 325, separate from the fan speeds appended
            // two calls earlier.
            BuildFanControl();
            // Firmware update at 0x2200 takes positions 326 to 332.
            BuildFirmwareUpdate();
            // The crash recorder's ten entries take positions 333 to 342.
            BuildCrashRecorder();
            // Hardware identification at 0x2106 follows the actual value indexes 0x2100 to 0x2105
            // numerically. It is appended near the end, after the crash recorder at 0x2400, and
            // takes positions 343 to 349.
            BuildHardwareIdentification();
            // Operating time is the last call, so its six entries close the list at positions 350
            // to 355, giving 356 entries in all. A Build method called after it would append
            // behind them.
            BuildOperatingTime();
        }

        /// <summary>
        /// Create mapping objects for board state functions.
        /// </summary>
        private void BuildBoardState()
        {
            // The group is held as an int and cast back to the enum for every entry. The round
            // trip leaves the value unchanged.
            int objectGroup = (int)EFunctionsGroups.BoardState;
            // Every entry of this group shares index 0x2000. Entries differ only by sub-index,
            // which runs here from 0x1 to 0xA without gaps.
            ushort objectGroupIndex = 0x2000;

            // The same item enum values, such as FirstIncident, NextIncident and
            // IncidentTimeStamp, also appear under IncidentHistory at another index. An item alone
            // therefore does not identify an entry. Only the pair of group and item does.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.OutputEnabled,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x1);
            // Assigning a new mapper to dev further down leaves this one in the list, because the
            // list holds the object reference and the local only changes which object it points
            // to. Every Build method reuses one local this way.
            TemplateList.Add(dev);

            // State at 0x2 is an item that the PFC test control group also maps, there to 0xA of
            // 0x2020. Picking the right State entry therefore needs the group as well.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.State,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.FirstIncident,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.NextIncident,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.IncidentTimeStamp,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            // HasErrors, HasWarnings, HasPfc and HasSecondModule take the consecutive sub-indexes
            // 0x6 to 0x9 as four separate entries.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.HasErrors,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.HasWarnings,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.HasPfc,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.HasSecondModule,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            // Initialized at 0xA closes the board state run. The next list entry is the first
            // command at 0x2001.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Initialized,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for command function group.
        /// </summary>
        private void BuildCommands()
        {
            // Group and index stay fixed for the whole method, so only the item and sub-index
            // change between entries. A wrong value in objectGroupIndex would move all nine
            // commands at once.
            int objectGroup = (int)EFunctionsGroups.Commands;
            // Sub-indexes for commands start at 0x2. Sub-index 0x1 of this index is left unmapped.
            ushort objectGroupIndex = 0x2001;

            // The index and sub-index are passed by position here, while some other groups name
            // them. The constructor's parameter order must stay index first, then sub-index.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.VoltageOn,
                objectGroupIndex,
                0x2);
            // VoltageOn and VoltageOff are two separate entries, at 0x2 and 0x3.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.VoltageOff,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // ClearIncidents at 0x4 is a command item distinct from ClearIncidentHistory, which
            // the incident history group maps to 0x6 of 0x221F.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ClearIncidents,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Reset,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.SaveSettings,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // StartTestMode and StopTestMode sit at 0x7 and 0x8. The test control group at 0x2024
            // maps its own TestModeEnable item at 0x9, under another index.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.StartTestMode,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.StopTestMode,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            // VoltageOnPrepare and VoltageOnLeave at 0x9 and 0xA follow the test mode pair rather
            // than sitting beside VoltageOn at 0x2. The command run is gapless from 0x2 to 0xA.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.VoltageOnPrepare,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.VoltageOnLeave,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for connection monitoring function group.
        /// </summary>
        private void BuildConnectionMonitoring()
        {
            int objectGroup = (int)EFunctionsGroups.ConnectionMonitoring;
            // Mapped sub-indexes start at 0x2. Sub-index 0x1 of 0x2009 has no entry.
            ushort objectGroupIndex = 0x2009;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ConnectionMonitoringCounter,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TargetId,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // CrcErrors and CodeErrors are two separate error counters at 0x4 and 0x5. They follow
            // the counter at 0x2 and TargetId at 0x3.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.CrcErrors,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.CodeErrors,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for incident history function group.
        /// </summary>
        private void BuildIncidentHistory()
        {
            // Six entries fill 0x1 to 0x6 of 0x221F without gaps.
            int objectGroup = (int)EFunctionsGroups.IncidentHistory;
            // This group reuses item names from the board state group at 0x2000. It places them at
            // different sub-indexes: FirstIncident is at 0x3 there and 0x1 here.
            ushort objectGroupIndex = 0x221F;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.FirstIncident,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            // Each reused item sits two sub-indexes lower than in board state. NextIncident is 0x4
            // at 0x2000, so here it is 0x4 - 2 = 0x2. IncidentTimeStamp is 0x5 there and 0x3 here.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.NextIncident,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.IncidentTimeStamp,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // IncidentDetails at 0x4 has no board state counterpart. From here on, the items
            // belong to this group only.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.IncidentDetails,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.NumberOfIncidents,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            // ClearIncidentHistory is the last entry, at 0x6, and differs from the ClearIncidents
            // command at 0x4 of 0x2001.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ClearIncidentHistory,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for scope information type of function groups.
        /// </summary>
        private void BuildScopeInformations()
        {
            // Fourteen entries fill 0x1 to 0xE of 0x4400 without gaps.
            int objectGroup = (int)EFunctionsGroups.ScopeInformation;
            // Scope objects live in the 0x44xx range, separate from the 0x20xx to 0x24xx board
            // objects. Information is at 0x4400, commands at 0x4401, general settings at 0x4402,
            // trigger at 0x4403, and the channels start at 0x4404.
            ushort objectGroupIndex = 0x4400;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationInterfaceVersion,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationTimeBase,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationMaximumNumbersOfChannels,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationBufferSize,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            // NumberOfSamplesRecorded at 0x5 and the trigger-based sample count at 0xC are
            // separate objects, seven sub-indexes apart.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationNumberOfSamplesRecorded,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationState,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // The per-channel maximum sample count at 0x7 is an information item. The
            // samples-per-channel setting is a separate object, at 0x1 of the general settings
            // index 0x4402.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationMaximumNumberOfSamplesPerChannel,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationNumberOf16BitWordsPerReadOutTransfer,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationChannelReadOutDataBlock,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);

            // Sub-indexes 0xA to 0xC cover the trigger: the actual value of the trigger variable,
            // the trigger event position and the trigger-based sample count.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationActualValueOfTriggerVariable,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationActualTriggerEventPosition,
                objectGroupIndex,
                0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationNumberOfSamplesRecordedTriggerBased,
                objectGroupIndex,
                0xC);
            TemplateList.Add(dev);

            // The two time stamps, first sample at 0xD and trigger at 0xE, end the information
            // group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationFirstSampleTimeStamp,
                objectGroupIndex,
                0xD);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeInformationTriggerTimeStamp,
                objectGroupIndex,
                0xE);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for scope command type of function groups.
        /// </summary>
        private void BuildScopeCommands()
        {
            int objectGroup = (int)EFunctionsGroups.ScopeCommands;
            // The three scope commands use sub-indexes 0x1 to 0x3 of 0x4401.
            ushort objectGroupIndex = 0x4401;

            // StartRecord, StopRecord and ResetReadPointer are the only scope command entries in
            // the table.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeCommandsStartRecord,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeCommandsStopRecord,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeCommandsResetReadPointer,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for scope general settings type of function groups.
        /// </summary>
        private void BuildScopeGeneralSettings()
        {
            // General settings hold two entries, at 0x1 and 0x2 of 0x4402.
            int objectGroup = (int)EFunctionsGroups.ScopeGeneralSettings;
            ushort objectGroupIndex = 0x4402;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeGeneralSettingsNumberOfSamplesPerChannel,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeGeneralSettingsTimeBetweenTwoSamples,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for scope trigger settings type of function groups.
        /// </summary>
        private void BuildScopeTriggerSettings()
        {
            // Six trigger settings fill 0x1 to 0x6 of 0x4403 without gaps.
            int objectGroup = (int)EFunctionsGroups.ScopeTriggerSettings;
            ushort objectGroupIndex = 0x4403;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsTriggerAdress,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsTriggerLevel,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsTriggerDelay,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsTriggerDataType,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsTriggerMode,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            // EnableSystemTrigger at 0x6 is the last trigger setting.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeTriggerSettingsEnableSystemTrigger,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for scope channel settings type of function groups.
        /// </summary>
        private void BuildScopeChannelSettings()
        {
            // Eight channels take consecutive indexes from 0x4404 to 0x440B, and each adds three
            // entries, for 24 entries in total. A ninth channel would need index 0x440C, and that
            // index must not collide with any other group.
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel1, 0x4404);
            // The index for channel n is 0x4404 + n - 1, so channel 5 gets 0x4404 + 4 = 0x4408.
            // Each enum value and its index are passed side by side, and the two are kept in step
            // only by these calls.
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel2, 0x4405);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel3, 0x4406);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel4, 0x4407);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel5, 0x4408);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel6, 0x4409);
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel7, 0x440A);
            // Channel 8 at 0x440B closes the scope block, and the test control groups follow it in
            // the list.
            BuildScopeChannelSettings(EFunctionsGroups.ScopeChannelSettingsChannel8, 0x440B);
        }

        /// <summary>
        /// Create mapping objects for one scope channel settings type of function groups.
        /// </summary>
        /// <param name="objectGroup">Object group this mapper instances refers to.</param>
        /// <param name="objectGroupIndex">Group index of the object group.</param>
        private void BuildScopeChannelSettings(EFunctionsGroups objectGroup, ushort objectGroupIndex)
        {
            // The group arrives as the enum itself, so no int round trip is needed here. The same
            // three items at 0x1, 0x2 and 0x3 repeat under each channel's index, so only the group
            // and index tell channels apart. Nothing checks that the group and index passed in
            // belong together.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeChannelSettingsEnable,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeChannelSettingsAddress,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: objectGroup,
                deviceObjectGroupName: EFunctionObject.ScopeChannelSettingsDataType,
                objectGroupIndex,
                0x3);
            // DataType at 0x3 ends the channel. With three entries per call, channel n's entries
            // start 3 × (n - 1) places into the channel block, so channel 5 starts 3 × 4 = 12
            // places in.
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for test control function group.
        /// </summary>
        private void BuildTestControl()
        {
            int objectGroup = (int)EFunctionsGroups.TestControl;
            // Sub-index 0x4 is skipped: the entries jump from TestDisableDcLevel at 0x3 to
            // TestVoltageOn at 0x5. Sub-index 0x1 is also unmapped.
            ushort objectGroupIndex = 0x2024;

            // Test control maps seven entries under 0x2024: 0x2, 0x3, then 0x5 to 0x9.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestIndependentControl,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestDisableDcLevel,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestVoltageOn,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestVoltageOff,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // TestState at 0x7 sits between the test voltage commands at 0x5 and 0x6 and the power
            // board disconnect at 0x8.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestState,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestDisconnectPowerBoard,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            // TestModeEnable at 0x9 is the last test control entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.TestModeEnable,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for pfc test control function group.
        /// </summary>
        private void BuildPfcTestControl()
        {
            // PFC test control adds twelve entries, the most of the three converter test groups.
            int objectGroup = (int)EFunctionsGroups.PfcTestControl;
            // The PFC, DAB and buck test control groups take consecutive indexes 0x2020, 0x2021
            // and 0x2022. The general test control group sits after them at 0x2024.
            ushort objectGroupIndex = 0x2020;

            // ModuleControl at 0x1 and Simulation at 0x3 are the same items in all three test
            // control groups. Sub-index 0x2 is unmapped in each of them.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ModuleControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Simulation,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // DcBusVoltageSimulation at 0x4 is the first PFC-only item, after the shared
            // ModuleControl and Simulation.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DcBusVoltageSimulation,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            // The sub-indexes skip 0x5 between the DC bus simulation and the phase 1 current
            // simulation.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase1CurrentSimulation,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase2CurrentSimulation,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase3CurrentSimulation,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            // FrequencySimulation at 0x9 closes the run from 0x6 to 0x9 that follows the skipped
            // 0x5.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.FrequencySimulation,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);

            // PfcState at 0xA uses the same sub-index as the State entry below.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcState,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);

            // The names the application logic (010) asks for in this group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.State,
                deviceObjectIndex: objectGroupIndex,
                deviceObjectSubIndex: 0xA);
            // This entry points to the same index and sub-index, 0x2020 and 0xA, as PfcState just
            // above. Within the group each item still gives one entry, but a search by index and
            // sub-index finds two.
            TemplateList.Add(dev);

            // The phase voltage simulations come after PfcState, at 0xB to 0xD, rather than next
            // to the phase current simulations at 0x6 to 0x8.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase1VoltageSimulation,
                objectGroupIndex,
                0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase2VoltageSimulation,
                objectGroupIndex,
                0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Phase3VoltageSimulation,
                objectGroupIndex,
                0xD);
            // Phase3VoltageSimulation at 0xD is the last PFC test entry.
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dab test control function group.
        /// </summary>
        private void BuildDabTestControl()
        {
            // DAB test control adds six entries, at 0x1, 0x3 to 0x6 and 0x8.
            int objectGroup = (int)EFunctionsGroups.DabTestControl;
            ushort objectGroupIndex = 0x2021;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ModuleControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Simulation,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // LoadSimulation and the primary and secondary control loop simulations fill 0x4 to
            // 0x6 without gaps.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.LoadSimulation,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PrimaryControlLoopSimulation,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.SecondaryControlLoopSimulation,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // DabState is at 0x8. Sub-index 0x7 is unmapped.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabState,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for buck test control function group.
        /// </summary>
        private void BuildBuckTestControl()
        {
            // Buck test control adds six entries, at 0x1 and 0x3 to 0x7.
            int objectGroup = (int)EFunctionsGroups.BuckTestControl;
            ushort objectGroupIndex = 0x2022;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ModuleControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.Simulation,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // PhaseASimulation and PhaseBSimulation are at 0x4 and 0x5. The buck and DAB groups
            // name phases by letter, while the PFC groups number them 1 to 3.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PhaseASimulation,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PhaseBSimulation,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DcLoadSimulation,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // BuckState at 0x7 follows DcLoadSimulation directly. DAB, by contrast, leaves 0x7
            // unmapped before DabState.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckState,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for pfc control function group.
        /// </summary>
        private void BuildPfcControl()
        {
            int objectGroup = (int)EFunctionsGroups.PfcControl;
            // The control loop groups use indexes 0x2110, 0x2115, 0x2116 and 0x2117. The buck
            // parameter group follows at 0x2118.
            ushort objectGroupIndex = 0x2110;

            // PFC control uses its own item values, PfcControlParameterTn and
            // PfcControlParameterKp, so these two entries are not shared with the DAB or buck
            // groups.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcControlParameterTn,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcControlParameterKp,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            // ControlMaximimum, ControlMinimum and ControlReference are shared item values across
            // the control groups, each at a different sub-index. Here they are at 0x3, 0x4 and
            // 0x5. In DAB control they are at 0x7, 0x8 and 0x6, and in both buck controls at 0x4,
            // 0x6 and 0x5.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMaximimum,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMinimum,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlReference,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            // PfcControlSlopeMaximum at 0x6 is last here. DAB control maps its own slope maximum
            // item at 0x5.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcControlSlopeMaximum,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dab control function group.
        /// </summary>
        private void BuildDabControl()
        {
            // DAB control adds eight entries, at 0x1, 0x2, 0x5 to 0x8, 0xA and 0xB.
            int objectGroup = (int)EFunctionsGroups.DabControl;
            ushort objectGroupIndex = 0x2115;

            // In DAB control, Kp comes before Tn at 0x1 and 0x2. This is the reverse of PFC
            // control, where Tn is at 0x1 and Kp at 0x2.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabControlParameterKp,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabControlParameterTn,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            // Sub-indexes 0x3 and 0x4 of 0x2115 are unmapped. Sub-index 0x9 is unmapped further
            // down.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabControlSlopeMaximum,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            // ControlReference comes first of the shared trio here, at 0x6, ahead of maximum at
            // 0x7 and minimum at 0x8.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlReference,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMaximimum,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMinimum,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            // LoadCurrentLimitation and OutputCapacity at 0xA and 0xB are DAB-only items.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabControlLoadCurrentLimitation,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabControlOutputCapacity,
                objectGroupIndex,
                0xB);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for voltage buck control function group.
        /// </summary>
        private void BuildVoltageBuckControl()
        {
            int objectGroup = (int)EFunctionsGroups.BuckVoltageControl;
            // The voltage and current buck control groups use an identical sub-index layout from
            // 0x2 to 0x8 under different indexes. The item values repeat, so only the group tells
            // them apart.
            ushort objectGroupIndex = 0x2116;

            // Kp comes before Tn, at 0x2 and 0x3, as in DAB control. Sub-index 0x1 of 0x2116 has
            // no entry.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKp,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterTn,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // The shared trio runs maximum at 0x4, reference at 0x5 and minimum at 0x6, so the
            // reference sits between the limits here. In PFC control the reference comes last, at
            // 0x5.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMaximimum,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlReference,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMinimum,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // KaRef and KaMinMax at 0x7 and 0x8 appear only in the two buck control groups.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKaRef,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKaMinMax,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for current buck control function group.
        /// </summary>
        private void BuildBuckCurrentControl()
        {
            // The current buck group differs from the voltage one only in group and index, 0x2117
            // against 0x2116. The two methods share no code, so an edit to one layout leaves the
            // other as it was.
            int objectGroup = (int)EFunctionsGroups.BuckCurrentControl;
            ushort objectGroupIndex = 0x2117;

            // This is the same BuckControlParameterKp item as at 0x2 of 0x2116. Because
            // BuildVoltageBuckControl runs first, a search matching only the item finds the
            // voltage entry.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKp,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterTn,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMaximimum,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlReference,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ControlMinimum,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKaRef,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckControlParameterKaMinMax,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for buck parameter function group.
        /// </summary>
        private void BuildBuckParameter()
        {
            // Twelve entries go under 0x2118: 0x2, 0x3, 0x5 to 0xA and 0xC to 0xF.
            int objectGroup = (int)EFunctionsGroups.BuckModeControl;
            // The sub-indexes skip 0x4 and 0xB. Sub-index 0x1 is unmapped.
            ushort objectGroupIndex = 0x2118;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlMode,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlValleyComparator,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // After the skipped 0x4, the filter window width and threshold sit at 0x5 and 0x6. The
            // filter parameter follows later, at 0xA.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlFilterWindowWidth,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlFilterThreshold,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlControlValue,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlRampDecrement,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            // ActiveController at 0x9 sits between the ramp decrement at 0x8 and the filter
            // parameter at 0xA.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlActiveController,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlFilterParameter,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);

            // Q1 and Q4 power limitation enables are at adjacent sub-indexes 0xC and 0xD.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlPowerLimitationEnableQ1,
                objectGroupIndex,
                0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlPowerLimitationEnableQ4,
                objectGroupIndex,
                0xD);
            TemplateList.Add(dev);

            // Induction at 0xE and MaximumVoltageUnbalance at 0xF close the group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlInduction,
                objectGroupIndex,
                0xE);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckModeControlMaximumVoltageUnbalance,
                objectGroupIndex,
                0xF);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for pfc manual control function group.
        /// </summary>
        private void BuildPfcManualControl()
        {
            int objectGroup = (int)EFunctionsGroups.PfcManualControl;
            // The manual control groups are at 0x2010, 0x2011 and 0x2012. Each starts with the
            // shared ManualControl item at 0x1 and its mode at 0x2.
            ushort objectGroupIndex = 0x2010;

            // ManualControl at 0x1 is one item value for all three manual groups, so only the
            // group decides which of 0x2010, 0x2011 or 0x2012 is meant.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ManualControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            // Each manual group has its own mode item at 0x2: PfcManualControlMode here, and
            // DabManualControlMode and BuckPwmControlMode in the other two.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcManualControlMode,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            // The three per-phase duty cycles come first, then the three per-phase items, each in
            // phase order 1 to 3.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase1DutyCycle,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase2DutyCycle,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase3DutyCycle,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            // For phase n, the duty cycle is at 0x2 + n and the phase item at 0x5 + n, three
            // apart. Phase 2 gives 0x4 and 0x7.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase1,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase2,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.PfcPhase3,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dab manual control function group.
        /// </summary>
        private void BuildDabManualControl()
        {
            // DAB manual control fills 0x1 to 0xB of 0x2011 without gaps, eleven entries in all.
            int objectGroup = (int)EFunctionsGroups.DabManualControl;
            ushort objectGroupIndex = 0x2011;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ManualControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabManualControlMode,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            // The primary and secondary duty cycles for phases A and B are at 0x3 to 0x6. The
            // matching phase items follow at 0x7 to 0xA in the same order, with the phase shift
            // last.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabPrimaryPhaseADutyCycle,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabPrimaryPhaseBDutyCycle,
                objectGroupIndex,
                0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabSecondaryPhaseADutyCycle,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabSecondaryPhaseBDutyCycle,
                objectGroupIndex,
                0x6);
            TemplateList.Add(dev);

            // Each phase item is four sub-indexes above its duty cycle. The primary phase A duty
            // cycle is at 0x3, so DabPrimaryPhaseA is at 0x3 + 4 = 0x7. Secondary phase B goes
            // from 0x6 to 0xA.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabPrimaryPhaseA,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabPrimaryPhaseB,
                objectGroupIndex,
                0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabSecondaryPhaseA,
                objectGroupIndex,
                0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabSecondaryPhaseB,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.DabPhaseShift,
                objectGroupIndex,
                0xB);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for buck manual control function group.
        /// </summary>
        private void BuildBuckManualControl()
        {
            // Buck manual control maps six entries under 0x2012: 0x1, 0x2, 0x3, 0x5, 0x7 and 0xA.
            int objectGroup = (int)EFunctionsGroups.BuckManualControl;
            ushort objectGroupIndex = 0x2012;

            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.ManualControl,
                objectGroupIndex,
                0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckPwmControlMode,
                objectGroupIndex,
                0x2);
            TemplateList.Add(dev);

            // BuckDutyCycle at 0x3 is a single entry, where the PFC and DAB manual groups map one
            // duty cycle per phase.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckDutyCycle,
                objectGroupIndex,
                0x3);
            TemplateList.Add(dev);

            // Buck manual sub-indexes are sparse: 0x4, 0x6, 0x8 and 0x9 are unmapped.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckPhaseShift,
                objectGroupIndex,
                0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckComparatorRampReferenceMaximum,
                objectGroupIndex,
                0x7);
            TemplateList.Add(dev);

            // BuckEnableComparatorOutput at 0xA is the last entry, after the unmapped 0x8 and 0x9.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: (EFunctionsGroups)objectGroup,
                deviceObjectGroupName: EFunctionObject.BuckEnableComparatorOutput,
                objectGroupIndex,
                0xA);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for flash access function group.
        /// </summary>
        private void BuildFlashAccess()
        {
            // Flash access holds this one entry. This method and every Build method after it in
            // the file write the group and index as literals in each call rather than through
            // locals, so moving a group means editing every one of its calls.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashSelection,
                deviceObjectIndex: 0x2209,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dsp flash access function group.
        /// </summary>
        private void BuildDspFlashAccess()
        {
            // 27 entries go under 0x2210: 0x2 to 0xC, 0xE to 0x11 and 0x14 to 0x1F. Sub-indexes
            // 0x1, 0xD, 0x12 and 0x13 have no entry.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashOrganization,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            // FlashSize, BlockSize and PageSize are three separate entries, at 0x3, 0x4 and 0x5.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashSize,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.BlockSize,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.PageSize,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.StartAddress,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            // EraseSection, ReadSection, WriteState, ResetPagePointer and WriteSection take 0x7 to
            // 0xB in that order, so the write section at 0xB comes after the page pointer reset at
            // 0xA.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.EraseSection,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.ReadSection,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.WriteState,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.ResetPagePointer,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.WriteSection,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            // BootLoaderOffset at 0xC is the last entry before the unmapped 0xD.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.BootLoaderOffset,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            // SelectedCpu is at 0xE. The per-CPU update sections and sizes further down, at 0x15
            // to 0x18, refer to CPU1 and CPU2.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.SelectedCpu,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.BootLoaderValidation,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0xF);
            TemplateList.Add(dev);

            // FactoryFirmwareOffset at 0x10 and FirmwareOffset at 0x11 are two separate offsets.
            // The FPGA flash group maps its own factory design offset at 0x6 of 0x2211.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FactoryFirmwareOffset,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FirmwareOffset,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x11);
            TemplateList.Add(dev);

            // WriteBufferSize at 0x14 follows the unmapped 0x12 and 0x13. From here up to 0x1F the
            // run has no gaps.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.WriteBufferSize,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x14);
            TemplateList.Add(dev);

            // For CPU n, the update section is at 0x14 + n and the firmware size at 0x16 + n. CPU
            // 2 gives 0x16 and 0x18.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateSectionCpu1,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x15);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateSectionCpu2,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x16);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FirmwareSizeCpu1,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x17);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FirmwareSizeCpu2,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x18);
            TemplateList.Add(dev);

            // BootLoaderOverwrite and ActiveFirmwareOverwrite at 0x19 and 0x1A sit between the
            // firmware sizes and the flash command interface.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.BootLoaderOverwrite,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x19);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.ActiveFirmwareOverwrite,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1A);
            TemplateList.Add(dev);

            // The flash command interface has objects of its own.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashInterfaceVersion,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1B);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashCommand,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1C);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashState,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1D);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashReadDataSize,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1E);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardDspFlashAccess,
                deviceObjectGroupName: EFunctionObject.FlashReturnCode,
                deviceObjectIndex: 0x2210,
                deviceObjectSubIndex: 0x1F);
            // FlashReturnCode at 0x1F ends the group.
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for fpga flash access function group.
        /// </summary>
        private void BuildFpgaFlashAccess()
        {
            // Only sub-indexes 0x6 and 0x7 of the FPGA flash index 0x2211 are mapped.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFpgaFlashAccess,
                deviceObjectGroupName: EFunctionObject.FactoryFpgaDesignOffset,
                deviceObjectIndex: 0x2211,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            // FinalizeFpgaUpdate at 0x7 directly follows the factory design offset at 0x6.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFpgaFlashAccess,
                deviceObjectGroupName: EFunctionObject.FinalizeFpgaUpdate,
                deviceObjectIndex: 0x2211,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for firmware versions function group.
        /// </summary>
        private void BuildFirmwareVersions()
        {
            // Firmware versions at 0x2007 are sparse: 0x2, 0x6, 0xA, 0xC, 0xE and 0x11.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.FirmwareVersion,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0x2);
            // Six entries sit at non-adjacent sub-indexes of 0x2007. Only the sub-indexes listed
            // in this method have entries in the table.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.FpgaFirmwareVersion,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.ObjectDirectoryVersion,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.BootloaderVersion,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            // SerialNumber at 0xE belongs to the firmware versions group, not to hardware
            // identification at 0x2106.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.SerialNumber,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            // DabLookupTableVersion at 0x11 is the last and highest firmware version entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareVersions,
                deviceObjectGroupName: EFunctionObject.DabLookupTableVersion,
                deviceObjectIndex: 0x2007,
                deviceObjectSubIndex: 0x11);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for identification adjustment function group.
        /// </summary>
        private void BuildIdentificationAdjustment()
        {
            // For each measured quantity there is an offset and gain pair, followed later by raw
            // value entries. In this group two reference entries follow at 0x7 and 0x8.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentHwidOffset,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x1);
            // Identification adjustment fills 0x1 to 0x8 of 0x2144 without gaps.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentHwidGain,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            // The Vid pair at 0x3 and 0x4 follows the Hwid pair at 0x1 and 0x2. The raw values
            // below keep that order, with Hwid at 0x5 and Vid at 0x6.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVidOffset,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVidGain,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentHwidRawValue,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVidRawValue,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            // The two reference entries at 0x7 and 0x8 exist only for Hwid. There is no Vid
            // reference entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentHwidOffsetReference,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.IdentificationAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentHwidGainReference,
                deviceObjectIndex: 0x2144,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for power supply adjustment function group.
        /// </summary>
        private void BuildPowerSupplyAdjustment()
        {
            // Only sub-indexes 0x6, 0x7 and 0xA of 0x2143 are mapped.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PowerSupplyAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVoltageOffset,
                deviceObjectIndex: 0x2143,
                deviceObjectSubIndex: 0x6);
            // Voltage offset and gain at 0x6 and 0x7 and the raw value at 0xA are the group's only
            // three entries under 0x2143. There is no filtered output or bandwidth entry.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PowerSupplyAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVoltageGain,
                deviceObjectIndex: 0x2143,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            // The raw value at 0xA is three above the gain at 0x7. Sub-indexes 0x8 and 0x9 have no
            // entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PowerSupplyAdjustment,
                deviceObjectGroupName: EFunctionObject.AdjustmentVoltageRawValue,
                deviceObjectIndex: 0x2143,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for pfc adjustment function group.
        /// </summary>
        private void BuildPfcAdjustment()
        {
            // Layout of 0x2140. Offset and gain pairs: phase voltages at 0x2 to 0x7, phase
            // currents at 0x8 to 0xD, DC load voltage at 0xE and 0xF. Raw values follow at 0x10 to
            // 0x16 and filtered outputs at 0x17 to 0x1D, both in the same quantity order. The
            // filter bandwidth is last at 0x1E.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageOffsetPhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x2);
            // Voltage phase n has its offset at 2n and its gain at 2n + 1, so phase 3 gives 0x6
            // and 0x7. Current phase n has its offset at 0x6 + 2n, so phase 1 starts at 0x8.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageGainPhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageOffsetPhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageGainPhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageOffsetPhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageGainPhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentOffsetPhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentGainPhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentOffsetPhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentGainPhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentOffsetPhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentGainPhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);

            // DC load voltage comes after all three phases of both voltage and current, so it is
            // the seventh quantity in each block that follows.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcDcLoadVoltageAdjustmentOffset,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcDcLoadVoltageAdjustmentGain,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0xF);
            TemplateList.Add(dev);

            // Raw values run in the same order as the pairs: voltage phase n at 0xF + n, current
            // phase n at 0x12 + n, and DC load at 0x16.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageRawValuePhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageRawValuePhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x11);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageRawValuePhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x12);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentRawValuePhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x13);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentRawValuePhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x14);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentRawValuePhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x15);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcDcLoadVoltageAdjustmentRawValue,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x16);
            TemplateList.Add(dev);

            // Each filtered output is seven above its raw value. Voltage phase 2 raw at 0x11 gives
            // filtered at 0x11 + 7 = 0x18, and the DC load raw at 0x16 gives 0x1D.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageFilteredOuputValuePhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x17);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageFilteredOuputValuePhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x18);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentVoltageFilteredOuputValuePhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x19);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentFilteredOuputValuePhase1,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x1A);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentFilteredOuputValuePhase2,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x1B);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentCurrentFilteredOuputValuePhase3,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x1C);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcDcLoadVoltageAdjustmentFilteredOutputValue,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x1D);
            TemplateList.Add(dev);

            // One bandwidth entry follows the seven filtered outputs.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcAdjustment,
                deviceObjectGroupName: EFunctionObject.PfcAdjustmentFilterBandWidth,
                deviceObjectIndex: 0x2140,
                deviceObjectSubIndex: 0x1E);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dab adjustment function group.
        /// </summary>
        private void BuildDabAdjustment()
        {
            // Layout of 0x2141. Offset and gain pairs at 0x2 to 0xB, then raw values at 0xC to
            // 0xE, then filtered outputs at 0xF to 0x11, then the bandwidth at 0x12. The
            // comparator pairs at 0x8 to 0xB have no raw or filtered entries.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentPrimaryOffset,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x2);
            // DAB adjustment fills 0x2 to 0x12 without gaps, seventeen entries. Sub-index 0x1 has
            // no entry.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentPrimaryGain,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentSecondaryOffset,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentSecondaryGain,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabLoadVoltageAdjustmentOffset,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabLoadVoltageAdjustmentGain,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabComparatorAdjustmentPrimaryOffset,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabComparatorAdjustmentPrimaryGain,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabComparatorAdjustmentSecondaryOffset,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabComparatorAdjustmentSecondaryGain,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            // Raw values cover only the first three quantities, primary current, secondary current
            // and load voltage, at 0xC to 0xE.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentPrimaryRawValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentSecondaryRawValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabLoadVoltageAdjustmentRawValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            // Each filtered output is three above its raw value. Primary current raw at 0xC gives
            // filtered at 0xF, and load voltage raw at 0xE gives 0x11.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentPrimaryFilteredOutputValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0xF);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentCurrentSecondaryFilteredOutputValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabLoadVoltageAdjustmentFilteredOutputValue,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x11);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabAdjustment,
                deviceObjectGroupName: EFunctionObject.DabAdjustmentFilterBandWidth,
                deviceObjectIndex: 0x2141,
                deviceObjectSubIndex: 0x12);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for buck adjustment function group.
        /// </summary>
        private void BuildBuckAdjustment()
        {
            // Layout of 0x2142. The DC load voltage pair comes first, then phase voltage pairs,
            // then the comparator pair at 0x8 and 0x9. Raw values follow at 0xA to 0xC, filtered
            // values at 0xD to 0xF, and the bandwidth at 0x10.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckDcLoadMVoltageAdjustmentOffset,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x2);
            // Buck adjustment maps sixteen entries over 0x2 to 0x10, with two of them on sub-index
            // 0x10.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckDcLoadMVoltageAdjustmentGain,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            // Buck phase voltage pairs exist for phases 1 and 2 only. Phase n has its offset at 2n
            // + 2 and its gain at 2n + 3, so phase 2 gives 0x6 and 0x7.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageOffsetPhase1,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageGainPhase1,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageOffsetPhase2,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageGainPhase2,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckComparatorAdjustmentOffset,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckComparatorAdjustmentGain,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            // Raw values follow the pair order: DC load at 0xA, phase 1 at 0xB, phase 2 at 0xC.
            // The comparator pair has no raw entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckDcLoadMVoltageAdjustmentRawValue,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageRawValuePhase1,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageRawValuePhase2,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            // Each filtered value is three above its raw value. The DC load raw at 0xA gives 0xD,
            // and phase 2 raw at 0xC gives 0xF.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckDcLoadMVoltageAdjustmentFilteredOutputValue,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageFilteredOutputValuePhase1,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentVoltageFilteredOutputValuePhase2,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0xF);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.BuckAdjustmentFilterBandWidth,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);

            // The names the application logic (010) asks for in this group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckAdjustment,
                deviceObjectGroupName: EFunctionObject.FilterBandWidth,
                deviceObjectIndex: 0x2142,
                deviceObjectSubIndex: 0x10);
            // This second entry at 0x2142, sub-index 0x10, uses the generic FilterBandWidth item
            // beside BuckAdjustmentFilterBandWidth above, so two items of the BuckAdjustment group
            // lead to one device object. A search by index and sub-index finds two entries.
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for power supply actual values function group.
        /// </summary>
        private void BuildPowerSupplyActualValues()
        {
            // The actual value indexes run from 0x2100 to 0x2106. Temperature is at 0x2103, and
            // this power supply group is at 0x2105.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PowerSupplyActualValues,
                deviceObjectGroupName: EFunctionObject.PowerSupply24Volt,
                deviceObjectIndex: 0x2105,
                deviceObjectSubIndex: 0x1);
            // Power supply actual values hold one entry, PowerSupply24Volt at 0x1 of 0x2105.
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for hardware identification function group.
        /// </summary>
        private void BuildHardwareIdentification()
        {
            // HardwareIdentification is used as both the group and an item name. Sub-index 0x6 of
            // 0x2106 is unmapped.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.HardwareIdentification,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x1);
            // Hardware identification maps seven entries over 0x1 to 0x8 of 0x2106.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.HardwareVariant,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            // The per-stage hardware ids go buck at 0x3, DAB at 0x4 and PFC at 0x5, the reverse of
            // the PFC, DAB, buck order used by the converter groups elsewhere in this class.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.ConverterBoardBuckHardwareId,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.ConverterBoardDabHardwareId,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.ConverterBoardPfcHardwareId,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            // HardwareLowVoltage at 0x7 follows the unmapped 0x6, and ConverterBoardVariantIdCheck
            // at 0x8 ends the group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.HardwareLowVoltage,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.HardwareIdentification,
                deviceObjectGroupName: EFunctionObject.ConverterBoardVariantIdCheck,
                deviceObjectIndex: 0x2106,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for operating time function group.
        /// </summary>
        private void BuildOperatingTime()
        {
            // The relative counters at 0x3 and 0x4 have matching reset entries at 0x5 and 0x6, in
            // the same order.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.OperatingTime,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x1);
            // OperatingTime is used as both group and item, as HardwareIdentification is in its
            // own group. The item sits at 0x1 of 0x2230, and the group fills 0x1 to 0x6 without
            // gaps.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.OperatingTimeVoltageOn,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.OperatingTimeRelative,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            // The relative counters sit two sub-indexes above their totals: OperatingTimeRelative
            // at 0x3 pairs with OperatingTime at 0x1, and the voltage-on variant at 0x4 pairs with
            // 0x2.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.OperatingTimeVoltageOnRelative,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            // ResetRelativeOperatingTime at 0x5 is two above the counter it names at 0x3, and the
            // voltage-on reset at 0x6 is two above 0x4.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.ResetRelativeOperatingTime,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.OperatingTime,
                deviceObjectGroupName: EFunctionObject.ResetRelativeOperatingTimeVoltageOn,
                deviceObjectIndex: 0x2230,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for pfc actual values function group.
        /// </summary>
        private void BuildPfcActualValues()
        {
            // PFC actual values fill 0x1 to 0x11 of 0x2100 without gaps. The order is
            // instantaneous phase voltages, then currents, then DC bus and frequency, then RMS
            // values, then the grid omega.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltagePhase1,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltagePhase2,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltagePhase3,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentPhase1,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x4);
            // Phase n voltage is at sub-index n and phase n current at 0x3 + n, so the phase 2
            // current is at 0x5.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentPhase2,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentPhase3,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            // DC bus voltage at 0x7 and network frequency at 0x8 separate the instantaneous values
            // from the RMS block.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualDcBusVoltage,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualNetworkFrequency,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            // The current RMS block puts phase n at 0x8 + n, then the network total at 0xC. The
            // voltage RMS block repeats that shape at 0xC + n and 0x10, so the phase 3 voltage RMS
            // is at 0xF.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentRmsPhase1,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentRmsPhase2,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualCurrentRmsPhase3,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualNetworkCurrentRms,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltageRmsPhase1,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltageRmsPhase2,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualVoltageRmsPhase3,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0xF);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualNetworkVoltageRms,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);

            // PfcActualOmegaGrid at 0x11 is the last PFC actual value.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.PfcActualValues,
                deviceObjectGroupName: EFunctionObject.PfcActualOmegaGrid,
                deviceObjectIndex: 0x2100,
                deviceObjectSubIndex: 0x11);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for dab actual values function group.
        /// </summary>
        private void BuildDabActualValues()
        {
            // DAB actual values fill 0x1 to 0x3 of 0x2101 without gaps, three entries.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabActualValues,
                deviceObjectGroupName: EFunctionObject.DabActualCurrentPrimary,
                deviceObjectIndex: 0x2101,
                deviceObjectSubIndex: 0x1);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabActualValues,
                deviceObjectGroupName: EFunctionObject.DabActualCurrentSecondary,
                deviceObjectIndex: 0x2101,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            // The load voltage item, DabActualDabLoadVoltage, sits at 0x3 after the two currents.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.DabActualValues,
                deviceObjectGroupName: EFunctionObject.DabActualDabLoadVoltage,
                deviceObjectIndex: 0x2101,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for buck actual values function group.
        /// </summary>
        private void BuildBuckActualValues()
        {
            // Buck actual values start at sub-index 0x2. Sub-index 0x1 of 0x2102 is unmapped.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckActualValues,
                deviceObjectGroupName: EFunctionObject.BuckActualCurrentPhase1,
                deviceObjectIndex: 0x2102,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckActualValues,
                deviceObjectGroupName: EFunctionObject.BuckActualCurrentPhase2,
                deviceObjectIndex: 0x2102,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            // DC load voltage at 0x4 follows the phase currents at 0x2 and 0x3, the same
            // current-then-voltage order as the DAB actual values.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.BuckActualValues,
                deviceObjectGroupName: EFunctionObject.BuckActualDcLoadVoltage,
                deviceObjectIndex: 0x2102,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for fan actual values function group.
        /// </summary>
        private void BuildFanActualValues()
        {
            // The five fan speeds are at 0x2 to 0x6 of 0x2104. The fan control group at 0x211C
            // maps only whether fan 5 is installed.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanActualValues,
                deviceObjectGroupName: EFunctionObject.FanSpeed1,
                deviceObjectIndex: 0x2104,
                deviceObjectSubIndex: 0x2);
            // FanSpeed n is at 0x1 + n, so fan 5 is at 0x6. Sub-index 0x1 of 0x2104 has no entry.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanActualValues,
                deviceObjectGroupName: EFunctionObject.FanSpeed2,
                deviceObjectIndex: 0x2104,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanActualValues,
                deviceObjectGroupName: EFunctionObject.FanSpeed3,
                deviceObjectIndex: 0x2104,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanActualValues,
                deviceObjectGroupName: EFunctionObject.FanSpeed4,
                deviceObjectIndex: 0x2104,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanActualValues,
                deviceObjectGroupName: EFunctionObject.FanSpeed5,
                deviceObjectIndex: 0x2104,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for temperature actual values function group.
        /// </summary>
        private void BuildTemperatureActualValues()
        {
            // Temperatures at 0x2103 skip 0x5 and 0xF. The PFC, DAB and buck blocks each begin at
            // a new run of sub-indexes.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.PfcTemperaturePhase1,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.PfcTemperaturePhase2,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.PfcTemperaturePhase3,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            // DAB temperatures take 0x6 to 0x9 in the order primary A, primary B, secondary A,
            // secondary B.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.DabTemperaturePrimaryPhaseA,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.DabTemperaturePrimaryPhaseB,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.DabTemperatureSecondaryPhaseA,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.DabTemperatureSecondaryPhaseB,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            // Buck temperatures for phases A and B are at 0xA and 0xB. The PCB, ambient and
            // magnetics temperatures follow at 0xC to 0xE.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.BuckTemperaturePhaseA,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.BuckTemperaturePhaseB,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0xB);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.PcbTemperature,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0xC);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.AmbientTemperature,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.MagneticsTemperature,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0xE);
            TemplateList.Add(dev);

            // The DAB primary magnetics temperature at 0x10 comes after the unmapped 0xF, apart
            // from the other DAB temperatures at 0x6 to 0x9. This is the thirteenth and last
            // temperature entry.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.TemperatureActualValues,
                deviceObjectGroupName: EFunctionObject.DabMagneticsPrimrayTemperature,
                deviceObjectIndex: 0x2103,
                deviceObjectSubIndex: 0x10);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for fan control function group.
        /// </summary>
        private void BuildFanControl()
        {
            // Fan control maps only sub-index 0x6 of 0x211C, Fan5Installed. No other fan control
            // item is in the table.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.FanControl,
                deviceObjectGroupName: EFunctionObject.Fan5Installed,
                deviceObjectIndex: 0x211C,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for firmware update function group.
        /// </summary>
        private void BuildFirmwareUpdate()
        {
            // The firmware update group at 0x2200 fills sub-indexes 0x1 to 0x7 in sequence.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateType,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x1);
            // The type at 0x1 and data length at 0x2 come before the command at 0x3, and the write
            // data at 0x4 comes before the buffer size at 0x5.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateDataLength,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x2);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateCommand,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateWriteData,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateDataBufferSize,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            // Progress at 0x6 and state at 0x7 close the firmware update group.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateProgress,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.ConverterBoardFirmwareUpdate,
                deviceObjectGroupName: EFunctionObject.FirmwareUpdateState,
                deviceObjectIndex: 0x2200,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);
        }

        /// <summary>
        /// Create mapping objects for crash recorder function group.
        /// </summary>
        private void BuildCrashRecorder()
        {
            // Crash recorder entries at 0x2400 run from 0x2 to 0xA, then jump to the state at 0xD.
            // Sub-indexes 0x1, 0xB and 0xC are unmapped.
            DeviceObjectItemMapper dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderCommand,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x2);
            // CrashRecorderCommand at 0x2 is the first of ten entries.
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderNumberOfEvents,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x3);
            TemplateList.Add(dev);

            // The first event type at 0x4 and next event type at 0x5 follow the event count at
            // 0x3. The same first and next pairing appears in the board state and incident history
            // groups.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderFirstEventType,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x4);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderNextEventType,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x5);
            TemplateList.Add(dev);

            // Load data at 0x6 comes before the event detail entries at 0x7 to 0xA: type, time
            // stamp, error code and firmware version.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderLoadData,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x6);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderEventType,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x7);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderEventTimeStamp,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x8);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderEventErrorCode,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0x9);
            TemplateList.Add(dev);

            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderEventFirmwareVersion,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0xA);
            TemplateList.Add(dev);

            // The crash recorder state at 0xD is the last entry of this group. This method is the
            // third-to-last call in the constructor, so hardware identification and operating time
            // follow it in the list.
            dev = new DeviceObjectItemMapper(
                deviceObjectGroup: EFunctionsGroups.CrashRecorder,
                deviceObjectGroupName: EFunctionObject.CrashRecorderState,
                deviceObjectIndex: 0x2400,
                deviceObjectSubIndex: 0xD);
            TemplateList.Add(dev);
        }
    }
}
