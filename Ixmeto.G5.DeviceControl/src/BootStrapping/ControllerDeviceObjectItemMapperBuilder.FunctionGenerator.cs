/*
 * Fills the builder's shared TemplateList with fixed function-generator entries. Each
 * DeviceObjectItemMapper pairs a functions group and a function object with two numbers: the first
 * is the same for every entry in one method (8290 in BuildFunctionGeneratorCommon, 8291 in
 * BuildFunctionGeneratorFunction), and the second varies per entry. Both methods take no input and
 * return nothing. They only append to TemplateList, in source order. The common method adds each
 * of its number pairs twice, once per group, so the list holds two entries for every 8290 pair.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping
{
    public partial class ControllerDeviceObjectItemMapperBuilder
    {
        #region private member
        #region build

        /// <summary>
        /// Appends 30 entries, all with first number 8290: fifteen under FunctionGeneratorControl,
        /// then fifteen under FunctionGenerator that reuse the same second numbers (1, then 5
        /// through 18). Nothing is cleared or checked for existing entries first, so a second call
        /// adds another 30 entries beside the first set.
        /// </summary>
        private void BuildFunctionGeneratorCommon()
        {
            #region FunctionsGroups.FunctionGeneratorControl
            // The second numbers used with 8290 are 1 and then 5 to 18 without a gap; no entry for
            // 2, 3 or 4 is added here under either group.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorEnable, 8290, 1);
            // Add appends the freshly built mapper. The local variable is then reassigned to a new
            // instance for the next entry, so it only ever names the most recently added one.
            TemplateList.Add(mapper);       

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.SweepDelay, 8290, 5);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.SweepFunctionRepeatCount, 8290, 6);
            TemplateList.Add(mapper);

            // Within this group, entries are added in ascending order of the second number. The
            // FunctionGenerator block below repeats that order one for one.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.TriggerMode, 8290, 7);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.ManualTrigger, 8290, 8);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.Pause, 8290, 9);
            TemplateList.Add(mapper);

            // Under FunctionGeneratorControl the pair (8290, 10) is bound to TerminationBehaviour.
            // The second block binds the same pair to a different member,
            // SequenceTerminationBehavior.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.TerminationBehaviour, 8290, 10);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.Stop, 8290, 11);
            TemplateList.Add(mapper);

            // From 12 to 18 this group uses members that carry the FunctionGenerator prefix, such
            // as FunctionGeneratorLegacyState and FunctionGeneratorCycleTime.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorLegacyState, 8290, 12);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorCycleTime, 8290, 13);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorFunctionEnable, 8290, 14);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorState, 8290, 15);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorCommand, 8290, 16);
            TemplateList.Add(mapper);

            // MinimumFrequency and MaximumFrequency close both blocks at 17 and 18. A number added
            // to one group appears in the other only if it is added there too.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorMinimumFrequency, 8290, 17);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorControl, EFunctionObject.FunctionGeneratorMaximumFrequency, 8290, 18);
            TemplateList.Add(mapper);

            // The application logic (010) asks for these objects under the FunctionGenerator group.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.FunctionGeneratorEnable, 8290, 1);
            TemplateList.Add(mapper);
            // Each entry here copies the second number of the FunctionGeneratorControl entry at
            // the same position, for example SweepDelay is 5 in both. If the two groups are to
            // stay aligned, a change to one pair's number must be made in both blocks.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.SweepDelay, 8290, 5);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.SweepFunctionRepeatCount, 8290, 6);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.TriggerMode, 8290, 7);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.ManualTrigger, 8290, 8);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.Pause, 8290, 9);
            TemplateList.Add(mapper);
            // SequenceTerminationBehavior here and TerminationBehaviour in the control block are
            // two separate enum members tied to one pair (8290, 10). Renaming or moving either
            // affects only its own group's entry.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.SequenceTerminationBehavior, 8290, 10);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.Stop, 8290, 11);
            TemplateList.Add(mapper);
            // From 12 to 18 this block uses the unprefixed members LegacyState, CycleTime,
            // FunctionEnable, State, Command, MinimumFrequency and MaximumFrequency. The control
            // block maps the same numbers to their prefixed counterparts.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.LegacyState, 8290, 12);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.CycleTime, 8290, 13);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.FunctionEnable, 8290, 14);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.State, 8290, 15);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.Command, 8290, 16);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.MinimumFrequency, 8290, 17);
            TemplateList.Add(mapper);
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGenerator, EFunctionObject.MaximumFrequency, 8290, 18);
            TemplateList.Add(mapper);

            #endregion
        }

        /// <summary>
        /// Appends 61 entries, all under FunctionGeneratorSequenceConfiguration with first number
        /// 8291, in ascending order of the second number. Unlike the common method, no pair is
        /// duplicated under a second group. The second numbers fall in runs: 1 to 9, 11 to 41, 48
        /// alone, 64 to 74, and 80 to 88. Calling the method twice appends the whole set again.
        /// </summary>
        private void BuildFunctionGeneratorFunction()
        {
            #region FunctionsGroups.FunctionGeneratorSequenceConfiguration
            // FunctionSelect at 1 opens the run up to 9, which also covers BasicWaveform,
            // BasicFunctionRepeatCount, Amplitude, Offset, Symmetry, Frequency and the two
            // ExponentialEnvelope members.
            DeviceObjectItemMapper mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FunctionSelect, 
                8291, 1);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.BasicWaveform, 8291, 2);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.BasicFunctionRepeatCount,
                8291, 3);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.Amplitude, 8291, 4);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.Offset,
                8291, 5);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.Symmetry,
                8291, 6);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.Frequency, 
                8291, 7);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ExponentialEnvelopeEnable,
                8291, 8);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ExponentialEnvelopeTime, 
                8291, 9);
            TemplateList.Add(mapper);

            // No entry for 10 is added under 8291. The sequence resumes at 11 with
            // RectifyAmplitudeEnable, followed by RampTime at 12.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RectifyAmplitudeEnable, 
                8291, 11);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RampTime,
                8291, 12);
            TemplateList.Add(mapper);

            // InputFilterCutOffFrequency, InputScale and InputFunction take 13 to 15, while
            // InputFilterEnable sits apart at 22. Members that share a name prefix are therefore
            // not always adjacent in number.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.InputFilterCutOffFrequency,
                8291, 13);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.InputScale, 
                8291, 14);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.InputFunction, 
                8291, 15);
            TemplateList.Add(mapper);

            // RemoveAllPoints, AddPoints, NumberOfSequencePoints, FirstPoints, NextPoints and
            // MaximumNumberOfSequencePoints occupy 16 to 21 in that order.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RemoveAllPoints, 
                8291, 16);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AddPoints,
                8291, 17);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.NumberOfSequencePoints,
                8291, 18);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FirstPoints,
                8291, 19);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.NextPoints,
                8291, 20);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.MaximumNumberOfSequencePoints,
                8291, 21);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.InputFilterEnable,
                8291, 22);
            TemplateList.Add(mapper);

            // The AapSas-prefixed members run without a gap from 23 to 31. AapSasIsMppValid is
            // added separately at 41, after the ramp entries.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasIrradiance, 
                8291, 23);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasTemperature, 
                8291, 24);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasMppVoltage, 
                8291, 25);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasMppCurrent,
                8291, 26);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasOpenCircuitVoltage,
                8291, 27);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasCloseCircuitCurrent, 
                8291, 28);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasSimulationModel, 
                8291, 29);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasCellTechnology, 
                8291, 30);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasCellTechnologyParameter,
                8291, 31);
            TemplateList.Add(mapper);


            // ActiveRamps is at 32. Four Actual…Ramp members follow at 33 to 36, then four
            // Remaining…RampTime members at 37 to 40 in the same order (Amplitude, Offset,
            // AapInputScaling, OutputTransition). So each Remaining entry's number is its Actual
            // entry's number plus 4; for example, ActualOffsetRamp at 34 pairs with
            // RemainingOffsetRampTime at 38.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ActiveRamps, 
                8291, 32);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ActualAmplitudeRamp, 
                8291, 33);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ActualOffsetRamp, 
                8291, 34);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ActualAapInputScalingRamp, 
                8291, 35);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.ActualOutputTransitionRamp, 
                8291, 36);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RemainingAmplitudeRampTime,
                8291, 37);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RemainingOffsetRampTime,
                8291, 38);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RemainingAapInputScalingRampTime,
                8291, 39);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.RemainingOutputTransitionRampTime,
                8291, 40);
            TemplateList.Add(mapper);

            // AapSasIsMppValid at 41 ends the unbroken run that started at 11.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.AapSasIsMppValid,
                8291, 41);
            TemplateList.Add(mapper);

            // SweepBlockTime stands alone at 48, after the AapSas validity entry at 41 and before
            // the frequency-sweep run that starts at 64.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.SweepBlockTime,
                8291, 48);
            TemplateList.Add(mapper);

            // Frequency-sweep entries take 64 to 74 and peak-sweep entries take 80 to 88. Their
            // first nine members follow the same order (Enable, StartValue, EndValue, Time,
            // NumberOfSweepPoints, PointDwellTime, Growth, RepeatBehaviour, then the Calculated
            // member). For those nine, each peak-sweep number is the frequency-sweep number plus
            // 16, e.g. 65 + 16 = 81 for the start values.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepEnable,
                8291, 64);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepStartValue,
                8291, 65);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepEndValue,
                8291, 66);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepTime,
                8291, 67);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepNumberOfSweepPoints,
                8291, 68);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepPointDwellTime,
                8291, 69);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepGrowth,
                8291, 70);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepRepeatBehaviour,
                8291, 71);
            TemplateList.Add(mapper);

            // FrequencySweepCalculatedFrequency at 72 lines up with PeakSweepCalculatedPeak at 88,
            // the ninth member of each run.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepCalculatedFrequency,
                8291, 72);
            TemplateList.Add(mapper);

            // FrequencySweepPointDwellPeriods and FrequencySweepDwellMode, at 73 and 74, have no
            // peak-sweep counterpart in this list. As a result the peak run has nine entries
            // against the frequency run's eleven.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepPointDwellPeriods,
                8291, 73);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.FrequencySweepDwellMode,
                8291, 74);
            TemplateList.Add(mapper);


            // PeakSweepEnable at 80 starts the last run, six numbers after the frequency-sweep run
            // ends at 74.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepEnable,
                8291, 80);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepStartValue,
                8291, 81);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepEndValue,
                8291, 82);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepTime,
                8291, 83);
            TemplateList.Add(mapper);

            // PeakSweepNumberOfSweepPoints at 84 matches FrequencySweepNumberOfSweepPoints at 68
            // under the plus-16 pattern.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepNumberOfSweepPoints,
                8291, 84);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepPointDwellTime,
                8291, 85);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepGrowth,
                8291, 86);
            TemplateList.Add(mapper);

            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepRepeatBehaviour,
                8291, 87);
            TemplateList.Add(mapper);

            // PeakSweepCalculatedPeak at 88 is the final and highest second number this method
            // appends. The method then returns without touching TemplateList again.
            mapper = new DeviceObjectItemMapper(EFunctionsGroups.FunctionGeneratorSequenceConfiguration, EFunctionObject.PeakSweepCalculatedPeak,
                8291, 88);
            TemplateList.Add(mapper);


            #endregion



        }

        #endregion // build
        #endregion // private member
    }
}
