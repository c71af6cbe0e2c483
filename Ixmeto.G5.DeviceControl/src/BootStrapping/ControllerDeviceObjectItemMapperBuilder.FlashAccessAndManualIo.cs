/*
 * Fills the builder's shared TemplateList with DeviceObjectItemMapper entries. Each entry ties a
 * function group and a function object to a device object index (a ushort) and a subindex (a
 * byte). Flash access and manual control are added by flat methods. The analog, digital and relay
 * channels use a parameterless method that calls a per-channel overload once per channel, passing
 * a group value and an index whose last hex digit is the channel number. Every method only
 * appends, so entries land in call order, nothing is checked for repeats, and running every Build
 * method here once adds 203 entries.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        /// <summary>
        /// Appends 24 mappers to the ControllerBoardFlashAccess group, all on the one index
        /// EnumObjCanList.EObj2210 cast to ushort, so they differ only in subindex and function
        /// object. The first 19 take their subindex from EnumObj2210 members SubIndex2 through
        /// SubIndex20, and the last five use the literals 21 to 25.
        /// </summary>
        private void BuildFlashAccess()
        {
            // Each entry follows the same two steps: build the mapper from group, function object,
            // index and subindex, then add it. The local variable is not read again, so only the
            // argument values matter, and reordering these blocks changes only where entries sit
            // in TemplateList.
            var templateFlashOrganization = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashOrganization, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex2);
            TemplateList.Add(templateFlashOrganization);

            // FlashSize, BlockSize and PageSize sit on consecutive EnumObj2210 members, SubIndex3
            // to SubIndex5, under the same EObj2210 index as FlashOrganization above.
            var templateFlashSize = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashSize, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex3);
            TemplateList.Add(templateFlashSize);

            var templateBlockSize = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.BlockSize, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex4);
            TemplateList.Add(templateBlockSize);

            var templatePageSize = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.PageSize, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex5);
            TemplateList.Add(templatePageSize);

            var templateStartAddress = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.StartAddress, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex6);
            TemplateList.Add(templateStartAddress);

            // EraseSection, ReadSection, WriteState, ResetPagePointer and WriteSection run in
            // member order from SubIndex7 to SubIndex11, so list position follows subindex order
            // through this stretch.
            var templateEraseSection = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.EraseSection, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex7);
            TemplateList.Add(templateEraseSection);

            var templateReadSection = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.ReadSection, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex8);
            TemplateList.Add(templateReadSection);

            var templateWriteState = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.WriteState, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex9);
            TemplateList.Add(templateWriteState);

            var templateResetPagePointer = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.ResetPagePointer, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex10);
            TemplateList.Add(templateResetPagePointer);

            var templateWriteSection = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.WriteSection, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex11);
            TemplateList.Add(templateWriteSection);

            // The boot loader, file system, factory firmware, firmware, factory FPGA design and
            // FPGA design offsets share EObj2210 and are told apart by subindex alone. A wrong
            // subindex here silently points one name at another name's item, because nothing in
            // this method compares entries.
            var templateBootLoaderOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.BootLoaderOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex12);
            TemplateList.Add(templateBootLoaderOffset);

            var templateFileSystemOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FileSystemOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex13);
            TemplateList.Add(templateFileSystemOffset);

            var templateFileSystemWriteAccess = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FileSystemWriteAccess, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex14);
            TemplateList.Add(templateFileSystemWriteAccess);

            var templateBootLoaderValidation = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.BootLoaderValidation, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex15);
            TemplateList.Add(templateBootLoaderValidation);

            var templateFactoryFirmwareOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FactoryFirmwareOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex16);
            TemplateList.Add(templateFactoryFirmwareOffset);

            var templateFirmwareOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FirmwareOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex17);
            TemplateList.Add(templateFirmwareOffset);

            var templateFactoryFpgaDesignOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FactoryFpgaDesignOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex18);
            TemplateList.Add(templateFactoryFpgaDesignOffset);

            var templateFpgaDesignOffset = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FpgaDesignOffset, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex19);
            TemplateList.Add(templateFpgaDesignOffset);

            // WriteBufferSize is the last entry whose subindex comes from EnumObj2210; every entry
            // after it uses a numeric literal instead.
            var templateWriteBufferSize = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.WriteBufferSize, (ushort)EnumObjCanList.EObj2210, (byte)EnumObj2210.SubIndex20);
            TemplateList.Add(templateWriteBufferSize);

            // The names the application logic (010) asks for in this group. The flash command interface has objects of its own.
            var templateFlashInterfaceVersion = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashInterfaceVersion, (ushort)EnumObjCanList.EObj2210, 21);
            TemplateList.Add(templateFlashInterfaceVersion);

            // The literal 22, like 21 above, is an int constant that C# converts to byte
            // implicitly, which compiles only for constants from 0 to 255. A value such as 256
            // would fail to build rather than wrap.
            var templateFlashCommand = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashCommand, (ushort)EnumObjCanList.EObj2210, 22);
            TemplateList.Add(templateFlashCommand);

            var templateFlashState = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashState, (ushort)EnumObjCanList.EObj2210, 23);
            TemplateList.Add(templateFlashState);

            var templateFlashReadDataSize = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashReadDataSize, (ushort)EnumObjCanList.EObj2210, 24);
            TemplateList.Add(templateFlashReadDataSize);

            // FlashReturnCode on 25 closes the group at 24 entries. A new flash entry needs a
            // subindex not already used on EObj2210 if it is to address a distinct item, since a
            // repeat would be accepted without complaint.
            var templateFlashReturnCode = new DeviceObjectItemMapper(EFunctionsGroups.ControllerBoardFlashAccess, EFunctionObject.FlashReturnCode, (ushort)EnumObjCanList.EObj2210, 25);
            TemplateList.Add(templateFlashReturnCode);
        }

        /// <summary>
        /// Appends 23 mappers to the ManualControl group. Each call passes the literal index 0x2050
        /// cast to ushort and a subindex from EnumObj2030, SubIndex2 through SubIndex24, cast to
        /// byte. The index is written out in every call rather than held in one variable, so
        /// changing it means editing all 23 calls.
        /// </summary>
        private void BuildManualControl()
        {
            // The analog entries come as an enable followed by four numbered channels, first for
            // outputs on SubIndex2 to SubIndex6, then for inputs on SubIndex7 to SubIndex11.
            var templateManualControlAnalogOutputsEnable = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogOutputsEnable, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex2);
            TemplateList.Add(templateManualControlAnalogOutputsEnable);

            var templateManualControlAnalogOutput1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogOutput1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex3);
            TemplateList.Add(templateManualControlAnalogOutput1);

            var templateManualControlAnalogOutput2 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogOutput2, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex4);
            TemplateList.Add(templateManualControlAnalogOutput2);

            var templateManualControlAnalogOutput3 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogOutput3, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex5);
            TemplateList.Add(templateManualControlAnalogOutput3);

            var templateManualControlAnalogOutput4 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogOutput4, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex6);
            TemplateList.Add(templateManualControlAnalogOutput4);

            var templateManualControlAnalogInputsEnable = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogInputsEnable, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex7);
            TemplateList.Add(templateManualControlAnalogInputsEnable);

            var templateManualControlAnalogInput1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogInput1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex8);
            TemplateList.Add(templateManualControlAnalogInput1);

            var templateManualControlAnalogInput2 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogInput2, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex9);
            TemplateList.Add(templateManualControlAnalogInput2);

            var templateManualControlAnalogInput3 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogInput3, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex10);
            TemplateList.Add(templateManualControlAnalogInput3);

            var templateManualControlAnalogInput4 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlAnalogInput4, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex11);
            TemplateList.Add(templateManualControlAnalogInput4);

            // Digital outputs and then digital inputs each get four Group1 entries, in the order
            // control enable, control disable, set values and clear values, on SubIndex12 to
            // SubIndex19.
            var templateManualControlDigitalOutputsControlEnableGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalOutputsControlEnableGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex12);
            TemplateList.Add(templateManualControlDigitalOutputsControlEnableGroup1);

            var templateManualControlDigitalOutputsControlDisableGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalOutputsControlDisableGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex13);
            TemplateList.Add(templateManualControlDigitalOutputsControlDisableGroup1);

            var templateManualControlDigitalOutputsSetValuesGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalOutputsSetValuesGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex14);
            TemplateList.Add(templateManualControlDigitalOutputsSetValuesGroup1);

            var templateManualControlDigitalOutputsClearValuesGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalOutputsClearValuesGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex15);
            TemplateList.Add(templateManualControlDigitalOutputsClearValuesGroup1);

            var templateManualControlDigitalInputsControlEnableGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalInputsControlEnableGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex16);
            TemplateList.Add(templateManualControlDigitalInputsControlEnableGroup1);

            var templateManualControlDigitalInputsControlDisableGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalInputsControlDisableGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex17);
            TemplateList.Add(templateManualControlDigitalInputsControlDisableGroup1);

            var templateManualControlDigitalInputsSetValuesGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalInputsSetValuesGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex18);
            TemplateList.Add(templateManualControlDigitalInputsSetValuesGroup1);

            var templateManualControlDigitalInputsClearValuesGroup1 = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlDigitalInputsClearValuesGroup1, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex19);
            TemplateList.Add(templateManualControlDigitalInputsClearValuesGroup1);

            // The fan entries come as an enable and speed pair, first for the fan and then for the
            // optional fan, on SubIndex20 to SubIndex23.
            var templateManualControlFanEnable = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlFanEnable, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex20);
            TemplateList.Add(templateManualControlFanEnable);

            var templateManualControlFanSpeed = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlFanSpeed, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex21);
            TemplateList.Add(templateManualControlFanSpeed);

            var templateManualControlOptionalFanEnable = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlOptionalFanEnable, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex22);
            TemplateList.Add(templateManualControlOptionalFanEnable);

            var templateManualControlOptionalFanSpeed = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlOptionalFanSpeed, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex23);
            TemplateList.Add(templateManualControlOptionalFanSpeed);

            // WatervalveSelect on SubIndex24 is the last manual control entry and the highest
            // EnumObj2030 member used here.
            var templateManualControlWatervalveSelect = new DeviceObjectItemMapper(EFunctionsGroups.ManualControl,
                EFunctionObject.ManualControlWatervalveSelect, (ushort)0x2050,
                (byte)EnumObj2030.SubIndex24);
            TemplateList.Add(templateManualControlWatervalveSelect);
        }

        /// <summary>
        /// Calls the per-channel overload for AnalogOutput1 to AnalogOutput4 on indices 0x20F1 to
        /// 0x20F4. Each call adds 7 mappers, 28 in all. A further channel needs only a new group
        /// value and index here; the overload itself stays unchanged.
        /// </summary>
        private void BuildAnalogOutputs()
        {
            BuildAnalogOutputs(EFunctionsGroups.AnalogOutput1, (ushort)0x20F1);
            BuildAnalogOutputs(EFunctionsGroups.AnalogOutput2, (ushort)0x20F2);
            BuildAnalogOutputs(EFunctionsGroups.AnalogOutput3, (ushort)0x20F3);
            BuildAnalogOutputs(EFunctionsGroups.AnalogOutput4, (ushort)0x20F4);
        }

        /// <summary>
        /// Builds one analog output channel by applying the same subindices from EnumObj2101 to
        /// whatever index the caller passes, so channels differ only in index and group. For
        /// example, for AnalogOutput3 the caller passes 0x20F3, and AnalogOutputActualVoltage lands
        /// at 0x20F3 with SubIndex7.
        /// </summary>
        private void BuildAnalogOutputs(EFunctionsGroups functionGroup, ushort objectGroupIndex)
        {
            var templateAnalogOutputVoltageRange = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputVoltageRange,
                objectGroupIndex, (byte)EnumObj2101.SubIndex2);
            TemplateList.Add(templateAnalogOutputVoltageRange);

            var templateAnalogOutputFunction = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputFunction,
                objectGroupIndex, (byte)EnumObj2101.SubIndex3);
            TemplateList.Add(templateAnalogOutputFunction);

            // The normalized voltage takes SubIndex4, after voltage range and function. The analog
            // input overload puts its normalized voltage first instead, so the two channel kinds
            // do not share subindex positions.
            var templateAnalogOutputNormalizedVoltage = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputNormalizedVoltage,
                objectGroupIndex, (byte)EnumObj2101.SubIndex4);
            TemplateList.Add(templateAnalogOutputNormalizedVoltage);

            var templateAnalogOutputUserDefinedValue = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputUserDefinedValue,
                objectGroupIndex, (byte)EnumObj2101.SubIndex5);
            TemplateList.Add(templateAnalogOutputUserDefinedValue);

            // AnalogOutputUserLevel uses SubIndex6, the same address given to the UserLevel entry
            // at the end of this method. If this subindex changes, that one must change with it,
            // or the two names will address different items.
            var templateAnalogOutputUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputUserLevel,
                objectGroupIndex, (byte)EnumObj2101.SubIndex6);
            TemplateList.Add(templateAnalogOutputUserLevel);

            var templateAnalogOutputActualVoltage = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogOutputActualVoltage,
                objectGroupIndex, (byte)EnumObj2101.SubIndex7);
            TemplateList.Add(templateAnalogOutputActualVoltage);

            // The names the application logic (010) asks for in this group. Its user level is this channel's AnalogOutputUserLevel.
            var templateUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.UserLevel,
                objectGroupIndex, (byte)EnumObj2101.SubIndex6);
            // The UserLevel entry is added after the six AnalogOutput entries, so each channel
            // contributes seven entries, two of which share its index and SubIndex6.
            TemplateList.Add(templateUserLevel);
        }

        /// <summary>
        /// Calls the analog input overload for AnalogInput1 to AnalogInput4 on indices 0x20E1 to
        /// 0x20E4. Each call adds 5 mappers, 20 in all.
        /// </summary>
        private void BuildAnalogInputs()
        {
            BuildAnalogInputs(EFunctionsGroups.AnalogInput1, (ushort)0x20E1);
            BuildAnalogInputs(EFunctionsGroups.AnalogInput2, (ushort)0x20E2);
            BuildAnalogInputs(EFunctionsGroups.AnalogInput3, (ushort)0x20E3);
            BuildAnalogInputs(EFunctionsGroups.AnalogInput4, (ushort)0x20E4);
        }

        /// <summary>
        /// Adds five analog input entries on the given index, using EnumObj2001 members SubIndex2
        /// to SubIndex6. For example, AnalogInput2 passes 0x20E2, so AnalogInputActualVoltage lands
        /// at 0x20E2 with SubIndex6.
        /// </summary>
        private void BuildAnalogInputs(EFunctionsGroups functionGroup, ushort objectGroupIndex)
        {
            var templateAnalogInputNormalizedVoltage = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogInputNormalizedVoltage,
                objectGroupIndex, (byte)EnumObj2001.SubIndex2);
            TemplateList.Add(templateAnalogInputNormalizedVoltage);

            var templateAnalogInputVoltageRange = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogInputVoltageRange,
                objectGroupIndex, (byte)EnumObj2001.SubIndex3);
            TemplateList.Add(templateAnalogInputVoltageRange);

            var templateAnalogInputFunction = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogInputFunction,
                objectGroupIndex, (byte)EnumObj2001.SubIndex4);
            TemplateList.Add(templateAnalogInputFunction);


            // AnalogInputUserLevel on SubIndex5 is the one user-level entry an analog input
            // channel gets; the output overload adds a second name for its user level.
            var templateAnalogInputUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogInputUserLevel,
                objectGroupIndex, (byte)EnumObj2001.SubIndex5);
            TemplateList.Add(templateAnalogInputUserLevel);

            var templateAnalogInputActualVoltage = new DeviceObjectItemMapper(functionGroup, EFunctionObject.AnalogInputActualVoltage,
                objectGroupIndex, (byte)EnumObj2001.SubIndex6);
            TemplateList.Add(templateAnalogInputActualVoltage);
        }
        /// <summary>
        /// Calls the digital output overload for six channels on 0x20D1 to 0x20D6. Each call adds
        /// eight mappers, 48 in all.
        /// </summary>
        private void BuildDigitalOutputs()
        {
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput1, (ushort)0x20D1);
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput2, (ushort)0x20D2);
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput3, (ushort)0x20D3);
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput4, (ushort)0x20D4);
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput5, (ushort)0x20D5);
            BuildDigitalOutputs(EFunctionsGroups.DigitalOutput6, (ushort)0x20D6);
        }

        /// <summary>
        /// Adds eight entries for one digital output on the given index, using EnumObj2011 members
        /// SubIndex2 to SubIndex9 in list order. For example, DigitalOutput6 passes 0x20D6, so
        /// DigitalOutputPinLevel lands at 0x20D6 with SubIndex9.
        /// </summary>
        private void BuildDigitalOutputs(EFunctionsGroups functionGroup, ushort objectGroupIndex)
        {
            var templateDigitalOutputState = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputState,
                objectGroupIndex, (byte)EnumObj2011.SubIndex2);
            TemplateList.Add(templateDigitalOutputState);

            var templateDigitalOutputDirection = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputDirection,
                 objectGroupIndex, (byte)EnumObj2011.SubIndex3);
            TemplateList.Add(templateDigitalOutputDirection);

            var templateDigitalOutputFunction = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputFunction,
                objectGroupIndex, (byte)EnumObj2011.SubIndex4);
            TemplateList.Add(templateDigitalOutputFunction);

            var templateDigitalOutputPolarity = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputPolarity,
                objectGroupIndex, (byte)EnumObj2011.SubIndex5);
            TemplateList.Add(templateDigitalOutputPolarity);

            // The customer function-change flag sits on SubIndex6, between polarity and the
            // user-defined value, as its own entry per channel.
            var templateDigitalOutputCustomerFunctionChangeAllowed = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputCustomerFunctionChangeAllowed,
                objectGroupIndex, (byte)EnumObj2011.SubIndex6);
            TemplateList.Add(templateDigitalOutputCustomerFunctionChangeAllowed);

            var templateDigitalOutputUserDefinedValue = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputUserDefinedValue,
                objectGroupIndex, (byte)EnumObj2011.SubIndex7);
            TemplateList.Add(templateDigitalOutputUserDefinedValue);

            var templateDigitalOutputUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputUserLevel,
                objectGroupIndex, (byte)EnumObj2011.SubIndex8);
            TemplateList.Add(templateDigitalOutputUserLevel);

            var templateDigitalOutputPinLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalOutputPinLevel,
                objectGroupIndex, (byte)EnumObj2011.SubIndex9);
            TemplateList.Add(templateDigitalOutputPinLevel);
        }

        /// <summary>
        /// Calls the digital input overload for six channels on 0x20C1 to 0x20C6. Each call adds
        /// six mappers, 36 in all.
        /// </summary>
        private void BuildDigitalInputs()
        {
            BuildDigitalInputs(EFunctionsGroups.DigitalInput1, (ushort)0x20C1);
            BuildDigitalInputs(EFunctionsGroups.DigitalInput2, (ushort)0x20C2);
            BuildDigitalInputs(EFunctionsGroups.DigitalInput3, (ushort)0x20C3);
            BuildDigitalInputs(EFunctionsGroups.DigitalInput4, (ushort)0x20C4);
            BuildDigitalInputs(EFunctionsGroups.DigitalInput5, (ushort)0x20C5);
            BuildDigitalInputs(EFunctionsGroups.DigitalInput6, (ushort)0x20C6);
        }

        /// <summary>
        /// Adds six entries for one digital input, using EnumObj2005 members SubIndex2 to
        /// SubIndex7. The raw state on SubIndex2 and the state on SubIndex5 are mapped as separate
        /// items at different subindices.
        /// </summary>
        private void BuildDigitalInputs(EFunctionsGroups functionGroup, ushort objectGroupIndex)
        {
            var templateRawState = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputRawState,
                objectGroupIndex, (byte)EnumObj2005.SubIndex2);
            TemplateList.Add(templateRawState);

            var templateFunction = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputFunction,
                objectGroupIndex, (byte)EnumObj2005.SubIndex3);
            TemplateList.Add(templateFunction);

            var templatePolarity = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputPolarity,
                objectGroupIndex, (byte)EnumObj2005.SubIndex4);
            TemplateList.Add(templatePolarity);



            // DigitalInputState takes SubIndex5, after function and polarity, and is distinct from
            // the raw state added first in this method.
            var templateDigitalInputState = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputState,
                objectGroupIndex, (byte)EnumObj2005.SubIndex5);
            TemplateList.Add(templateDigitalInputState);

            var templateDigitalOutputUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputUserLevel,
                objectGroupIndex, (byte)EnumObj2005.SubIndex6);
            TemplateList.Add(templateDigitalOutputUserLevel);

            // The pin level on SubIndex7 is the last entry for a digital input channel, so each
            // input channel ends with it in TemplateList.
            var templateDigitalInputPinLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.DigitalInputPinLevel,
                objectGroupIndex, (byte)EnumObj2005.SubIndex7);
            TemplateList.Add(templateDigitalInputPinLevel);
        }

        /// <summary>
        /// Calls the relay overload for RelayOutput1 to RelayOutput3 on 0x20B1 to 0x20B3. Each call
        /// adds eight mappers, 24 in all.
        /// </summary>
        private void BuildDigitalRelayOutputs()
        {
            BuildDigitalRelayOutputs(EFunctionsGroups.RelayOutput1, (ushort)0x20B1);
            BuildDigitalRelayOutputs(EFunctionsGroups.RelayOutput2, (ushort)0x20B2);
            BuildDigitalRelayOutputs(EFunctionsGroups.RelayOutput3, (ushort)0x20B3);
        }

        /// <summary>
        /// Adds eight entries per relay on the given index: seven from EnumObj2201 members
        /// SubIndex2 to SubIndex8, and one with the literal subindex 9. For example, RelayOutput2
        /// passes 0x20B2, so RelayOutputNormallyOpenContactState lands at 0x20B2 with SubIndex8,
        /// and RelayUserDefinedStateEnable at 0x20B2 with 9.
        /// </summary>
        private void BuildDigitalRelayOutputs(EFunctionsGroups functionGroup, ushort objectGroupIndex)
        {
            var templateRelayOutputState = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputState,
                objectGroupIndex, (byte)EnumObj2201.SubIndex2);
            TemplateList.Add(templateRelayOutputState);

            var templateRelayOutputFunction = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputFunction,
                 objectGroupIndex, (byte)EnumObj2201.SubIndex3);
            TemplateList.Add(templateRelayOutputFunction);


            var templateRelayOutputPolarity = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputPolarity,
                objectGroupIndex, (byte)EnumObj2201.SubIndex4);
            TemplateList.Add(templateRelayOutputPolarity);

            var templateRelayOutputCustomerFunctionChangeAllowed = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputCustomerFunctionChangeAllowed,
                objectGroupIndex, (byte)EnumObj2201.SubIndex5);
            TemplateList.Add(templateRelayOutputCustomerFunctionChangeAllowed);

            // The user-defined value on SubIndex6 and the user-defined state enable added last are
            // separate entries on different subindices, so each can be changed without the other.
            var templateRelayOutputUserDefinedValue = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputUserDefinedValue,
                objectGroupIndex, (byte)EnumObj2201.SubIndex6);
            TemplateList.Add(templateRelayOutputUserDefinedValue);

            var templateDigitalOutputUserLevel = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputUserLevel,
                objectGroupIndex, (byte)EnumObj2201.SubIndex7);
            TemplateList.Add(templateDigitalOutputUserLevel);

            var templateRelayOutputNormallyOpenContactState = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayOutputNormallyOpenContactState,
                objectGroupIndex, (byte)EnumObj2201.SubIndex8);
            TemplateList.Add(templateRelayOutputNormallyOpenContactState);

            // The names the application logic (010) asks for in this group. The user-defined state enable is an object of its own.
            var templateRelayUserDefinedStateEnable = new DeviceObjectItemMapper(functionGroup, EFunctionObject.RelayUserDefinedStateEnable,
                objectGroupIndex, 9);
            // The literal 9 converts to byte implicitly as a constant, like the flash literals.
            // Because this entry sits in the per-channel overload, every relay channel gets it.
            TemplateList.Add(templateRelayUserDefinedStateEnable);
        }


    }
}
