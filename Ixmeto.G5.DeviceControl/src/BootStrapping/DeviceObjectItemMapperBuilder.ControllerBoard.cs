/*
 * Fills the builder's shared TemplateList with DeviceObjectItemMapper entries. Each entry pairs a
 * functions group and a function object with two numbers: an object group index (the helpers name
 * it objectGroupIndex) and a second number within that group. Every method here only constructs
 * entries and appends them. The list therefore grows in call order, and nothing is read back or
 * checked for repeats. The adjustment part is table-driven: BuildControllerBoardAdjustment hands a
 * group and an index to three helpers, and the analog-input helper first runs the general-input
 * helper. Several index-and-number pairs appear under more than one group or function object.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Output and input pin state use different group indices (8415 here, 8399 in
        /// BuildInputPinState) but share the second number 2. The two entries therefore differ only
        /// in index and enums.
        /// </summary>
        private void BuildOutputPinState()
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.OutputsPinState, EFunctionObject.DigitalOutputsPinState, 8415, 2);
            TemplateList.Add(item);
        }

        private void BuildInputPinState()
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.InputsPinState, EFunctionObject.DigitalInputsPinState, 8399, 2);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Covers group index 8217 twice. It adds 16 entries under DeviceFanControl, then the same
        /// 16 numbers again under FanControl with other function object names, so each number in
        /// the second set has a partner in the first. Number 12 is absent from both sets;
        /// BuildSystemFanControl adds 8217/12 under its own group.
        /// </summary>
        private void BuildDeviceFanControl()
        {
            // Numbers 2 to 9 alternate minimum and maximum limits. Static fan speed is at 2 and 3
            // and static fan temperature at 4 and 5. The optional fan repeats that layout at 6 to
            // 9.
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMinimumSpeedStaticFan, 8217, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMaximumSpeedStaticFan, 8217, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMinimumTemperatureStaticFan, 8217, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMaximumTemperatureStaticFan, 8217, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMinimumSpeedOptionalFan, 8217, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMaximumSpeedOptionalFan, 8217, 7);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMinimumTemperatureOptionalFan, 8217, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlMaximumTemperatureOptionalFan, 8217, 9);
            TemplateList.Add(item);

            // The two temperature offsets take 10 and 11. The sequence then jumps to 13, because
            // 12 is not part of this group's set.
            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlCaseTemperatureOffset, 8217, 10);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlPcbTemperatureOffset, 8217, 11);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlActualSpeedStaticFan, 8217, 13);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlActualSpeedOptionalFan, 8217, 14);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlActualTemperatureInputAllDeviceFans, 8217, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlHmiTemperatureOffset, 8217, 16);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlExternalFanFrequency, 8217, 17);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.DeviceFanControl, EFunctionObject.FanControlOutputShuntTemperatureOffset, 8217, 18);
            TemplateList.Add(item);

            // The application logic (010) asks for these objects under the FanControl group.
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedMinimumFanStatic, 8217, 2);
            TemplateList.Add(item);
            // Each FanControl entry mirrors a DeviceFanControl entry by number. For example,
            // 8217/10 is FanControlCaseTemperatureOffset above and TemperatureOffsetSensor1 here.
            // Renumbering an object means changing both sets to keep them matching.
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedMaximumFanStatic, 8217, 3);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanTemperatureMinimumFanStatic, 8217, 4);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanTemperatureMaximumFanStatic, 8217, 5);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedMinimumFanOptional, 8217, 6);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedMaximumFanOptional, 8217, 7);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanTemperatureMinimumFanOptional, 8217, 8);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanTemperatureMaximumFanOptional, 8217, 9);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.TemperatureOffsetSensor1, 8217, 10);
            TemplateList.Add(item);
            // TemperatureOffsetSensor2 pairs with FanControlPcbTemperatureOffset at 8217/11,
            // completing the two limits-and-offsets runs before the gap at 12.
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.TemperatureOffsetSensor2, 8217, 11);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedActualSpeedFanStatic, 8217, 13);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanSpeedActualSpeedFanOptional, 8217, 14);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.TemperatureInputAllFans, 8217, 15);
            TemplateList.Add(item);
            // TemperatureOffsetHMI pairs with FanControlHmiTemperatureOffset at 16, and
            // FanFrequencyExternalFan with FanControlExternalFanFrequency at 17.
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.TemperatureOffsetHMI, 8217, 16);
            TemplateList.Add(item);
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.FanFrequencyExternalFan, 8217, 17);
            TemplateList.Add(item);
            // Pairs with FanControlOutputShuntTemperatureOffset at 8217/18. This set has Sensor1,
            // Sensor2 and Sensor4 entries but no Sensor3 entry.
            item = new DeviceObjectItemMapper(EFunctionsGroups.FanControl, EFunctionObject.TemperatureOffsetSensor4, 8217, 18);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Adds one entry at 8217/12, the one number in 2 to 18 that both fan-control sets leave
        /// out. It goes under the separate SystemFanControl group.
        /// </summary>
        private void BuildSystemFanControl()
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.SystemFanControl, EFunctionObject.FanControlActualTemperatureInputAllSystemFans, 8217, 12);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Adds eight water valve entries on group index 8218, numbered 2 to 9 with no gaps.
        /// Numbers 0 and 1 of that index get no entry, the same as with 8217.
        /// </summary>
        private void BuildWaterValveControl()
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveEnable, 8218, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValvePullStrength, 8218, 3);
            TemplateList.Add(item);

            // The four voltage-and-temperature combinations take 4 to 7. On and off voltage at on
            // temperature come first, then the same pair at off temperature.
            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveOnVoltageOnTemperature, 8218, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveOffVoltageOnTemperature, 8218, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveOnVoltageOffTemperature, 8218, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveOffVoltageOffTemperature, 8218, 7);
            TemplateList.Add(item);
            
            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveMinimumOnTime, 8218, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.WaterValveControl, EFunctionObject.WaterValveAvailable, 8218, 9);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Adds eleven entries under 8199, with non-consecutive numbers: 2, 4, 6, then 8 to 12,
        /// then 15 to 17. Numbers 3, 5, 7, 13 and 14 get no entry here, so a new object added to
        /// this group must not reuse a listed number.
        /// </summary>
        private void BuildFirmwareVersions()
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.FirmwareVersion, 8199, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.DspFirmwareVersion, 8199, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.FpgaFirmwareVersion, 8199, 6);
            TemplateList.Add(item);

            // From 8 onward the numbers are consecutive up to BootloaderVersion at 12.
            // FirmwareVersion, DspFirmwareVersion and FpgaFirmwareVersion each sit two apart, at
            // 2, 4 and 6.
            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.HardwareIdentification, 8199, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.HardwareVariant, 8199, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.ObjectDirectoryVersion, 8199, 10);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.SerialNumber, 8199, 11);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.BootloaderVersion, 8199, 12);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.PruFirmwareVersion, 8199, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.FunctionGeneratorVersion, 8199, 16);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFirmwareVersions, EFunctionObject.MultiUnitHighLevelProtocolVersion, 8199, 17);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Unlike the other builders, each manufacturer entry gets its own group index (4104, 4105,
        /// 4106) and uses 0 as the second number. Each functions group is also named like its
        /// function object, so each of these three groups holds exactly one entry.
        /// </summary>
        private void BuildManufacturerInformation()
        {
            DeviceObjectItemMapper item =  new DeviceObjectItemMapper(EFunctionsGroups.ManufacturerDeviceName, EFunctionObject.ManufacturerDeviceName, 4104, 0);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ManufacturerHardwareVersion, EFunctionObject.ManufacturerHardwareVersion, 4105, 0);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(EFunctionsGroups.ManufacturerSoftwareVersion, EFunctionObject.ManufacturerSoftwareVersion, 4106, 0);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Builds 15 adjustment groups through three helpers. Seven general inputs get 6 entries
        /// each (42), four analog inputs 17 each (68) and four analog outputs 16 each (64), for 174
        /// entries in total.
        /// </summary>
        private void BuildControllerBoardAdjustment()
        {
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.DcLoadVoltageAdjustment, 8448);
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.DcLoadCurrentAdjustment, 8449);
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.SenseVoltageAdjustment, 8450);
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.DcLoadPlusVoltageAdjustment, 8451);
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.DcLoadMinusVoltageAdjustment, 8452);
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.HighCapVoltageAdjustment, 8453);
            // DcLoadHigGainCurrentAdjustment uses 8460, past the analog input indices 8456 to
            // 8459. The general-input indices are therefore not one contiguous run: 8448 to 8453,
            // then 8460.
            BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups.DcLoadHigGainCurrentAdjustment, 8460);

            BuildControllerBoardAnalogInputAdjustment(EFunctionsGroups.AnalogInput1Adjustment, 8456);
            BuildControllerBoardAnalogInputAdjustment(EFunctionsGroups.AnalogInput2Adjustment, 8457);
            BuildControllerBoardAnalogInputAdjustment(EFunctionsGroups.AnalogInput3Adjustment, 8458);
            BuildControllerBoardAnalogInputAdjustment(EFunctionsGroups.AnalogInput4Adjustment, 8459);

            BuildControllerBoardAnalogOutputAdjustment(EFunctionsGroups.AnalogOutput1Adjustment, 8480);
            BuildControllerBoardAnalogOutputAdjustment(EFunctionsGroups.AnalogOutput2Adjustment, 8481);
            BuildControllerBoardAnalogOutputAdjustment(EFunctionsGroups.AnalogOutput3Adjustment, 8482);
            BuildControllerBoardAnalogOutputAdjustment(EFunctionsGroups.AnalogOutput4Adjustment, 8483);
        }

        /// <summary>
        /// Appends six entries to the given group index, numbered 2 to 7 in the order the
        /// constructor calls appear. The group and index are used as passed. Calling it twice with
        /// the same pair adds every entry twice, which is why the analog-input helper calls it only
        /// once per group.
        /// </summary>
        private void BuildControllerBoardGeneralInputAdjustment(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
        {
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentRawValue, objectGroupIndex, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentFilterBandWidth, objectGroupIndex, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffset, objectGroupIndex, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGain, objectGroupIndex, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOutput, objectGroupIndex, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentFilteredOutput, objectGroupIndex, 7);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Starts with the six general-input entries (2 to 7), then adds ten offset-and-gain
        /// entries at 8 to 17 and one FilterBandWidth entry. For AnalogInput1Adjustment at 8456
        /// that gives 17 entries, with 8456/3 present twice.
        /// </summary>
        private void BuildControllerBoardAnalogInputAdjustment(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
        {
            BuildControllerBoardGeneralInputAdjustment(functionsGroup, objectGroupIndex);

            // Offsets and gains alternate by range: even numbers hold an offset and the next odd
            // number holds the gain for the same range. For example, Bipolar10V24 uses 8 and 9,
            // and Unipolar5V12 uses 16 and 17. That makes five ranges: three bipolar and two
            // unipolar.
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar10V24, objectGroupIndex, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar10V24, objectGroupIndex, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar5V12, objectGroupIndex, 10);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar5V12, objectGroupIndex, 11);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar2V56, objectGroupIndex, 12);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar2V56, objectGroupIndex, 13);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeUnipolar10V24, objectGroupIndex, 14);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeUnipolar10V24, objectGroupIndex, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeUnipolar5V12, objectGroupIndex, 16);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeUnipolar5V12, objectGroupIndex, 17);
            TemplateList.Add(item);

            // The names the application logic (010) asks for in this group.
            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.FilterBandWidth, objectGroupIndex, 3);
            // The entry just built repeats number 3, which AdjustmentFilterBandWidth already holds
            // from the general-input helper. Both function objects thus carry the same index and
            // number within each analog input group.
            TemplateList.Add(item);
        }

        /// <summary>
        /// Does not reuse the general-input helper. Outputs number from 1 instead of 2, have no
        /// filter-bandwidth, output or filtered-output entries, and add a reference value at 4. Six
        /// ranges follow as offset-and-gain pairs from 5 to 16, with offsets on odd numbers, for
        /// example 5 and 6 for Bipolar10V8.
        /// </summary>
        private void BuildControllerBoardAnalogOutputAdjustment(EFunctionsGroups functionsGroup, ushort objectGroupIndex)
        {
            // AdjustmentRawValue sits at 1 here but at 2 on input groups. The same function object
            // therefore gets a different number depending on which helper built the group.
            // AdjustmentOffset (2 here, 4 there) and AdjustmentGain (3 here, 5 there) shift the
            // same way.
            DeviceObjectItemMapper item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentRawValue, objectGroupIndex, 1);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffset, objectGroupIndex, 2);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGain, objectGroupIndex, 3);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentReferenceValue, objectGroupIndex, 4);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar10V8, objectGroupIndex, 5);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar10V8, objectGroupIndex, 6);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar10V, objectGroupIndex, 7);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar10V, objectGroupIndex, 8);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeBipolar5V, objectGroupIndex, 9);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeBipolar5V, objectGroupIndex, 10);
            TemplateList.Add(item);

            // The unipolar pairs mirror the bipolar ones in the same range order (10V8, 10V, 5V):
            // offsets at 11, 13 and 15 and gains at 12, 14 and 16.
            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeUnipolar10V8, objectGroupIndex, 11);
            TemplateList.Add(item);

            // AdjustmentGainRangeUniUnipolar10V8 is the gain partner of
            // AdjustmentOffsetRangeUnipolar10V8 at 11, so it takes the next number, 12.
            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeUniUnipolar10V8, objectGroupIndex, 12);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeUnipolar10V, objectGroupIndex, 13);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeUnipolar10V, objectGroupIndex, 14);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentOffsetRangeUnipolar5V, objectGroupIndex, 15);
            TemplateList.Add(item);

            item = new DeviceObjectItemMapper(functionsGroup, EFunctionObject.AdjustmentGainRangeUnipolar5V, objectGroupIndex, 16);
            TemplateList.Add(item);
        }
    }
}
