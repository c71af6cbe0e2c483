/*
 * Fills the builder's TemplateList with mapper entries that tie each Avl function, and each Avl
 * ripple emulator function, to a fixed device object address made of an index and a subindex. Both
 * methods work the same way: they build one DeviceObjectItemMapper per function from a group, a
 * function value, the index and a subindex, then pass it to TemplateList.Add. Avl functions take
 * subindexes 1 to 32 under 0x2500, and ripple emulator functions take 1 to 9 under 0x2501. Neither
 * method checks what the list already holds, so each call passes its whole set to Add again.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{

    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Adds the Avl group's entries, all under device object index 0x2500, one subindex
        /// per function.
        /// </summary>
        private void BuildCustomerAvl()
        {
            // One local is reused for every entry, but each assignment creates a new mapper, so
            // reassigning it leaves the entries already added unchanged.
            DeviceObjectItemMapper item;
            // The last two arguments are the index and the subindex. AvlCreateDefaultParameterSets
            // takes the first subindex, 1, and each following line raises it by one, ending at 32.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlCreateDefaultParameterSets, 0x2500, 1); //9472
            // Each entry is added right after it is built, so the list receives this index's
            // entries in ascending subindex order.
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlFeaturesEnable, 0x2500, 2);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlHardwareModePreset, 0x2500, 3);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlHardwareModeActual, 0x2500, 4);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlDischargeMode, 0x2500, 5);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlDischargeTime, 0x2500, 6);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlWatchdogCounter, 0x2500, 7);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlClearance, 0x2500, 8);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlClearanceTimeout, 0x2500, 9);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlChargeCounter, 0x2500, 10);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlDischargeCounter, 0x2500, 11);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlChargeEnergyCounter, 0x2500, 12);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlDischargeEnergyCounter, 0x2500, 13);
            TemplateList.Add(item);
            // The four counters at 10 to 13 and this reset entry at 14 are separate addresses, and
            // the mapping itself links nothing between them.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlChargeAndEnergyCountersReset, 0x2500, 14);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlInternalInfoTransfer, 0x2500, 15);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlSwitchControl, 0x2500, 16);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlSwitchState, 0x2500, 17);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlHardwareType, 0x2500, 18);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlPowerClass, 0x2500, 19);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlCanProtocolVersion, 0x2500, 20);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlLinkVersion, 0x2500, 21);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlSoftwareVersion, 0x2500, 22);
            TemplateList.Add(item);
            // Each status word is split into a low and a high half, and each half is its own
            // entry. The two words take the consecutive subindexes 23 to 26.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlStatusOneLow, 0x2500, 23);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlStatusOneHigh, 0x2500, 24);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlStatusTwoLow, 0x2500, 25);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlStatusTwoHigh, 0x2500, 26);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlCommand, 0x2500, 27);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlState, 0x2500, 28);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlInsulationMonitorState, 0x2500, 29);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlFirmwareVersionShort, 0x2500, 30);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlHardwareOperationMode, 0x2500, 31);
            TemplateList.Add(item);
            // AvlVirtualIn holds the highest subindex in use, 32, so a new Avl function added here
            // would take 33 to keep the run free of gaps and repeats.
            item = new DeviceObjectItemMapper(EFunctionsGroups.Avl, EFunctionObject.AvlVirtualIn, 0x2500, 32);
            TemplateList.Add(item);

        }
        /// <summary>
        /// Adds the ripple emulator entries under their own index, 0x2501 (9473), one above the
        /// Avl index, so their subindexes count from 1 again and cannot clash with those under
        /// 0x2500.
        /// </summary>
        private void BuildCustomerAvlRippleEmulator()
        {
            // Uses the same single-local pattern as BuildCustomerAvl. Only the group, the
            // functions and the index differ.
            DeviceObjectItemMapper item;

            // Subindexes under 0x2501 run from 1 to 9 with no gaps, and each function gets exactly
            // one pair. The group is AvlRippleEmulator, not Avl, so these entries stay
            // separate from the other customer functions.
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorEnable, 0x2501, 1);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorFrequency, 0x2501, 2);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorSweepRate, 0x2501, 3);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorWaveform, 0x2501, 4);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorDutyCycle, 0x2501, 5);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorProperties, 0x2501, 6);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorAmplitudeVoltage, 0x2501, 7);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorAmplitudeCurrent, 0x2501, 8);
            TemplateList.Add(item);
            // AvlRippleEmulatorStatus ends the run at 9, so a new ripple emulator function would
            // take subindex 10 under 0x2501. Reusing any of 1 to 9 would give two functions the
            // same address.
            item = new DeviceObjectItemMapper(EFunctionsGroups.AvlRippleEmulator, EFunctionObject.AvlRippleEmulatorStatus, 0x2501, 9);
            TemplateList.Add(item);
        }

    }
    
}
