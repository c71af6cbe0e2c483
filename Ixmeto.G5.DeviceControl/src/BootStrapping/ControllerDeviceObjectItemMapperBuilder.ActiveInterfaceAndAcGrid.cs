/*
 * Fills the shared TemplateList with DeviceObjectItemMapper entries that link a functions group
 * and a function object to a numeric object group index and a subindex. Each private Build method
 * covers one group: debug output (8305), active interface information (8339) and control (8340),
 * AC grid overview (8528 voltage, 8529 frequency), general (8530) and settings (8531 voltage, 8532
 * frequency). The voltage and frequency variants share the BuildAcGridOverview and
 * BuildAcGridSettings helpers, which differ only in the group and index passed in. Every entry is
 * appended in ascending subindex order, and nothing here checks whether an equal entry is already
 * in the list.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping;

public partial class ControllerDeviceObjectItemMapperBuilder
{

    /// <summary>
    /// Builds the debug output.
    /// </summary>
    private void BuildDebugOutput()
    {
        // Object group 8305 gets four debug output items at subindices 1 to 4. The local mapper
        // variable is reused for each new instance, but it is reassigned only after Add, so
        // entries already in the list keep the values they were built with.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.DebugOutput, EFunctionObject.DebugOutputConsoleOutputEnable, 8305, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.DebugOutput, EFunctionObject.DebugOutputTimeStampFormat, 8305, 2);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.DebugOutput, EFunctionObject.DebugOutputTimeStampPrecision, 8305, 3);
        TemplateList.Add(mapper);
        // Subindex 4 carries the message item itself, after the three entries for console enable,
        // time stamp format and time stamp precision.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.DebugOutput, EFunctionObject.DebugOutputMessage, 8305, 4);
        TemplateList.Add(mapper);
    }


    /// <summary>
    /// Builds the Active Interface Information.
    /// </summary>
    private void BuildActiveInterfaceInformation()
    {
        // Subindex 3 of group 8339 is not mapped here, so the active interface information items
        // run 1, 2, then 4 to 11, giving ten entries in total.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.FirstActiveInterface, 8339, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.NextActiveInterface, 8339, 2);
        TemplateList.Add(mapper);
        // Numbering resumes at 4 after skipping 3. A caller that looks items up by subindex finds
        // no entry for (8339, 3) in the list produced by this method.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceId, 8339, 4);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceGroupId, 8339, 5);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceName, 8339, 6);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceDescription, 8339, 7);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceIsConnected, 8339, 8);
        TemplateList.Add(mapper);
        // Subindices 9 and 10 form a first/next pair for the CanMp_EtherCAT items, the same
        // first/next shape as subindices 1 and 2 at the top of this group.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceGetFirstCanMp_EtherCAT, 8339, 9);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceGetNextCanMp_EtherCAT, 8339, 10);
        TemplateList.Add(mapper);
        // Subindex 11 is the last active interface information item and maps the change counter.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceInformation, EFunctionObject.ActiveInterfaceChangeCounter, 8339, 11);
        TemplateList.Add(mapper);
    }


    /// <summary>
    /// Builds the Active Interface Control.
    /// </summary>
    private void BuildActiveInterfaceControl()
    {
        // Active interface control uses object group 8340 with the same gap as 8339: subindices 1,
        // 2, then 4 to 9, giving eight entries. Subindex 3 is absent here as well.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceActiveId, 8340, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceAccessOption, 8340, 2);
        TemplateList.Add(mapper);
        // Request and transfer take subindices 4 and 5. The four Self items follow at 6 to 9.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceRequest, 8340, 4);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceTransfer, 8340, 5);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceSelfId, 8340, 6);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceSelfGroupId, 8340, 7);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceSelfName, 8340, 8);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActiveInterfaceControl, EFunctionObject.ActiveInterfaceSelfDescription, 8340, 9);
        TemplateList.Add(mapper);
    }


    /// <summary>
    /// Builds the (general) AC grid voltage overview objects.
    /// </summary>
    private void BuildAcGridVoltageOverview()
    {
        // The 34 overview items are mapped under the voltage overview group with index 8528. For
        // example, AcGridOverviewPresetId ends up as (AcGridVoltageOverview, 8528, 3).
        BuildAcGridOverview(EFunctionsGroups.AcGridVoltageOverview, 8528);
    }


    /// <summary>
    /// Builds the (general) AC grid frequency overview objects.
    /// </summary>
    private void BuildAcGridFrequencyOverview()
    {
        // The frequency overview gets the same 34 function objects as the voltage overview, under
        // its own group and index 8529. A change to the shared helper therefore alters both groups
        // at once.
        BuildAcGridOverview(EFunctionsGroups.AcGridFrequencyOverview, 8529);
    }


    /// <summary>
    /// Builds the (general) AC grid overview objects.
    /// </summary>
    /// <param name="functionsGroup">The functions group.</param>
    /// <param name="objectGroupIndex">The object group index.</param>
    private void BuildAcGridOverview(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
    {
        // The group and the object group index come from the caller, while function objects and
        // subindices are fixed. Subindices 1 to 6 hold first/next preset, preset id, nominal
        // value, standard and available limits. Four limit blocks of seven follow: minimum,
        // default and maximum, delay minimum, default and maximum, and notification type.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewFirstPreset, objectGroupIndex, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewNextPreset, objectGroupIndex, 2);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewPresetId, objectGroupIndex, 3);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewNominalValue, objectGroupIndex, 4);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewStandard, objectGroupIndex, 5);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewAvailableLimits, objectGroupIndex, 6);
        TemplateList.Add(mapper);
        // The LowerLimit1 block occupies subindices 7 to 13. Each later block starts seven higher
        // than the one before.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1Minimum, objectGroupIndex, 7);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1Default, objectGroupIndex, 8);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1Maximum, objectGroupIndex, 9);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1DelayMinimum, objectGroupIndex, 10);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1DelayDefault, objectGroupIndex, 11);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1DelayMaximum, objectGroupIndex, 12);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit1NotificationType, objectGroupIndex, 13);
        TemplateList.Add(mapper);
        // The UpperLimit1 block takes subindices 14 to 20, which is 7 + 7.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1Minimum, objectGroupIndex, 14);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1Default, objectGroupIndex, 15);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1Maximum, objectGroupIndex, 16);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1DelayMinimum, objectGroupIndex, 17);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1DelayDefault, objectGroupIndex, 18);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1DelayMaximum, objectGroupIndex, 19);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit1NotificationType, objectGroupIndex, 20);
        TemplateList.Add(mapper);
        // The LowerLimit2 block takes subindices 21 to 27.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2Minimum, objectGroupIndex, 21);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2Default, objectGroupIndex, 22);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2Maximum, objectGroupIndex, 23);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2DelayMinimum, objectGroupIndex, 24);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2DelayDefault, objectGroupIndex, 25);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2DelayMaximum, objectGroupIndex, 26);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewLowerLimit2NotificationType, objectGroupIndex, 27);
        TemplateList.Add(mapper);
        // The UpperLimit2 block takes subindices 28 to 34. Its notification type at 34 is the last
        // entry, so each call to this helper adds exactly 34 mappers.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2Minimum, objectGroupIndex, 28);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2Default, objectGroupIndex, 29);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2Maximum, objectGroupIndex, 30);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2DelayMinimum, objectGroupIndex, 31);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2DelayDefault, objectGroupIndex, 32);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2DelayMaximum, objectGroupIndex, 33);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridOverviewUpperLimit2NotificationType, objectGroupIndex, 34);
        TemplateList.Add(mapper);
    }


    /// <summary>
    /// Builds the (general) AC grid voltage settings objects.
    /// </summary>
    private void BuildAcGridVoltageSettings()
    {
        // The voltage settings group at index 8531 receives only the 16 shared settings items. It
        // gets nothing at subindices 17 to 20, unlike the frequency settings.
        BuildAcGridSettings(EFunctionsGroups.AcGridVoltageSettings, 8531);
    }

    /// <summary>
    /// Builds the (general) functions.group ac grid frequency settings function objects.
    /// </summary>
    private void BuildAcGridFrequencySettings()
    {
        // The shared 16 items are added first, at subindices 1 to 16 of 8532. The four
        // frequency-only items below are then appended as 17 to 20, which keeps this group's
        // entries in ascending subindex order in TemplateList.
        BuildAcGridSettings(EFunctionsGroups.AcGridFrequencySettings, 8532);

        // The frequency-only items are the minimum and maximum operating frequency, each paired
        // with its delay. They are built with the literal 8532, which must match the index passed
        // to BuildAcGridSettings above, or they would fall under a different object group.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridFrequencySettings, EFunctionObject.AcGridSettingsMinimumOperatingFrequency, 8532, 17);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridFrequencySettings, EFunctionObject.AcGridSettingsMinimumOperatingFrequencyDelay, 8532, 18);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridFrequencySettings, EFunctionObject.AcGridSettingsMaximumOperatingFrequency, 8532, 19);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridFrequencySettings, EFunctionObject.AcGridSettingsMaximumOperatingFrequencyDelay, 8532, 20);
        TemplateList.Add(mapper);
    }
        

    /// <summary>
    /// Builds the AC grid settings
    /// </summary>
    /// <param name="functionsGroup">The functions group.</param>
    /// <param name="objectGroupIndex">Index of the object group.</param>
    private void BuildAcGridSettings(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
    {
        // The settings helper maps one configured value per limit item, where the overview helper
        // maps minimum, default and maximum. Subindices 1 to 3 hold nominal value, standard and
        // available limits. After them come four blocks of three items each: limit, delay and
        // notification type.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsNominalValue, objectGroupIndex, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsStandard, objectGroupIndex, 2);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsAvailableLimits, objectGroupIndex, 3);
        TemplateList.Add(mapper);
        // The LowerLimit1 block uses subindices 4 to 6, UpperLimit1 uses 7 to 9, LowerLimit2 uses
        // 10 to 12 and UpperLimit2 uses 13 to 15.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit1, objectGroupIndex, 4);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit1Delay, objectGroupIndex, 5);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit1NotificationType, objectGroupIndex, 6);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit1, objectGroupIndex, 7);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit1Delay, objectGroupIndex, 8);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit1NotificationType, objectGroupIndex, 9);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit2, objectGroupIndex, 10);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit2Delay, objectGroupIndex, 11);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsLowerLimit2NotificationType, objectGroupIndex, 12);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit2, objectGroupIndex, 13);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit2Delay, objectGroupIndex, 14);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsUpperLimit2NotificationType, objectGroupIndex, 15);
        TemplateList.Add(mapper);
        // Subindex 16, the settings-valid item, is the highest subindex this helper produces.
        // BuildAcGridFrequencySettings depends on that when it starts its own items at 17.
        mapper = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AcGridSettingsSettingsValid, objectGroupIndex, 16);
        TemplateList.Add(mapper);
    }


    /// <summary>
    /// Builds the AC grid general objects.
    /// </summary>
    private void BuildAcGridGeneral()
    {
        // AC grid general uses object group 8530, which lies between the overview indices (8528,
        // 8529) and the settings indices (8531, 8532). Its four items occupy subindices 1 to 4.
        DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridGeneral, EFunctionObject.AcGridGeneralCompatbilityInfo, 8530, 1);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridGeneral, EFunctionObject.AcGridGeneralDeviceModeUsed, 8530, 2);
        TemplateList.Add(mapper);
        // Subindex 3, device mode supported, sits between the mode used at 2 and the mode preset
        // at 4.
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridGeneral, EFunctionObject.AcGridGeneralDeviceModeSupported, 8530, 3);
        TemplateList.Add(mapper);
        mapper = new DeviceObjectItemMapper(EFunctionsGroups.AcGridGeneral, EFunctionObject.AcGridGeneralDeviceModePreset, 8530, 4);
        TemplateList.Add(mapper);
    }
}
