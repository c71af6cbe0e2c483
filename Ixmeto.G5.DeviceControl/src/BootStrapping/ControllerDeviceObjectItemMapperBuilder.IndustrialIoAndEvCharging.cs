/*
 * Registers fixed mapping templates for four groups of controller functions: industrial I/O actual
 * values, the insulation monitoring device, industrial I/O configuration and the EV charging
 * vector SECC. Each private method builds DeviceObjectItemMapper entries and appends them to the
 * class's TemplateList. An entry pairs a functions group and a function object with two numbers.
 * The first number is the same for every entry in a method, and the ushort steps up by one from
 * entry to entry. The methods keep no state of their own besides that list, so the order of calls
 * only decides where each group's entries sit in it.
 */
namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

    /// <summary>
    /// Builds the mapper for a controller device
    /// </summary>
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        #region methods for structure elements
        /// <summary>
        /// Adds fifteen ActualValuesIndustrialIo templates, all with 8344 and with the ushort
        /// running from 1 to 15 in listing order. Within this method the ushort is the only number
        /// that tells the entries apart. An inserted item therefore needs a ushort not already used
        /// with 8344 here; reusing one gives two function objects the same number pair.
        /// </summary>
        private void BuildActualValuesIndustrialIo()
        {
            // Filter Enable
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoFilterEnable, 8344, (ushort)1);
            // The one mapper variable is reassigned for every entry. Add stores the current
            // instance before the next new replaces the reference, so the list receives a separate
            // object per entry.
            this.TemplateList.Add(mapper);

            // Filter cut- off frequency (Hz)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoFilterCutOffFrequency, 8344, (ushort)2);
            // The (ushort) cast types the second number as ushort at the call, while 8344 is
            // written as a plain int literal; new entries follow the same pattern.
            this.TemplateList.Add(mapper);

            // Source output Voltage DC(V)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemOutputVoltage, 8344, (ushort)3);
            this.TemplateList.Add(mapper);

            // Source output Current DC(A)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemOutputCurrent, 8344, (ushort)4);
            this.TemplateList.Add(mapper);

            // Source output Power DC(kW)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemOutputPower, 8344, (ushort)5);
            // Entries 3, 4 and 5 are the source's output voltage, current and power, taken in that
            // order. The device block at 8 to 10 repeats the same voltage, current and power
            // pattern.
            this.TemplateList.Add(mapper);

            // Source sense Voltage DC(V)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemSenseVoltage, 8344, (ushort)6);
            this.TemplateList.Add(mapper);

            // Source sense Power DC(kW)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemSensePower, 8344, (ushort)7);
            // The source sense pair takes 6 and 7 and has no current entry, so the device block
            // begins at 8 rather than 9.
            this.TemplateList.Add(mapper);

            // Device output Voltage DC(V)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCDeviceOutputVoltage, 8344, (ushort)8);
            this.TemplateList.Add(mapper);

            // Device output Current DC(A)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCDeviceOutputCurrent, 8344, (ushort)9);
            this.TemplateList.Add(mapper);

            // Device output Power DC(kW)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCDeviceOutputPower, 8344, (ushort)10);
            this.TemplateList.Add(mapper);

            // Device sense Voltage DC(V)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCDeviceSenseVoltage, 8344, (ushort)11);
            this.TemplateList.Add(mapper);

            // Device sense Power DC(kW)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCDeviceSensePower, 8344, (ushort)12);
            // Device sense voltage and power take 11 and 12, mirroring the source sense pair at 6
            // and 7.
            this.TemplateList.Add(mapper);

            // Resistance(Ohm)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemResistance, 8344, (ushort)13);
            // Resistance gets 13 and sits between the device block and the combined
            // output-or-sense entries.
            this.TemplateList.Add(mapper);

            // source Output Or sense Voltage DC (V)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemOutputOrSenseVoltage, 8344, (ushort)14);
            this.TemplateList.Add(mapper);

            // source Output Or sense Power DC(kW)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.ActualValuesIndustrialIo, EFunctionObject.IndustrialIoDCSystemOutputOrSensePower, 8344, (ushort)15);
            // The combined output-or-sense voltage and power have their own function objects and
            // ushorts (14 and 15), separate from the output entries (3, 5) and the sense entries
            // (6, 7). The last ushort, 15, equals the entry count because numbering starts at 1.
            this.TemplateList.Add(mapper);
        }

        /// <summary>
        /// Registers four InsulationMonitoringDevice templates under 8249. The ushort starts at 2
        /// and runs to 5, so no entry built in this method uses 1 with 8249.
        /// </summary>
        private void BuildInsulationMonitoringDevice()
        {
            // Insulation monitoring status
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.InsulationMonitoringDevice, EFunctionObject.InsulationMonitoringStatus, 8249, (ushort)2);
            this.TemplateList.Add(mapper);

            // Insulation resistance (MΩ)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.InsulationMonitoringDevice, EFunctionObject.InsulationMonitoringResistance, 8249, (ushort)3);
            // Resistance at 3 is the current reading; the maximum and minimum measured values that
            // follow take 4 and 5.
            this.TemplateList.Add(mapper);

            // Max. insulation resistance measured (MΩ)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.InsulationMonitoringDevice, EFunctionObject.InsulationMonitoringMaxResistance, 8249, (ushort)4);
            this.TemplateList.Add(mapper);

            // Min. insulation resistance measured (MΩ)
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.InsulationMonitoringDevice, EFunctionObject.InsulationMonitoringMinResistance, 8249, (ushort)5);
            // With numbering from 2, the count here is the last ushort minus one: 5 − 1 = 4
            // entries.
            this.TemplateList.Add(mapper);
        }

        /// <summary>
        /// Adds 24 IndustrialIoConfiguration templates under 8341, numbered in listing order as
        /// blocks. Analog inputs take 1–4, analog outputs 5–8, digital inputs 9–14, digital outputs
        /// 15–20, UseIoInputs 21 and relay outputs 22–24. A channel's ushort is the start of its
        /// block plus its position minus one. For example, digital input three gets 9 + 3 − 1 = 11,
        /// and digital output five gets 15 + 5 − 1 = 19.
        /// </summary>
        private void BuildIndustrialIoConfiguration()
        {
            // analog Input One Configuration
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogInputOneConfiguration, 8341, (ushort)1);
            this.TemplateList.Add(mapper);

            // analog Input Two Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogInputTwoConfiguration, 8341, (ushort)2);
            this.TemplateList.Add(mapper);

            // analog Input Three Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogInputThreeConfiguration, 8341, (ushort)3);
            this.TemplateList.Add(mapper);

            // analog Input Four Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogInputFourConfiguration, 8341, (ushort)4);
            // Analog input four closes its block at 4, so analog output one starts at 5.
            this.TemplateList.Add(mapper);

            // analog Output One Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogOutputOneConfiguration, 8341, (ushort)5);
            this.TemplateList.Add(mapper);

            // analog Output Two Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogOutputTwoConfiguration, 8341, (ushort)6);
            this.TemplateList.Add(mapper);

            // analog Output Three Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogOutputThreeConfiguration, 8341, (ushort)7);
            this.TemplateList.Add(mapper);

            // analog Output Four Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationAnalogOutputFourConfiguration, 8341, (ushort)8);
            this.TemplateList.Add(mapper);

            // digital Input One Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputOneConfiguration, 8341, (ushort)9);
            this.TemplateList.Add(mapper);

            // digital Input Two Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputTwoConfiguration, 8341, (ushort)10);
            this.TemplateList.Add(mapper);

            // digital Input Three Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputThreeConfiguration, 8341, (ushort)11);
            this.TemplateList.Add(mapper);

            // digital Input Four Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputFourConfiguration, 8341, (ushort)12);
            // Digital inputs run to six channels, unlike the four analog ones, so this block spans
            // 9 to 14.
            this.TemplateList.Add(mapper);

            // digital Input Five Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputFiveConfiguration, 8341, (ushort)13);
            this.TemplateList.Add(mapper);

            // digital Input Six Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalInputSixConfiguration, 8341, (ushort)14);
            this.TemplateList.Add(mapper);

            // digital Output One Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputOneConfiguration, 8341, (ushort)15);
            this.TemplateList.Add(mapper);

            // digital Output Two Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputTwoConfiguration, 8341, (ushort)16);
            this.TemplateList.Add(mapper);

            // digital Output Three Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputThreeConfiguration, 8341, (ushort)17);
            this.TemplateList.Add(mapper);

            // digital Output Four Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputFourConfiguration, 8341, (ushort)18);
            this.TemplateList.Add(mapper);

            // digital Output Five Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputFiveConfiguration, 8341, (ushort)19);
            this.TemplateList.Add(mapper);

            // digital Output Six Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationDigitalOutputSixConfiguration, 8341, (ushort)20);
            // Digital output six closes its block at 20.
            this.TemplateList.Add(mapper);

            // use Io Inputs
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationUseIoInputs, 8341, (ushort)21);
            // UseIoInputs sits between the digital outputs and the relay outputs in the numbering,
            // which moves the relay block to start at 22 instead of 21.
            this.TemplateList.Add(mapper);

            // relay Output One Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationRelayOutputOneConfiguration, 8341, (ushort)22);
            this.TemplateList.Add(mapper);

            // relay Output Two Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationRelayOutputTwoConfiguration, 8341, (ushort)23);
            this.TemplateList.Add(mapper);

            // relay Output Three Configuration
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.IndustrialIoConfiguration, EFunctionObject.IndustrialIoConfigurationRelayOutputThreeConfiguration, 8341, (ushort)24);
            // Relay outputs have three channels (22–24), so 24 is both the last ushort and the
            // entry count for this group.
            this.TemplateList.Add(mapper);
        }

        /// <summary>
        /// Adds twelve EvChargingVectorSecc templates under 8512, with the ushort counting from 1
        /// to 12 in listing order. One group holds the enable switch, status values, measured and
        /// limit values, a request counter, a state value and a simulation switch. Every entry goes
        /// through the same constructor with the same four kinds of argument.
        /// </summary>
        private void BuildEvChargingVectorSecc()
        {
            // enable
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccEnable, 8512, (ushort)1);
            this.TemplateList.Add(mapper);

            // vehicle Status
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccVehicleStatus, 8512, (ushort)2);
            this.TemplateList.Add(mapper);

            // charger Status
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccChargerStatus, 8512, (ushort)3);
            // Vehicle status and charger status take 2 and 3, right after the enable entry at 1.
            this.TemplateList.Add(mapper);

            // measured Voltage Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccMeasuredVoltageNonnegative, 8512, (ushort)4);
            this.TemplateList.Add(mapper);

            // system Minimum Voltage Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSystemMinimumVoltageNonnegative, 8512, (ushort)5);
            this.TemplateList.Add(mapper);

            // system Maximum Voltage Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSystemMaximumVoltageNonnegative, 8512, (ushort)6);
            this.TemplateList.Add(mapper);

            // system Maximum Power Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSystemMaximumPowerNonnegative, 8512, (ushort)7);
            // The Nonnegative measurement and limit entries run consecutively from 4 to 9:
            // measured voltage, minimum and maximum voltage, maximum power, then the two discharge
            // limits.
            this.TemplateList.Add(mapper);

            // system Maximum Discharge Current Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSystemMaximumDischargeCurrentNonnegative, 8512, (ushort)8);
            this.TemplateList.Add(mapper);

            // system Maximum Discharge Power Nonnegative
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSystemMaximumDischargePowerNonnegative, 8512, (ushort)9);
            this.TemplateList.Add(mapper);

            // reset Request Counter
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccResetRequestCounter, 8512, (ushort)10);
            // ResetRequestCounter at 10 is built exactly like the readings around it. Nothing in
            // this mapping sets an entry apart as a command or a value.
            this.TemplateList.Add(mapper);

            // state
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccState, 8512, (ushort)11);
            this.TemplateList.Add(mapper);

            // simulation Enable
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.EvChargingVectorSecc, EFunctionObject.EvChargingVectorSeccSimulationEnable, 8512, (ushort)12);
            // SimulationEnable is the last entry at 12; an item appended after it takes 13 to keep
            // the sequence unbroken.
            this.TemplateList.Add(mapper);
        }
        #endregion
    }
}
