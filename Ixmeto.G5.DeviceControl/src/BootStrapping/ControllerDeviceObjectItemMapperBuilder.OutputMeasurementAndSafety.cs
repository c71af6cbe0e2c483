/*
 * Registers the controller's object-dictionary item templates for six function groups: conductance
 * control, output measurement, safety, discharge activity, temperature and high capacity. Each
 * method builds DeviceObjectItemMapper instances and appends them to the builder's shared
 * TemplateList. Each mapper pairs a function group and a function object with a 16-bit object
 * index and a small per-item number. The methods do not read TemplateList; they only add to it.
 * Within each method, items are appended in ascending item-number order.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using System;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Fills the ConductanceControl group by handing its object index to
        /// BuildResistanceOutputControl, which adds the actual entries. Because the helper takes
        /// the group and index as parameters, its eight-entry layout is not tied to this group;
        /// this method supplies the only group and index pair that reaches it in this file.
        /// </summary>
        private void BuildConductanceControl()
        {

            // The index is held in a UInt16 local so it matches the helper's objectGroupIndex
            // parameter type exactly.
            UInt16 ResistanceOutputControlJ1 = 0x2048;      // 8264
            // Passing a different group here would file the same eight resistance-output objects
            // under that group, still at index 0x2048.
            BuildResistanceOutputControl(EFunctionsGroups.ConductanceControl, ResistanceOutputControlJ1);


        }

        /// <summary>
        /// Adds eight templates with item numbers 1 through 8, all tagged with the caller's
        /// functionGroup and objectGroupIndex; neither argument is checked. Example: called with
        /// ConductanceControl and 0x2048, the first entry maps
        /// ResistanceOutputControlFilterFrequency to 0x2048 item 1 and the last maps
        /// ResistanceOutputAdaptiveFilterStabilityCheckDelayFactor to 0x2048 item 8.
        /// </summary>
        private void BuildResistanceOutputControl(EFunctionsGroups functionGroup, UInt16 objectGroupIndex)
        {
            // The newObject variable is reused for every entry. Each Add takes the instance
            // created on the line just before it, so a new entry needs its own create-then-add
            // pair; reordering only the constructor lines would file objects under the wrong item
            // numbers.
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputControlFilterFrequency, objectGroupIndex, 1);
            TemplateList.Add(newObject);

            // Items 2 to 5 are the adaptive filter's enable flag, frequency bounds and adjustment
            // factor. They sit right after the plain filter frequency at item 1.
            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterEnable, objectGroupIndex, 2);
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterMinimumFrequency, objectGroupIndex, 3);
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterMaximumFrequency, objectGroupIndex, 4);
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterAdjustmentFactor, objectGroupIndex, 5);
            TemplateList.Add(newObject);

            // Items 6 to 8 are the adaptive filter's stability-check settings: minimum error,
            // maximum error and delay factor.
            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterStabilityCheckMinimumError, objectGroupIndex, 6);
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterStabilityCheckMaximumError, objectGroupIndex, 7);
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(functionGroup, EFunctionObject.ResistanceOutputAdaptiveFilterStabilityCheckDelayFactor, objectGroupIndex, 8);
            TemplateList.Add(newObject);
        }

        /// <summary>
        /// Adds twenty templates for the OutputMeasurement group, all at the fixed index 0x2029.
        /// Unlike the resistance helper, the group and index are written into every line, so moving
        /// this block to another index means changing all twenty constructor calls.
        /// </summary>
        private void BuildOutputMeasurementValues()
        {
            // Item 1 is the first of two entries about disconnecting measurement while the voltage
            // is off. Its counterpart, MeasurementAtVoltageOffDisconnected, is at item 6.
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.DisconnectMeasurementAtVoltageOff, 0x2029, 1);       // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.RelaySwitchOnTime, 0x2029, 2);                    // 8233
            TemplateList.Add(newObject);

            // The item number jumps from 2 to 4, so this method adds no template for 0x2029 item
            // 3. Item numbers 4 through 21 then follow without gaps, which gives 2 + 18 = 20
            // entries in total.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.MaximumVoltageOffsetError, 0x2029, 4);                // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.MaximumCurrentOffsetError, 0x2029, 5);               // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.MeasurementAtVoltageOffDisconnected, 0x2029, 6);     // 8233
            TemplateList.Add(newObject);

            // Items 7 to 9 are the enable flag and the lower and upper limits for the high current
            // gain.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.EnableCurrentHighGain, 0x2029, 7);                  // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.CurrentHighGainLowerLimit, 0x2029, 8);              // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.CurrentHighGainUpperLimit, 0x2029, 9);              // 8233
            TemplateList.Add(newObject);

            // Items 10 to 14 are the shunt temperature compensation settings: enable flag,
            // coefficient, nominal temperature, gain correction and shunt-to-NTC thermal
            // resistance.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.ShuntTemperatureCompensationEnable, 0x2029, 10);     // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.ShuntTemperatureCoefficient, 0x2029, 11);            // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.ShuntNominalTemperature, 0x2029, 12);                // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.ShuntGainCorrectionFactor, 0x2029, 13);              // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.ShuntToNtcThermalResistance, 0x2029, 14);            // 8233
            TemplateList.Add(newObject);

            // Items 15 to 17 are compensation parameters A, B and C, in that order.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.TemperatureCompensationParameterA, 0x2029, 15);       // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.TemperatureCompensationParameterB, 0x2029, 16);       // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.TemperatureCompensationParameterC, 0x2029, 17);       // 8233
            TemplateList.Add(newObject);

            // Items 18 and 19 are the relative offset error limits for the DC/DC voltage and
            // current. The absolute voltage and current offset limits are at items 4 and 5.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.MaximumDcDcVoltageRelativeOffsetError, 0x2029, 18);   // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.MaximumDcDcCurrentRelativeOffsetError, 0x2029, 19);   // 8233
            TemplateList.Add(newObject);

            // The last two items, 20 and 21, are the sensor fusion enable flag and its cut-off
            // frequency.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.SensorFusionEnable, 0x2029, 20);                     // 8233
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.OutputMeasurement, EFunctionObject.SensorFusionCutOffFrequency, 0x2029, 21);            // 8233
            TemplateList.Add(newObject);
        }

        /// <summary>
        /// Adds seventeen templates for the Safety group at index 0x2020, with item numbers 2
        /// through 18 and no gaps. No template for item 1 of this index is added here.
        /// </summary>
        private void BuildSafetyValues()
        {
            // SafetyState and SafetyConfiguration at items 2 and 3 come before the interlock
            // timing entries at items 4 and 5.
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyState, 0x2020, 2);          // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyConfiguration, 0x2020, 3);                          // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyInterlockCheckPowerUpTime, 0x2020, 4);              // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyInterlockCheckIsrDelay, 0x2020, 5);                  // 8224
            TemplateList.Add(newObject);

            // Items 6 to 9 cover discharging the output at voltage off, relay availability, and
            // whether residual voltage is present and at what level.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyDischargeOutputAtVoltageOff, 0x2020, 6);             // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyRelayAvailable, 0x2020, 7);                          // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyResidualVoltagePresent, 0x2020, 8);                 // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyResidualVoltageLevel, 0x2020, 9);                    // 8224
            TemplateList.Add(newObject);


            // Item 10 is the only entry between the residual-voltage items and the Selv block.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetyMaximumVoltageAgainstPe, 0x2020, 10);                // 8224
            TemplateList.Add(newObject);

            // Items 11 to 18 all carry the Selv prefix: enable flag, voltage and error limits,
            // discharge time, redundancy delay and error, and two output-voltage ceilings.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvEnable, 0x2020, 11);                             // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvVoltageLimit, 0x2020, 12);                        // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvErrorLimit, 0x2020, 13);                          // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvMaximumDischargeTime, 0x2020, 14);                // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvVoltageRedundancyDelay, 0x2020, 15);             // 8224
            TemplateList.Add(newObject);

            // Items 16 and 17 are separate objects, SafetySelvAbsoluteMaximumOutputVoltage and
            // SafetySelvMaximumOutputVoltage, so each keeps its own item number.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvAbsoluteMaximumOutputVoltage, 0x2020, 16);        // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvMaximumOutputVoltage, 0x2020, 17);               // 8224
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Safety, EFunctionObject.SafetySelvMaximumRedundancyVoltageError, 0x2020, 18);      // 8224
            TemplateList.Add(newObject);
  

        }


        /// <summary>
        /// Adds eight templates for the DischargeActivity group at index 0x2090, with item numbers
        /// 1 through 8 in sequence.
        /// </summary>
        private void BuildDischargeActivityValues()
        {
            // Items 1 to 4 are readiness, the stop level for high-capacity voltage, the discharge
            // time and the high-capacity discharged flag. Items 5 to 8 hold the enable flag, the
            // state, and the module's discharge voltage and current.
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.ReadyForDischarge, 0x2090, 1);                     // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.HighCapVoltageStopDischargeLevel, 0x2090, 2);                     // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.RppDischargeTime, 0x2090, 3);                                     // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.IsHighCapDischarged, 0x2090, 4);                                     // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.DischargeEnable, 0x2090, 5);                                     // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.DischargeState, 0x2090, 6);                                     // 8336
            TemplateList.Add(newObject);

            // ModuleDischargeVoltage and ModuleDischargeCurrent are the last two items, 7 and 8.
            // They are the highest item numbers used for 0x2090 in this method.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.ModuleDischargeVoltage, 0x2090, 7);                               // 8336
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.DischargeActivity, EFunctionObject.ModuleDischargeCurrent, 0x2090, 8);                               // 8336
            TemplateList.Add(newObject);


            
           
        }

        /// <summary>
        /// Adds twelve templates for the Temperature group at index 0x2026, with item numbers 1
        /// through 12 and no gaps.
        /// </summary>
        private void BuildTemperatureValues()
        {
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.CaseTemperature, 0x2026, 1);                    // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.PcbTemperature, 0x2026, 2);                                            // 8230
            TemplateList.Add(newObject);

            // Items 3 to 7 are five separate processor temperature readings, each with its own
            // item number.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ProcessorMpuTemperature, 0x2026, 3);                                   // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ProcessorGpuTemperature, 0x2026, 4);                                   // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ProcessorIvaTemperature, 0x2026, 5);                                   // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ProcessorDspTemperature, 0x2026, 6);                                   // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ProcessorCoreTemperature, 0x2026, 7);                                  // 8230
            TemplateList.Add(newObject);

            // Items 8 and 9 are a pair: the thermocouple temperature and its raw value.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ThermocoupleTemperature, 0x2026, 8);                                       // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.ThermocoupleTemperatureRawValue, 0x2026, 9);                              // 8230
            TemplateList.Add(newObject);

            // Items 10 and 11 are the DC output current shunt temperature and the NTC temperature.
            // Item 12, HmiTemperature, closes the list.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.DcOutputCurrentShuntTemperature, 0x2026, 10);                             // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.DcOutputCurrentNtcTemperature, 0x2026, 11);                                // 8230
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.Temperature, EFunctionObject.HmiTemperature, 0x2026, 12);                                              // 8230
            TemplateList.Add(newObject);

        }


        /// <summary>
        /// Adds nine templates for the HighCapacity group at index 0x20A1, with item numbers 1 to 6
        /// and then 8 to 10.
        /// </summary>
        private void BuildHighCapacityValues()
        {

            // Items 1 and 2 are the enable flag and the relay voltage threshold. Items 3 and 4 are
            // the two mode capacities, and the enum member names are used here exactly as
            // declared.
            DeviceObjectItemMapper newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.EnableHighCapacity, 0x20A1, 1);                     // 8353
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.CapacityRelayVoltageTreshold, 0x20A1, 2);                                 // 8353
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.LowCapcityModeCapacity, 0x20A1, 3);                                       // 8353
             TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.HighCapcityModeCapacity, 0x20A1, 4);                                       // 8353
            TemplateList.Add(newObject);

            // Items 5 and 6 are the actual capacity and the capacity mode state.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.ActualCapacity, 0x20A1, 5);                                                // 8353
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.CapacityModeState, 0x20A1, 6);                                             // 8353
            TemplateList.Add(newObject);


            // The item number jumps from 6 to 8, so this method adds no template for 0x20A1 item
            // 7. The switch timeout, relay delay and relay time threshold follow at items 8, 9 and
            // 10.
            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.CapacityModeSwitchTimeOut, 0x20A1, 8);                                     // 8353
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.CapacityRelayDelay, 0x20A1, 9);                                     // 8353
            TemplateList.Add(newObject);

            newObject = new DeviceObjectItemMapper(EFunctionsGroups.HighCapacity, EFunctionObject.CapacityRelayTimeTreshold, 0x20A1, 10);                                     // 8353
            TemplateList.Add(newObject);



        }

    }
}
