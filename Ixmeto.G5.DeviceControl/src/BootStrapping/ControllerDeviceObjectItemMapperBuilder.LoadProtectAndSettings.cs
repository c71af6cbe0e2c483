/*
 * Fills the builder's TemplateList with mapping templates for four function groups: load
 * protection, USB settings, real-time clock and function generator. Each private method builds
 * DeviceObjectItemMapper objects one by one and adds each to TemplateList as soon as it is built.
 * Every object pairs a group and a function object with two numbers. The first is a hexadecimal
 * value that every entry in a method shares. The second counts up from 1 with no gaps or repeats
 * within that method. The methods share no state except TemplateList and none of them calls
 * another.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    /// <summary>
    /// Builder class for ControllerDeviceObjectItemMapper.
    /// </summary>
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        #region private

        /// <summary>
        /// Build Load Protect
        /// </summary>
        private void BuildLoadProtect()
        {
            // All 37 load protection entries share one hexadecimal value, and the last argument
            // gives each entry's position under it, running 1 to 37. A new entry would take 38 to
            // keep the numbering unbroken, and reusing a number would give two function objects
            // the same pair of values.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMaximumVoltageObservation, 0x2025, 1);
            // Adding the object straight after building it lets the one local mapper be reused for
            // the next entry. Assigning a new object to the local only changes the local, so the
            // object already in TemplateList is not affected.
            this.TemplateList.Add(mapper);

            // Error level at 2 and error delay at 3 follow the enable flag at 1, so the error pair
            // of a block always sits just after its enable flag.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumVoltageErrorLevel, 0x2025, 2);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumVoltageErrorDelay, 0x2025, 3);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumVoltageWarningLevel, 0x2025, 4);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumVoltageWarningDelay, 0x2025, 5);
            this.TemplateList.Add(mapper);

            // Each observed quantity uses the same five-entry block: enable flag, error level,
            // error delay, warning level, warning delay. A block starts at 1 + 5 × its place in
            // the sequence. For example, minimum voltage is second in the sequence, place 1, so it
            // starts at 6.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMinimumVoltageObservation, 0x2025, 6);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumVoltageErrorLevel, 0x2025, 7);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumVoltageErrorDelay, 0x2025, 8);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumVoltageWarningLevel, 0x2025, 9);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumVoltageWarningDelay, 0x2025, 10);
            this.TemplateList.Add(mapper);

            // Maximum current is place 2, so it starts at 1 + 5 × 2 = 11 and covers 11 to 15.
            // Minimum current follows at 16 to 20.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMaximumCurrentObservation, 0x2025, 11);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumCurrentErrorLevel, 0x2025, 12);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumCurrentErrorDelay, 0x2025, 13);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumCurrentWarningLevel, 0x2025, 14);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumCurrentWarningDelay, 0x2025, 15);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMinimumCurrentObservation, 0x2025, 16);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumCurrentErrorLevel, 0x2025, 17);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumCurrentErrorDelay, 0x2025, 18);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumCurrentWarningLevel, 0x2025, 19);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumCurrentWarningDelay, 0x2025, 20);
            this.TemplateList.Add(mapper);

            // Power blocks are places 4 and 5. Maximum power covers 21 to 25 and minimum power
            // covers 26 to 30, which closes the six five-entry blocks.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMaximumPowerObservation, 0x2025, 21);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumPowerErrorLevel, 0x2025, 22);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumPowerErrorDelay, 0x2025, 23);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumPowerWarningLevel, 0x2025, 24);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MaximumPowerWarningDelay, 0x2025, 25);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.EnableMinimumPowerObservation, 0x2025, 26);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumPowerErrorLevel, 0x2025, 27);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumPowerErrorDelay, 0x2025, 28);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumPowerWarningLevel, 0x2025, 29);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumPowerWarningDelay, 0x2025, 30);
            this.TemplateList.Add(mapper);

            // This entry sits at 31, after the six blocks, not beside the other minimum voltage
            // entries at 6 to 10. Its number comes from this position and not from its name, so
            // moving it into the voltage block would shift the numbers that follow.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.MinimumVoltageActivationDelay, 0x2025, 31);
            this.TemplateList.Add(mapper);

            // I2T entries take 32 to 37: an enable flag, the continuous current, then the error
            // limit and time and the warning limit and time. This keeps the enable, error, warning
            // order used in the blocks above.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TEnable, 0x2025, 32);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TContinuousCurrent, 0x2025, 33);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TCurrentErrorLimit, 0x2025, 34);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TCurrentErrorTime, 0x2025, 35);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TCurrentWarningLimit, 0x2025, 36);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.LoadProtect
                    , EFunctionObject.I2TCurrentWarningTime, 0x2025, 37);
            // This is the last load protection entry, at 37, which brings the group to 37 entries
            // in total.
            this.TemplateList.Add(mapper);

        }


        /// <summary>
        /// Build UsbSettings
        /// </summary>
        private void BuildUsbSettings()
        {
            // USB settings use their own shared hexadecimal value and eight positions. The baud
            // rate is at 1 and the seven error counters are at 2 to 8.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.BaudRate, 0x202B, 1);
            this.TemplateList.Add(mapper);

            // The total error count comes first among the counters, at 2. The six counters for
            // single error kinds follow it at 3 to 8.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.TotalErrorCount, 0x202B, 2);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.TimeoutErrorCount, 0x202B, 3);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.BreakErrorCount, 0x202B, 4);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.FramingErrorCount, 0x202B, 5);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.ParityErrorCount, 0x202B, 6);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.OverrunErrorCount, 0x202B, 7);
            this.TemplateList.Add(mapper);

            // The other error counter closes the group at 8.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.UsbSettings
                    , EFunctionObject.OtherErrorCount, 0x202B, 8);
            this.TemplateList.Add(mapper);

        }


        /// <summary>
        /// Build Real Time Clock
        /// </summary>
        private void BuildRealTimeClock()
        {
            // Real-time clock entries run 1 to 10 under their own shared value. The read entry and
            // the validity entry come first, the seven date and time fields sit at 3 to 9, and the
            // write entry is last at 10.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcRead, 0x202A, 1);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcIsValid, 0x202A, 2);
            this.TemplateList.Add(mapper);

            // Time fields go from the smallest unit to the largest: second 3, minute 4, hour 5,
            // day 6, month 7, year 8. Day of week comes after them at 9.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcSecond, 0x202A, 3);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcMinute, 0x202A, 4);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcHour, 0x202A, 5);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcDay, 0x202A, 6);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcMonth, 0x202A, 7);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcYear, 0x202A, 8);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcDayOfWeek, 0x202A, 9);
            this.TemplateList.Add(mapper);

            // The write entry takes the last position, 10, after every field, so read and write
            // surround the fields at both ends of the numbering.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.RealTimeClock
                    , EFunctionObject.RtcWrite, 0x202A, 10);
            this.TemplateList.Add(mapper);

        }



        /// <summary>
        /// Build FunctionGeneratorManage
        /// </summary>
        private void BuildFunctionGeneratorManage()
        {
            // The method is named for function generator management, but its entries are filed
            // under the FunctionGenerator group. They use their own shared hexadecimal value and
            // positions 1 to 12.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.SequenceNumber, 0x2061, 1);
            this.TemplateList.Add(mapper);

            // Sequence name at 2 and time stamp at 3 follow the sequence number at 1, which gives
            // the three descriptors of a sequence the first three positions.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.SequenceName, 0x2061, 2);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.SequenceTimeStamp, 0x2061, 3);
            this.TemplateList.Add(mapper);

            // The entries for storing a sequence, the auto-load sequence number, deleting a
            // sequence and loading a sequence take 4 to 7. They sit between the descriptors and
            // the header entries.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.StoreSequence, 0x2061, 4);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.AutoLoadSequenceNumber, 0x2061, 5);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.DeleteSequence, 0x2061, 6);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.LoadSequence, 0x2061, 7);
            this.TemplateList.Add(mapper);

            // The first and next sequence header entries are neighbours at 8 and 9. The number of
            // sequences follows at 10 and the header size at 11.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.FirstSequenceHeader, 0x2061, 8);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.NextSequenceHeader, 0x2061, 9);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.NumberOfSequences, 0x2061, 10);
            this.TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.SequenceHeaderSize, 0x2061, 11);
            this.TemplateList.Add(mapper);

            // The sequence version ends the group at 12, making 12 function generator entries in
            // total.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator
                    , EFunctionObject.SequenceVersion, 0x2061, 12);
            this.TemplateList.Add(mapper);

        }





        #endregion
    }
}
