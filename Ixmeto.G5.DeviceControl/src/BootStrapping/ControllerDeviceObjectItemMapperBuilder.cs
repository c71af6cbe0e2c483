/*
 * Builds a flat list of DeviceObjectItemMapper templates in the constructor. Each template ties a
 * function group and a function object from the enums to two integers: one number shared by every
 * entry of the group (8226 for all DeviceOverview entries, for example) and one number that
 * differs per entry within the group. The constructor creates the list, then calls one Build
 * method per group. Each Build method only appends to TemplateList and reads nothing back, so the
 * list is ordered first by call order and then by the order of the Add calls inside each method.
 * After construction the list is exposed inside the assembly for other code to read.
 */
using System;
using System.Collections.Generic;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// All the work is done eagerly here, so an instance holds its whole template set as soon
        /// as it is constructed. Constructing a second instance repeats every call and yields a
        /// separate list filled with new mapper objects.
        /// </summary>
        public ControllerDeviceObjectItemMapperBuilder()
        {
            // The list must exist before the first Build call, because every Build method calls
            // TemplateList.Add directly. Moving this assignment below any of those calls would
            // throw a NullReferenceException on the first Add.
            TemplateList = new List<DeviceObjectItemMapper>();

            // The order of these calls fixes only where each group's entries sit in TemplateList.
            // For example, the four DeviceOverview entries land at positions 0 to 3 and the four
            // ModuleOverview entries at 4 to 7. Code that picks templates by position would change
            // meaning if calls are reordered, added or removed; code that picks them by group and
            // object would not.
            BuildDeviceOverview();
            BuildModuleOverview();
            BuildSystemTypePlate();
            BuildDeviceTypePlate();
            // The three state groups reuse the same EFunctionObject values for State, HasErrors,
            // HasWarnings and the incident entries. Each of those values therefore appears in
            // several templates, and only the group and the group number tell them apart, not the
            // position these calls give them.
            BuildSystemState();
            BuildDeviceState();
            BuildBoardState();
            BuildCommands();
            BuildConnectionMonitoring();
            BuildDeviceActualControlValues();
            BuildSystemActualControlValues();
            BuildReferenceValues();
            BuildReferenceValuesMultiplexer();
            BuildOutputControl();
            BuildVoltageOutputControl();
            BuildCurrentOutputControl();
            BuildPowerOutputControl();
            BuildResistanceControl();
            BuildConductanceControl();
            BuildOutputMeasurementValues();
            BuildSafetyValues();
            BuildDischargeActivityValues();
            BuildHighCapacityValues();
            BuildSenseValues();
            BuildTemperatureValues();
            PfcConfigurationValues();
            BuildEthernetSettings();
            BuildScopeInformations();
            BuildScopeCommands();
            BuildScopeGeneralSettings();
            BuildScopeTriggerSettings();
            BuildScopeChannelSettings();
            BuildFlashAccess();
            BuildManualControl();
            BuildAnalogInputs();
            BuildAnalogOutputs();
            BuildDigitalInputs();
            BuildDigitalOutputs();
            BuildDigitalRelayOutputs();
            BuildInputPinState();
            BuildOutputPinState();
            BuildDeviceFanControl();
            BuildSystemFanControl();
            BuildWaterValveControl();
            BuildFirmwareVersions();
            BuildDeviceVersions();
            BuildSystemVersions();
            BuildManufacturerInformation();
            BuildControllerBoardAdjustment();
            BuildLoadProtect();
            BuildUsbSettings();
            BuildRealTimeClock();
            BuildFirmwareUpdate();
            BuildFunctionGeneratorManage();
            BuildFunctionGeneratorCommon();
            BuildFunctionGeneratorFunction();
            BuildMultiUnitSystemConfiguration();
            BuildMultiUnitSystemConfigurationQuery();
            BuildMultiUnitDeviceConfiguration();
            BuildMultiUnitDeviceConfigurationQuery();
            BuildConverterBoardModuleConfiguration();
            BuildConverterBoardModuleConfigurationQuery();
            BuildLicensing();
            BuildUserHandling();
            BuildTimeStamp();
            BuildIncidentHistory();
            BuildSolarArraySimulation();
            BuildOutputIntegrator();
            BuildScopeVariables();
            BuildDataCollector();
            BuildDataCollectorChannelSettings();
            BuildDataCollectorBuffer();
            BuildFlashFileSystem();
            BuildOptionCardInformation();
            BuildDeviceReversePolarityProtection();
            BuildSystemReversePolarityProtection();
            BuildOperatingHours();
            BuildParameterSetDirectory();
            BuildParameterSetManagement();
            BuildParameterManagement();
            BuildConnectionWatchdog();
            BuildDigitalInputFunctions();
            BuildDigitalOutputFunctions();
            BuildDigitalRelayOutputFunctions();
            BuildAnalogInputFunctions();
            BuildAnalogOutputFunctions();
            BuildAnalogInputRanges();
            BuildAnalogOutputRanges();
            BuildAnalogInputReferenceModulation();
            BuildHardwareIdentification();
            BuildHmiInformationReader();
            BuildHmiInformationWriter();
            BuildProcessorTestA15();
            BuildProcessorTestC66();
            BuildDebugOutput();
            BuildActiveInterfaceInformation();
            BuildActiveInterfaceControl();
            BuildAcGridVoltageOverview();
            BuildAcGridFrequencyOverview();
            BuildAcGridVoltageSettings();
            BuildAcGridFrequencySettings();
            BuildAcGridGeneral();
            BuildCanMpConfigurationManagement();
            BuildCanMp();
            BuildBatControlSequenceConfig();
            BuildBatControlBlockConfig();
            BuildBatControlStopCriterionConfig();
            BuildBatControlActionConfig();
            BuildBatControlSequenceRun();
            BuildBatControlBatteryConfig();
            BuildSupportObjects();
            BuildActualValuesIndustrialIo();
            BuildInsulationMonitoringDevice();
            BuildIndustrialIoConfiguration();
            BuildEvChargingVectorSecc();
            BuildCustomerAvl();
            BuildCustomerAvlRippleEmulator();
        }

        /// <summary>
        /// Get-only, so the reference is fixed once the constructor assigns it. The List itself
        /// stays mutable: any caller inside the assembly can still add, remove or reorder
        /// templates, and every other reader of this instance sees those changes.
        /// </summary>
        internal List<DeviceObjectItemMapper> TemplateList { get; }

        #region Device Overview

        /// <summary>
        /// Every group method follows the same pattern. One local variable is reused for each
        /// entry, and each new mapper is added right after it is created. The variable never holds
        /// more than the entry being added, and nothing reads its final value.
        /// </summary>
        private void BuildDeviceOverview()
        {
            // All four entries carry 8226 and take per-entry numbers 2 to 5 in Add order; no entry
            // in this group uses 1.
            DeviceObjectItemMapper template;

            /*****  C/S (FP) DeviceOverview *****/

            // NumberOfComponents
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceOverview, EFunctionObject.NumberOfComponents, 8226, 2);
            TemplateList.Add(template);

            // FirstTargetId
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceOverview, EFunctionObject.FirstTargetId, 8226, 3);
            TemplateList.Add(template);

            // NextTargetId
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceOverview, EFunctionObject.NextTargetId, 8226, 4);
            TemplateList.Add(template);

            // LocalTargetId
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceOverview, EFunctionObject.LocalTargetId, 8226, 5);
            TemplateList.Add(template);
        }

        #endregion Device Overiew

        #region Module Overview

        /// <summary>
        /// Shares three enum values with BuildDeviceOverview: NumberOfComponents, FirstTargetId and
        /// NextTargetId. Those values also get the same per-entry numbers here, 2, 3 and 4, so each
        /// pair of templates differs only in group and group number (8227 here, 8226 there).
        /// </summary>
        private void BuildModuleOverview()
        {
            DeviceObjectItemMapper template;

            /*****  C/S (FP) ModuleOverview *****/

            // NumberOfComponents
            template = new DeviceObjectItemMapper(EFunctionsGroups.ModuleOverview, EFunctionObject.NumberOfComponents, 8227, 2);
            TemplateList.Add(template);

            // FirstTargetId
            template = new DeviceObjectItemMapper(EFunctionsGroups.ModuleOverview, EFunctionObject.FirstTargetId, 8227, 3);
            TemplateList.Add(template);

            // NextTargetId
            template = new DeviceObjectItemMapper(EFunctionsGroups.ModuleOverview, EFunctionObject.NextTargetId, 8227, 4);
            TemplateList.Add(template);

            // NumberOfDetectedComponents
            template = new DeviceObjectItemMapper(EFunctionsGroups.ModuleOverview, EFunctionObject.NumberOfDetectedComponents, 8227, 5);
            // Per-entry number 5 holds NumberOfDetectedComponents here, while the device overview
            // puts LocalTargetId at 5. The same per-entry number therefore names different objects
            // depending on the group number.
            TemplateList.Add(template);
        }

        #endregion Module Overview

        #region System Type Plate

        /// <summary>
        /// Twelve system-wide entries, all under 8198, with per-entry numbers running from 2 to 13
        /// without gaps, in the order the Add calls appear.
        /// </summary>
        private void BuildSystemTypePlate()
        {
            DeviceObjectItemMapper template;

            /*****  C/S (FP) SystemTypePlate *****/

            // SystemMaximumNominalVoltage
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumNominalVoltage, 8198, 2);
            TemplateList.Add(template);

            // SystemMaximumCurrentQ1
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumCurrentQ1, 8198, 3);
            TemplateList.Add(template);

            // SystemMaximumCurrentQ4
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumCurrentQ4, 8198, 4);
            TemplateList.Add(template);

            // SystemNominalPowerQ1
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemNominalPowerQ1, 8198, 5);
            TemplateList.Add(template);

            // SystemNominalPowerQ4
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemNominalPowerQ4, 8198, 6);
            TemplateList.Add(template);

            // SystemMaximumInternalResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumInternalResistance, 8198, 7);
            TemplateList.Add(template);

            // SystemMinimumInternalResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMinimumInternalResistance, 8198, 8);
            TemplateList.Add(template);

            // SystemMinimumNominalVoltage
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMinimumNominalVoltage, 8198, 9);
            TemplateList.Add(template);

            // SystemMaximumInternalConductance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumInternalConductance, 8198, 10);
            TemplateList.Add(template);

            // SystemMinimumInternalConductance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMinimumInternalConductance, 8198, 11);
            TemplateList.Add(template);

            // SystemMaximumLoadResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMaximumLoadResistance, 8198, 12);
            TemplateList.Add(template);

            // SystemMinimumLoadResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemTypePlate, EFunctionObject.SystemMinimumLoadResistance, 8198, 13);
            TemplateList.Add(template);
        }

        #endregion System Type Plate

        #region Device Type Plate

        /// <summary>
        /// Every entry uses 8197. The per-entry numbers skip 7, 9 and 22: 6 is followed by 8, 8 by
        /// 10, and 21 by 23. Among the 24 differently named objects added first, those numbers have
        /// no template, so a new entry given one of them would be the only template carrying it.
        /// The six extra entries at the end bring this group to 30 templates.
        /// </summary>
        private void BuildDeviceTypePlate()
        {
            DeviceObjectItemMapper template;

            /*****  C/S (FP) DeviceTypePlate *****/

            // DeviceSerialNumber
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceSerialNumber, 8197, 2);
            TemplateList.Add(template);

            // DeviceAcInputMinimumVoltageRms
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMinimumVoltageRms, 8197, 3);
            TemplateList.Add(template);

            // DeviceAcInputNominalVoltageRms
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputNominalVoltageRms, 8197, 4);
            TemplateList.Add(template);

            // DeviceAcInputMaximumVoltageRms
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMaximumVoltageRms, 8197, 5);
            TemplateList.Add(template);

            // DeviceAcInputMaximumCurrentRms
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMaximumCurrentRms, 8197, 6);
            TemplateList.Add(template);

            // DeviceAcInputMaximumPowerRms
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMaximumPowerRms, 8197, 8);
            TemplateList.Add(template);

            // DeviceAcInputMinimumFrequency
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMinimumFrequency, 8197, 10);
            TemplateList.Add(template);

            // DeviceAcInputNominalFrequency
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputNominalFrequency, 8197, 11);
            TemplateList.Add(template);

            // DeviceAcInputMaximumFrequency
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceAcInputMaximumFrequency, 8197, 12);
            TemplateList.Add(template);

            // DeviceDcOutputNominalVoltageMaximum
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalVoltageMaximum, 8197, 13);
            TemplateList.Add(template);

            // DeviceDcOutputNominalCurrentQ1
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalCurrentQ1, 8197, 14);
            TemplateList.Add(template);

            // DeviceDcOutputMaximumCurrentQ1
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMaximumCurrentQ1, 8197, 15);
            TemplateList.Add(template);

            // DeviceDcOutputNominalCurrentQ4
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalCurrentQ4, 8197, 16);
            TemplateList.Add(template);

            // DeviceDcOutputMaximumCurrentQ4
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMaximumCurrentQ4, 8197, 17);
            TemplateList.Add(template);

            // DeviceDcOutputNominalPowerQ1
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalPowerQ1, 8197, 18);
            TemplateList.Add(template);

            // DeviceDcOutputNominalPowerQ4
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalPowerQ4, 8197, 19);
            TemplateList.Add(template);

            // DeviceDcOutputMaximumInternalResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMaximumInternalResistance, 8197, 20);
            TemplateList.Add(template);

            // DeviceDcOutputMinimumInternalResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMinimumInternalResistance, 8197, 21);
            TemplateList.Add(template);

            // DeviceDcOutputNominalVoltageMinimum
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputNominalVoltageMinimum, 8197, 23);
            TemplateList.Add(template);

            // DeviceDcOutputMaximumInternalConductance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMaximumInternalConductance, 8197, 24);
            TemplateList.Add(template);

            // DeviceDcOutputMinimumInternalConductance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMinimumInternalConductance, 8197, 25);
            TemplateList.Add(template);

            // DeviceDcOutputMaximumLoadResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMaximumLoadResistance, 8197, 26);
            TemplateList.Add(template);

            // DeviceDcOutputMinimumLoadResistance
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceDcOutputMinimumLoadResistance, 8197, 27);
            TemplateList.Add(template);

            // DeviceCompactedSerialNumber
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.DeviceCompactedSerialNumber, 8197, 28);
            TemplateList.Add(template);

            // The names the application logic (010) asks for in this group.
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.InternalResistanceMax, 8197, 20);
            TemplateList.Add(template);
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.InternalResistanceMin, 8197, 21);
            TemplateList.Add(template);
            // The pairing is by number, not by name. InternalConductanceMax shares 24 with
            // DeviceDcOutputMaximumInternalConductance, and InternalConductanceMin shares 25 with
            // DeviceDcOutputMinimumInternalConductance. Changing one number of a pair without the
            // other makes the two names address different data.
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.InternalConductanceMax, 8197, 24);
            TemplateList.Add(template);
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.InternalConductanceMin, 8197, 25);
            TemplateList.Add(template);
            // LoadResistanceMax and LoadResistanceMin follow the same rule on 26 and 27, mirroring
            // DeviceDcOutputMaximumLoadResistance and DeviceDcOutputMinimumLoadResistance.
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.LoadResistanceMax, 8197, 26);
            TemplateList.Add(template);
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceTypePlate, EFunctionObject.LoadResistanceMin, 8197, 27);
            TemplateList.Add(template);
        }

        #endregion Device Type Plate

        #region System State

        /// <summary>
        /// System state uses 8192 with per-entry numbers 2 to 8 and no gaps. State sits first at 2,
        /// and IncidentTimeStamp sits last at 8.
        /// </summary>
        private void BuildSystemState()
        {
            DeviceObjectItemMapper template;

            /*****  (FP) SystemState *****/

            // State
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.State, 8192, 2);
            TemplateList.Add(template);

            // FirstIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.FirstIncident, 8192, 3);
            TemplateList.Add(template);

            // NextIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.NextIncident, 8192, 4);
            TemplateList.Add(template);

            // IncidentMask
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.IncidentMask, 8192, 5);
            TemplateList.Add(template);

            // HasErrors
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.HasErrors, 8192, 6);
            TemplateList.Add(template);

            // HasWarnings
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.HasWarnings, 8192, 7);
            TemplateList.Add(template);

            // IncidentTimeStamp
            template = new DeviceObjectItemMapper(EFunctionsGroups.SystemState, EFunctionObject.IncidentTimeStamp, 8192, 8);
            TemplateList.Add(template);
        }

        #endregion System State

        #region Device State

        /// <summary>
        /// Device state uses 8193. Numbers 2 to 7 match the system layout one for one, but the
        /// layout then skips 8, 9 and 12. The board incident pair sits at 10 and 11, and
        /// IncidentTimeStamp moves to 13. Copying the system layout into this method would give
        /// IncidentTimeStamp 8 instead of 13.
        /// </summary>
        private void BuildDeviceState()
        {
            DeviceObjectItemMapper template;

            /*****  C/S (FP) DeviceState *****/

            // State
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.State, 8193, 2);
            TemplateList.Add(template);

            // FirstIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.FirstIncident, 8193, 3);
            TemplateList.Add(template);

            // NextIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.NextIncident, 8193, 4);
            TemplateList.Add(template);

            // IncidentMask
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.IncidentMask, 8193, 5);
            TemplateList.Add(template);

            // HasErrors
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.HasErrors, 8193, 6);
            TemplateList.Add(template);

            // HasWarnings
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.HasWarnings, 8193, 7);
            TemplateList.Add(template);

            // FirstBoardIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.FirstBoardIncident, 8193, 10);
            // FirstBoardIncident and NextBoardIncident are distinct enum values that only this
            // device group maps, under 8193/10 and 11. The board group below maps its incident
            // entries under the plain FirstIncident and NextIncident values instead.
            TemplateList.Add(template);

            // NextBoardIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.NextBoardIncident, 8193, 11);
            TemplateList.Add(template);

            // IncidentTimeStamp
            template = new DeviceObjectItemMapper(EFunctionsGroups.DeviceState, EFunctionObject.IncidentTimeStamp, 8193, 13);
            TemplateList.Add(template);
        }

        #endregion Device State

        #region Board State

        /// <summary>
        /// Board state uses 8208 and is the only group shown whose per-entry numbers start at 1
        /// rather than 2. The comments above its first two entries name the board incidents, but
        /// the enum values passed are FirstIncident and NextIncident. A lookup of BoardState with
        /// those plain values therefore finds 8208/1 and 8208/2, while BoardState with
        /// FirstBoardIncident gets no template from this method.
        /// </summary>
        private void BuildBoardState()
        {
            DeviceObjectItemMapper template;

            /*****  C/S (FP) BoardState *****/

            // FirstBoardIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.FirstIncident, 8208, 1);
            TemplateList.Add(template);

            // NextBoardIncident
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.NextIncident, 8208, 2);
            TemplateList.Add(template);

            // IncidentTimeStamp
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.IncidentTimeStamp, 8208, 3);
            // IncidentTimeStamp is at 3 in this group, against 8 in system state and 13 in device
            // state. The same enum value maps to a different per-entry number in each of the three
            // state groups.
            TemplateList.Add(template);

            // HasErrors
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.HasErrors, 8208, 4);
            TemplateList.Add(template);

            // HasWarnings
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.HasWarnings, 8208, 5);
            TemplateList.Add(template);

            // State: the board's own state, which the application logic (010) reads
            template = new DeviceObjectItemMapper(EFunctionsGroups.BoardState, EFunctionObject.State, 8208, 6);
            // Added last, so State is per-entry number 6 and the final board template in the list,
            // whereas system and device state give State number 2 and add it first. Entries 1 to 5
            // keep their numbers only while this entry stays at 6.
            TemplateList.Add(template);
        }

        #endregion Board State
    }
}
