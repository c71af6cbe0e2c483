/*
 * Fills the builder's TemplateList with fixed DeviceObjectItemMapper entries for parameter-set
 * management, digital and analog I/O functions and ranges, analog reference modulation, hardware
 * identification, HMI reading and writing, and two processor test groups. Each private Build
 * method creates one mapper per item and adds it straight to TemplateList. Each mapper gets an
 * EFunctionsGroups value, an EFunctionObject value, a numeric group number and a small item
 * number. No method here reads the list or returns a value, so TemplateList is the only shared
 * state, and nothing checks for an existing entry before adding. Several groups reuse the same
 * EFunctionObject value, so only the group value and number tell those entries apart.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Maps twenty items under group number 8737. Item numbers run 1 to 7, then 9 and 10, then
        /// 12 to 22, and no entry here uses 8 or 11. When adding an item, check the numbers already
        /// taken rather than assuming the next free one follows the last.
        /// </summary>
        private void BuildParameterSetManagement()
        {

            // Argument order is group value, function object, group number, item number, so this
            // entry carries the pair 8737 and 1.
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementActiveSetId, 8737, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementSetExists, 8737, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementLoad, 8737, 3);
            TemplateList.Add(t);

            DeviceObjectItemMapper f = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementStore, 8737, 4);
            TemplateList.Add(f);

            DeviceObjectItemMapper e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCopySource, 8737, 5);
            TemplateList.Add(e);

            // From here the local e is reassigned for each new mapper. That is harmless because
            // each instance is added to TemplateList before the local is overwritten, and
            // reassigning a local does not change an entry already added.
            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCopyTarget, 8737, 6);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementDelete, 8737, 7);
            TemplateList.Add(e);

            // Item 8 is skipped. CommandStatus takes item 9, while its three detail values sit
            // later at 20, 21 and 22 rather than next to it.
            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCommandStatus, 8737, 9);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementPowerUpSetId, 8737, 10);
            TemplateList.Add(e);

            // The four SetIdMapping objects take consecutive items 12 to 15, so SetIdMappingN is
            // item 12 + N; for example, SetIdMapping3 gives 12 + 3 = 15.
            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementSetIdMapping0, 8737, 12);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementSetIdMapping1, 8737, 13);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementSetIdMapping2, 8737, 14);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementSetIdMapping3, 8737, 15);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementActiveSetName, 8737, 16);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementStoreDefaultSet, 8737, 17);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementLoadUserLevel, 8737, 18);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementStoreUserLevel, 8737, 19);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCommandStatusDetail1, 8737, 20);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCommandStatusDetail2, 8737, 21);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.ParameterSetManagement, EFunctionObject.ParameterSetManagementCommandStatusDetail3, 8737, 22);
            TemplateList.Add(e);
        }

        /// <summary>
        /// Adds three items under group number 8398, using the shared DigitalFunctionsFirst, Next
        /// and Details objects at items 1, 2 and 3. The digital output and relay output builders
        /// below add the same three objects with the same item numbers. Only the group value and
        /// group number (8398, 8414, 8382) separate the three sets.
        /// </summary>
        private void BuildDigitalInputFunctions()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.DigitalInputFunctions, EFunctionObject.DigitalFunctionsFirst, 8398, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.DigitalInputFunctions, EFunctionObject.DigitalFunctionsNext, 8398, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.DigitalInputFunctions, EFunctionObject.DigitalFunctionsDetails, 8398, 3);
            TemplateList.Add(t);
        }

        /// <summary>
        /// Same layout as the digital input set, but under group number 8414.
        /// </summary>
        private void BuildDigitalOutputFunctions()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.DigitalOutputFunctions, EFunctionObject.DigitalFunctionsFirst, 8414, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.DigitalOutputFunctions, EFunctionObject.DigitalFunctionsNext, 8414, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.DigitalOutputFunctions, EFunctionObject.DigitalFunctionsDetails, 8414, 3);
            TemplateList.Add(t);
        }

        /// <summary>
        /// Same layout again, under group number 8382.
        /// </summary>
        private void BuildDigitalRelayOutputFunctions()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.DigitalRelayOutputFunctions, EFunctionObject.DigitalFunctionsFirst, 8382, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.DigitalRelayOutputFunctions, EFunctionObject.DigitalFunctionsNext, 8382, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.DigitalRelayOutputFunctions, EFunctionObject.DigitalFunctionsDetails, 8382, 3);
            TemplateList.Add(t);
        }

        /// <summary>
        /// Unlike the digital sets, analog inputs use their own First, Next and Details objects, at
        /// items 1 to 3 of group number 8430.
        /// </summary>
        private void BuildAnalogInputFunctions()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.AnalogInputFunctions, EFunctionObject.AnalogInputFunctionsFirst, 8430, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.AnalogInputFunctions, EFunctionObject.AnalogInputFunctionsNext, 8430, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.AnalogInputFunctions, EFunctionObject.AnalogInputFunctionsDetails, 8430, 3);
            TemplateList.Add(t);
        }

        private void BuildAnalogOutputFunctions()
        {
            // Mirrors the analog input set with the output objects, under group number 8446.
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.AnalogOutputFunctions, EFunctionObject.AnalogOutputFunctionsFirst, 8446, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.AnalogOutputFunctions, EFunctionObject.AnalogOutputFunctionsNext, 8446, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.AnalogOutputFunctions, EFunctionObject.AnalogOutputFunctionsDetails, 8446, 3);
            TemplateList.Add(t);
        }

        /// <summary>
        /// Ranges have only First and Next, at items 1 and 2, with no Details entry. The input
        /// range group number 8429 is one below the analog input function number 8430, and the
        /// output pair below follows the same pattern with 8445 and 8446.
        /// </summary>
        private void BuildAnalogInputRanges()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.AnalogInputRanges, EFunctionObject.AnalogInputRangesFirst, 8429, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.AnalogInputRanges, EFunctionObject.AnalogInputRangesNext, 8429, 2);
            TemplateList.Add(y);
        }

        private void BuildAnalogOutputRanges()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.AnalogOutputRanges, EFunctionObject.AnalogOutputRangesFirst, 8445, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.AnalogOutputRanges, EFunctionObject.AnalogOutputRangesNext, 8445, 2);
            TemplateList.Add(y);
        }

        /// <summary>
        /// Calls the overload below once per quantity, giving four groups with consecutive numbers
        /// 8496 to 8499. With two items each, this adds eight entries in total.
        /// </summary>
        private void BuildAnalogInputReferenceModulation()
        {
            BuildAnalogInputReferenceModulation(EFunctionsGroups.AnalogInputVoltageReferenceModulation, 8496);
            BuildAnalogInputReferenceModulation(EFunctionsGroups.AnalogInputCurrentReferenceModulation, 8497);
            BuildAnalogInputReferenceModulation(EFunctionsGroups.AnalogInputPowerReferenceModulation, 8498);
            BuildAnalogInputReferenceModulation(EFunctionsGroups.AnalogInputLoadResistanceReferenceModulation, 8499);
        }

        /// <summary>
        /// Adds the same two items to whichever group it is given: the range scale maximum as item
        /// 1 and the effective value as item 2. For example, the current-modulation call produces
        /// the pairs (8497, 1) and (8497, 2). objectGroupIndex is passed on as the mapper's group
        /// number without any range check.
        /// </summary>
        private void BuildAnalogInputReferenceModulation(EFunctionsGroups objectGroup, ushort objectGroupIndex)
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(objectGroup, EFunctionObject.AnalogInputReferenceModulationRangeScaleMaximumValue, objectGroupIndex, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(objectGroup, EFunctionObject.AnalogInputReferenceModulationEffectiveValue, objectGroupIndex, 2);
            TemplateList.Add(y);
        }

        /// <summary>
        /// Four items at group number 8254, items 1 to 4. The user-defined device name is kept in
        /// this same group alongside the hardware values.
        /// </summary>
        private void BuildHardwareIdentification()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.HardwareIdentification, EFunctionObject.HardwareIdentification, 8254, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.HardwareIdentification, EFunctionObject.HardwareVariant, 8254, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.HardwareIdentification, EFunctionObject.HardwareLowVoltage, 8254, 3);
            TemplateList.Add(t);

            DeviceObjectItemMapper f = new DeviceObjectItemMapper(EFunctionsGroups.HardwareIdentification, EFunctionObject.UserDefinedDeviceName, 8254, 4);
            TemplateList.Add(f);
        }

        /// <summary>
        /// Reader group 8723 has eleven items: the get-first/get-next pair at 1 and 2, per-HMI
        /// fields from 3 to 10, and the device count at 11.
        /// </summary>
        private void BuildHmiInformationReader()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiGetFirstHmi, 8723, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiGetNextHmi, 8723, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiIdentifier, 8723, 3);
            TemplateList.Add(t);

            DeviceObjectItemMapper f = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiMacAddress, 8723, 4);
            TemplateList.Add(f);

            DeviceObjectItemMapper e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiIPv4Address, 8723, 5);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiIPv6Address, 8723, 6);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiSubnetMask, 8723, 7);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiDhcpEnabled, 8723, 8);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiType, 8723, 9);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiFirmwareVersion, 8723, 10);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationReader, EFunctionObject.HmiNumberOfHmiDevices, 8723, 11);
            TemplateList.Add(e);
        }

        /// <summary>
        /// Writer group 8724 reuses the reader's field objects from HmiIdentifier to
        /// HmiFirmwareVersion, but each sits one item lower because item 1 holds HmiApplyChanges
        /// instead of the first/next pair. For example, HmiIPv4Address is item 5 in 8723 but item 4
        /// in 8724. The writer has no first/next or device-count entries, so it ends at item 9.
        /// </summary>
        private void BuildHmiInformationWriter()
        {
            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiApplyChanges, 8724, 1);
            TemplateList.Add(x);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiIdentifier, 8724, 2);
            TemplateList.Add(y);

            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiMacAddress, 8724, 3);
            TemplateList.Add(t);

            DeviceObjectItemMapper f = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiIPv4Address, 8724, 4);
            TemplateList.Add(f);

            DeviceObjectItemMapper e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiIPv6Address, 8724, 5);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiSubnetMask, 8724, 6);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiDhcpEnabled, 8724, 7);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiType, 8724, 8);
            TemplateList.Add(e);

            e = new DeviceObjectItemMapper(EFunctionsGroups.HmiInformationWriter, EFunctionObject.HmiFirmwareVersion, 8724, 9);
            TemplateList.Add(e);
        }

        /// <summary>
        /// Two sparse items in group number 8195, at 12 and 28. These numbers are fixed per object
        /// and do not form a sequence, so a new item cannot be placed by counting on from them.
        /// </summary>
        private void BuildProcessorTestA15()
        {
            DeviceObjectItemMapper e = new DeviceObjectItemMapper(EFunctionsGroups.ProcessorTestA15, EFunctionObject.EnableObjectDebugging, 8195, 12);
            TemplateList.Add(e);

            DeviceObjectItemMapper x = new DeviceObjectItemMapper(EFunctionsGroups.ProcessorTestA15, EFunctionObject.DebugOutput, 8195, 28);
            TemplateList.Add(x);
        }

        private void BuildProcessorTestC66()
        {
            // EnableObjectDebugging appears here too, but at item 15 of group 8201 rather than
            // item 12 as in the A15 group. The item number for a shared object must therefore be
            // set per group, not copied across.
            DeviceObjectItemMapper e = new DeviceObjectItemMapper(EFunctionsGroups.ProcessorTestC66, EFunctionObject.EnableObjectDebugging, 8201, 15);
            TemplateList.Add(e);

            // The two timestamp items are consecutive, on at 57 and off at 58, both in group
            // number 8201.
            DeviceObjectItemMapper t = new DeviceObjectItemMapper(EFunctionsGroups.ProcessorTestC66, EFunctionObject.VoltageOnTimeStamp, 8201, 57);
            TemplateList.Add(t);

            DeviceObjectItemMapper y = new DeviceObjectItemMapper(EFunctionsGroups.ProcessorTestC66, EFunctionObject.VoltageOffTimeStamp, 8201, 58);
            TemplateList.Add(y);
        }
    }
}
