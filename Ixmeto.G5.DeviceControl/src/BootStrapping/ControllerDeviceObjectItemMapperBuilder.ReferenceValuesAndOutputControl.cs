/*
 * Fills the shared TemplateList with DeviceObjectItemMapper entries. Each entry ties a functions
 * group and a function object to a fixed pair of numbers: a hexadecimal number shared by every
 * entry a method adds, and a small integer that rises from entry to entry. Each private method
 * covers one group: reference values under 0x2016, their multiplexer sources under 0x2017, and
 * output, voltage, current and power output control under 0x2043 to 0x2046. The resistance group
 * is instead handed on with 0x2047 to BuildResistanceOutputControl. The methods only add to
 * TemplateList and share no other state, so the order in which they are called sets the order in
 * which entries are added, and none of them checks whether a pair is already present.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Build reference values mapper list.
        /// </summary>
        private void BuildReferenceValues()
        {
            //-- Build reference values:
            DeviceObjectItemMapper item = new(EFunctionsGroups.ReferenceValues, EFunctionObject.VoltageMin, 0x2016, 2);
            // Numbering in this group starts at 2. Reusing the one local variable works because
            // each instance is passed to TemplateList before item is reassigned; moving a new
            // above its Add would drop the earlier entry.
            TemplateList.Add(item);

            // Min, Set and Max for voltage, current, power and internal resistance take
            // consecutive numbers 2 to 13, three per quantity, e.g. CurrentMin 5, CurrentSet 6,
            // CurrentMax 7.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.VoltageSet, 0x2016, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.VoltageMax, 0x2016, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.CurrentMin, 0x2016, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.CurrentSet, 0x2016, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.CurrentMax, 0x2016, 7);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.PowerMin, 0x2016, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.PowerSet, 0x2016, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.PowerMax, 0x2016, 10);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalResistanceMin, 0x2016, 11);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalResistanceSet, 0x2016, 12);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalResistanceMax, 0x2016, 13);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.ControllerMode, 0x2016, 14);
            TemplateList.Add(item);

            // The three slope values at 15 to 17 are matched by enable entries at 20 to 22 in the
            // same voltage, current, power order.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.VoltageSlope, 0x2016, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.CurrentSlope, 0x2016, 16);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.PowerSlope, 0x2016, 17);
            TemplateList.Add(item);

            // The second number jumps from 17 for PowerSlope to 19 here, so 18 gets no entry in
            // this method.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.QuadrantModeSelect, 0x2016, 19);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.VoltageSlopeEnable, 0x2016, 20);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.CurrentSlopeEnable, 0x2016, 21);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.PowerSlopeEnable, 0x2016, 22);
            TemplateList.Add(item);
            
            // The second number jumps again, from 22 to 24, so 23 has no reference-value entry;
            // from here on the numbers rise by one up to 35.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.EquipmentUnderTestControlMode, 0x2016, 24);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.LoadResistanceMin, 0x2016, 25);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.LoadResistanceSet, 0x2016, 26);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.LoadResistanceMax, 0x2016, 27);
            TemplateList.Add(item);

            // Internal conductance Min, Set and Max follow at 28 to 30, right after load
            // resistance Min, Set and Max at 25 to 27.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalConductanceMin, 0x2016, 28);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalConductanceSet, 0x2016, 29);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.InternalConductanceMax, 0x2016, 30);
            TemplateList.Add(item);

            // The five Standard entries take 31 to 35, the last numbers under 0x2016. They use
            // function objects separate from ControllerMode, VoltageSet, CurrentSet, PowerSet and
            // LoadResistanceSet above, so each has its own mapping.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.StandardControllerMode, 0x2016, 31);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.StandardVoltageSet, 0x2016, 32);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.StandardCurrentSet, 0x2016, 33);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.StandardPowerSet, 0x2016, 34);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValues, EFunctionObject.StandardLoadResistanceSet, 0x2016, 35);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build reference value multiplexer mapper list.
        /// </summary>
        private void BuildReferenceValuesMultiplexer()
        {
            //-- Build reference values multiplexers:
            DeviceObjectItemMapper item = new(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.VoltageMinSource, 0x2017, 2);
            // Entries 2 to 10 mirror the Min, Set and Max reference values under 0x2016 with the
            // same second numbers, e.g. VoltageMinSource takes 2 just as VoltageMin does, and
            // PowerMaxSource takes 10 like PowerMax.
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.VoltageSetSource, 0x2017, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.VoltageMaxSource, 0x2017, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.CurrentMinSource, 0x2017, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.CurrentSetSource, 0x2017, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.CurrentMaxSource, 0x2017, 7);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.PowerMinSource, 0x2017, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.PowerSetSource, 0x2017, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.PowerMaxSource, 0x2017, 10);
            TemplateList.Add(item);

            // Only the Set source of internal resistance is added, at 12 to match
            // InternalResistanceSet, so 11 and 13 have no entry in this group.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.InternalResistanceSetSource, 0x2017, 12);
            TemplateList.Add(item);

            // ControllerModeSource keeps 14 like ControllerMode, but after it the numbers no
            // longer follow the 0x2016 layout: LoadResistanceSetSource takes 15, whereas
            // LoadResistanceSet sits at 26.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.ControllerModeSource, 0x2017, 14);
            TemplateList.Add(item);
            
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.LoadResistanceSetSource, 0x2017, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.InternalConductanceSetSource, 0x2017, 16);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.EquipmentUnderTestControlModeSource, 0x2017, 17);
            TemplateList.Add(item);

            // The two behaviour entries sit at 18 and 19, between the per-value sources and the
            // modulation sources.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.AnalogReferenceValueMultiplexerBehaviour, 0x2017, 18);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.DigitalReferenceValueMultiplexerBehaviour, 0x2017, 19);
            TemplateList.Add(item);

            // The four modulation-source entries run 20 to 23 for voltage, current, power and load
            // resistance, and 23 is the highest number this method uses.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.VoltageReferenceModulationSource, 0x2017, 20);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.CurrentReferenceModulationSource, 0x2017, 21);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.PowerReferenceModulationSource, 0x2017, 22);
            TemplateList.Add(item);
            
            item = new DeviceObjectItemMapper(EFunctionsGroups.ReferenceValuesMultiplexer, EFunctionObject.LoadResistanceReferenceModulationSource, 0x2017, 23);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build output control mapper list.
        /// </summary>
        private void BuildOutputControl()
        {
            //-- Build output control (slave node as defined in sheet): 
            DeviceObjectItemMapper item = new(EFunctionsGroups.OutputControl, EFunctionObject.ControllerInfo, 0x2043, 1);
            // This group has a single entry, at 1 under 0x2043; from here on, numbering in the
            // output-control groups starts at 1 rather than 2.
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build voltage output control mapper list.
        /// </summary>
        private void BuildVoltageOutputControl()
        {
            //-- Build voltage output control (slave node as defined in sheet): 
            DeviceObjectItemMapper item = new(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlParameterKpHighCapDisabled, 0x2044, 1);
            // Entries under 0x2044 run 1 to 10 without gaps. The Kp and Tn pair appears twice, at
            // 1 and 2 for HighCapDisabled and at 6 and 7 for HighCapEnabled, so each case maps to
            // its own function object.
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlParameterTnHighCapDisabled, 0x2044, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlAntiWindupSet, 0x2044, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlOvershootMaximumLevel, 0x2044, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlOvershootMaximumTime, 0x2044, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlParameterKpHighCapEnabled, 0x2044, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlParameterTnHighCapEnabled, 0x2044, 7);
            TemplateList.Add(item);

            // AntiWindupMinMax at 8 is a separate object from AntiWindupSet at 3; the current
            // group repeats this split at 3 and 8 under 0x2045.
            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlAntiWindupMinMax, 0x2044, 8);
            TemplateList.Add(item);

            // The two Dab entries close this group at 9 and 10, the calculation factor before its
            // enable.
            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlDabVoltageCalculationFactor, 0x2044, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.VoltageOutputControl, EFunctionObject.VoltageOutputControlEnableDabVoltageCalculation, 0x2044, 10);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build current output control mapper list.
        /// </summary>
        private void BuildCurrentOutputControl()
        {
            //-- Build current output control (slave node as defined in sheet): 
            DeviceObjectItemMapper item = new(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlParameterKp, 0x2045, 1);
            // Current output control runs 1 to 8 under 0x2045 with no gaps and, unlike voltage,
            // has a single Kp and Tn pair at 1 and 2.
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlParameterTn, 0x2045, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlAntiWindupSet, 0x2045, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlOvershootMaximumLevel, 0x2045, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlOvershootMaximumTime, 0x2045, 5);
            TemplateList.Add(item);

            // Entries 6 and 7 add a second overshoot level and time beside those at 4 and 5, each
            // with its own function object as named in EFunctionObject.
            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlOvershootFactoryMaximumLevel, 0x2045, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlOvershootFactorMaximumTime, 0x2045, 7);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.CurrentOutputControl, EFunctionObject.CurrentOutputControlAntiWindupMinMax, 0x2045, 8);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build power output control mapper list.
        /// </summary>
        private void BuildPowerOutputControl()
        {
            //-- Build power output control (slave node as defined in sheet): 
            DeviceObjectItemMapper item = new(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlVoltageFilterParameterKp, 0x2046, 1);
            // Power output control uses 0x2046 with numbers 1 to 7. Voltage filter Kp and cut-off
            // take 1 and 2, the current filter pair takes 3 and 4, and power overshoot level and
            // time take 5 and 6.
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlVoltageFilterCutOffFrequency, 0x2046, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlCurrentFilterParameterKp, 0x2046, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlCurrentFilterCutOffFrequency, 0x2046, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlPowerOvershootMaximumLevel, 0x2046, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlPowerOvershootMaximumTime, 0x2046, 6);
            TemplateList.Add(item);

            // The enable entry comes last, at 7, after the filter and overshoot entries it sits
            // beside.
            item = new DeviceObjectItemMapper(EFunctionsGroups.PowerOutputControl, EFunctionObject.PowerOutputControlPowerEnable, 0x2046, 7);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Build resistance output control mapper list.
        /// </summary>
        private void BuildResistanceControl()
        {
            // Unlike the other methods, this one adds no entries itself. It passes the resistance
            // group and 0x2047 to BuildResistanceOutputControl, so what that method adds for this
            // group, and with which second numbers, is decided there.
            BuildResistanceOutputControl(EFunctionsGroups.ResistanceControl, 0x2047);
        }
    }
}
