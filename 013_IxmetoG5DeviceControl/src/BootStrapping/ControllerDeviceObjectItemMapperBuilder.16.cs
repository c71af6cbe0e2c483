using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{

    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Adds the Selriren group's entries, all under device object index 0x2500, one subindex
        /// per function.
        /// </summary>
        private void BuildCustomerSelriren()
        {
            // The same local is reassigned for each entry; reassigning it does not change the
            // entry already passed to TemplateList.Add.
            DeviceObjectItemMapper item;
            // Subindexes under 0x2500 run from 1 to 32 with no gaps or repeats and none uses 0.
            // Each function maps to exactly one index/subindex pair, so a new function should take
            // the next free number, 33, rather than reuse one.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenCreateDefaultParameterSets, 0x2500, 1); //9472
            // Entries go into TemplateList in subindex order, so the list mirrors the layout of
            // the device object.
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenFeaturesEnable, 0x2500, 2);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenHardwareModePreset, 0x2500, 3);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenHardwareModeActual, 0x2500, 4);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenDischargeMode, 0x2500, 5);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenDischargeTime, 0x2500, 6);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenWatchdogCounter, 0x2500, 7);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenClearance, 0x2500, 8);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenClearanceTimeout, 0x2500, 9);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenChargeCounter, 0x2500, 10);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenDischargeCounter, 0x2500, 11);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenChargeEnergyCounter, 0x2500, 12);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenDischargeEnergyCounter, 0x2500, 13);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenChargeAndEnergyCountersReset, 0x2500, 14);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenInternalInfoTransfer, 0x2500, 15);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenSwitchControl, 0x2500, 16);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenSwitchState, 0x2500, 17);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenHardwareType, 0x2500, 18);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenPowerClass, 0x2500, 19);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenCanProtocolVersion, 0x2500, 20);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenLinkVersion, 0x2500, 21);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenSoftwareVersion, 0x2500, 22);
            TemplateList.Add(item);
            // Each status word is split across two adjacent subindexes, Low first and then High:
            // status one at 23 and 24, status two at 25 and 26.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenStatusOneLow, 0x2500, 23);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenStatusOneHigh, 0x2500, 24);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenStatusTwoLow, 0x2500, 25);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenStatusTwoHigh, 0x2500, 26);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenCommand, 0x2500, 27);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenState, 0x2500, 28);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenInsulationMonitorState, 0x2500, 29);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenFirmwareVersionShort, 0x2500, 30);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenHardwareOperationMode, 0x2500, 31);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Selriren, EFunctionObject.SelrirenVirtualIn, 0x2500, 32);
            TemplateList.Add(item);

        }
        /// <summary>
        /// Adds the ripple emulator entries under their own index, 0x2501 (9473), one above the
        /// Selriren index, so their subindexes count from 1 again and cannot clash with those under
        /// 0x2500.
        /// </summary>
        private void BuildCustomerSelrirenRippleEmulator()
        {
            DeviceObjectItemMapper item;

            // Subindexes under 0x2501 run from 1 to 9 with no gaps, and each function gets exactly
            // one pair. The group is SelrirenRippleEmulator, not Selriren, so these entries stay
            // separate from the other customer functions.
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorEnable, 0x2501, 1);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorFrequency, 0x2501, 2);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorSweepRate, 0x2501, 3);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorWaveform, 0x2501, 4);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorDutyCycle, 0x2501, 5);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorProperties, 0x2501, 6);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorAmplitudeVoltage, 0x2501, 7);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorAmplitudeCurrent, 0x2501, 8);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.SelrirenRippleEmulator, EFunctionObject.SelrirenRippleEmulatorStatus, 0x2501, 9);
            TemplateList.Add(item);
        }

    }
    
}
