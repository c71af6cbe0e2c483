using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.FunctionGeneratorWrapper
{
    public class FunctionGeneratorPreviewInvalidRangeIdentifier
    {
        /// <summary>
        /// Get all invalid ranges of the function generator preview for a given start- and stop-time,
        /// using the function generator block configuration. Invalid ranges are the time ranges given in seconds, 
        /// where the function generator does not do any output.
        /// Only sinus, triangular, rectangular and custom waveforms can return an invalid range (at the end of the sequence).
        /// All other waveforms will return an empty list only.
        /// </summary>
        /// <param name="previewStartTime">Start time in seconds for the preview</param>
        /// <param name="previewStopTime">Stop time in seconds for the preview</param>
        /// <param name="blockConfiguration">Block configuration of the function generator</param>
        /// <param name="sequenceConfiguration">Sequence configuration of the function generator</param>
        /// <param name="controllerMode">Controller mode with the function generator is operating</param>
        /// <returns>List of invalid time ranges (start, stop) in seconds</returns>
        public List<Tuple<float, float>> GetInvalidRanges(float previewStartTime, float previewStopTime, FuncGenBlockConfiguration blockConfiguration,
            FuncGenSequenceConfiguration sequenceConfiguration, ControllerMode? controllerMode)
        {
            List<Tuple<float, float>> invalidRanges = new();
            
            // With a frequency of zero this yields infinity, which keeps the end of the sequence
            // beyond any preview.
            double blockTime = 1.0f / blockConfiguration.Frequency;
            if (blockConfiguration.BaseFunctionType == Waveform.UserDefined)
            {
                // Calculate the length of the custom curve.
                // The last data point in the list is always the last point of the custom curve.
                blockTime = blockConfiguration.DataPoints.LastOrDefault()?.Item1 ?? 0f;
            }

            switch (blockConfiguration.BaseFunctionType)
            {
                case Waveform.Rectangle:
                case Waveform.Sine:
                case Waveform.Triangle:
                case Waveform.UserDefined:
                    if (!VerifyInvalidRangePrecondition(sequenceConfiguration, blockConfiguration, controllerMode))
                    {
                        break;
                    }
                    
                    // Infinity stands for an endless sequence: if either repetition count is zero
                    // and no sweep is enabled, the comparison below fails and no range is added.
                    var invalidStartTime = double.PositiveInfinity;
                    //Invalid range occurs only at end of the sequence, because ramp goes back to 0 only in the last period of the last block.
                    if (sequenceConfiguration.BlockRepetitions != 0
                        && (blockConfiguration.BaseFunctionRepetitions != 0
                            || blockConfiguration.PeakSweepEnable || blockConfiguration.FrequencySweepEnable))
                    {
                        // With any sweep enabled the configured block time governs the block
                        // length; otherwise it is the number of base periods times one period,
                        // e.g. 4 periods at 2 Hz give 2 s.
                        var singleBlockTime = (blockConfiguration.FrequencySweepEnable || blockConfiguration.PeakSweepEnable)
                            ? blockConfiguration.BlockTime
                            : blockConfiguration.BaseFunctionRepetitions * blockTime;
                        // Total running time of all repetitions plus the delays between them;
                        // there is one fewer delay than repetitions. Example: 3 repetitions of a
                        // 0.5 s block with 0.2 s delay give 3*0.5 + 2*0.2 = 1.9 s.
                        invalidStartTime = sequenceConfiguration.BlockRepetitions * singleBlockTime 
                                               + (sequenceConfiguration.BlockRepetitions-1) * sequenceConfiguration.DelayBetweenBlockRepetitions;
                    }

                    // Only adds a range when the sequence ends inside or before the preview
                    // window; the range always runs to the preview stop.
                    if (invalidStartTime < previewStopTime)
                    {
                        // Clamps to the preview start so a sequence ending before the preview
                        // marks the whole preview as invalid.
                        var invalidStartTimeCorrectedWithStartTimeOfPreview = Math.Max(previewStartTime, invalidStartTime);
                        invalidRanges.Add(new Tuple<float, float>((float) invalidStartTimeCorrectedWithStartTimeOfPreview, previewStopTime));
                    }
                    break;
                default:
                    break;
            }
            
            return invalidRanges;
        }

        /// <summary>
        /// An invalid range occurs if the finish behavior is set to go to zero and hold or to stop, or if it is not
        /// set to go to zero and the controller mode does not match the physical quantity of the function generator.
        /// The function generator only output the ramp back to 0 only in the last period of the last block. Thus,
        /// only the remaining range of the ramp of the last block is invalid, equals the ramp time.
        /// </summary>
        /// <returns>True, if range is invalid. False, if not</returns>
        private bool VerifyInvalidRangePrecondition(FuncGenSequenceConfiguration sequenceConfiguration, FuncGenBlockConfiguration blockConfiguration, ControllerMode? controllerMode)
        {
            var sequenceBehaviourIsGoToZeroAndHold = sequenceConfiguration.SequenceFinishBehaviour ==
                                                     FunctionGeneratorSequenceFinishBehaviour.HoldLevel;
            var sequenceBehaviourIsGoToZero = sequenceConfiguration.SequenceFinishBehaviour ==
                                              FunctionGeneratorSequenceFinishBehaviour.StandardInput;
            var sequenceBehaviourStop = sequenceConfiguration.SequenceFinishBehaviour ==
                                        FunctionGeneratorSequenceFinishBehaviour.VoltageOff;

            // GoToZero alone never produces an invalid range; any other behaviour does so only
            // when the controller mode differs from the generator's physical quantity.
            return sequenceBehaviourIsGoToZeroAndHold 
                   || sequenceBehaviourStop
                   || !sequenceBehaviourIsGoToZero && !ControllerModeEqualsFunctionGeneratorPhysicalQuantity(controllerMode, blockConfiguration.PhysicalValuePreset);
        }

        private bool ControllerModeEqualsFunctionGeneratorPhysicalQuantity(ControllerMode? controllerMode, FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity)
        {
            bool controllerModeEqualsPhysicalQuantity = false;
            // A null controller mode never counts as matching, so those cases report
            // an invalid range for non-GoToZero behaviours.
            if (controllerMode != null)
            {
                switch (controllerMode)
                {
                    case ControllerMode.VoltageControlled:
                        controllerModeEqualsPhysicalQuantity = functionGeneratorPhysicalQuantity == FunctionGeneratorPhysicalQuantity.Voltage;
                        break;
                    case ControllerMode.CurrentControlled:
                        controllerModeEqualsPhysicalQuantity = functionGeneratorPhysicalQuantity == FunctionGeneratorPhysicalQuantity.Current;
                        break;
                    case ControllerMode.PowerControlled:
                        controllerModeEqualsPhysicalQuantity = functionGeneratorPhysicalQuantity == FunctionGeneratorPhysicalQuantity.Power;
                        break;
                    default:
                        // Controller modes beyond the three listed are rejected rather than treated
                        // as a mismatch.
                        throw new NotImplementedException();
                }
            }

            return controllerModeEqualsPhysicalQuantity;
        }
    }
}
