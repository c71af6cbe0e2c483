/*
 * Wraps a native function generator engine and uses it to simulate output without hardware. The
 * static methods pass each setting, control and query call straight to NativeMethods with an
 * instance handle. ConfigureFunctionGenerator creates a handle, pushes every block and sequence
 * setting to it, and leaves it enabled in manual trigger mode. The preview and duration methods
 * then call TriggerStart, call Run once per execution interval (1 / GetExecutionFrequency
 * seconds), read values back and free the handle. A local float whose address the engine keeps is
 * the input channel, so it must outlive the handle. All output values are clamped to the system
 * limits for the block's physical quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.FunctionGeneratorWrapper
{
    /// <summary>
    /// Static methods forward each call directly to the native engine through a handle. The
    /// instance methods build a temporary engine and simulate it to produce preview and envelope
    /// curves and period durations. Those instances are freed after use.
    /// </summary>
    public class FunctionGenerator
    {
        #region Static Control Methods


        /// <summary>
        /// Each handle this class creates comes from here and is released through FreeInstance once
        /// the simulation finishes.
        /// </summary>
        public static unsafe IntPtr GetNewInstance()
        {
            return NativeMethods.GetNewInstance();
        }


        /// <summary>
        /// After this call the handle and any input pointers registered with it are no longer used
        /// by this class.
        /// </summary>
        public static void FreeInstance(IntPtr instanceToFree)
        {
            NativeMethods.FreeInstance(instanceToFree);
        }


        /// <summary>
        /// The preview and duration methods treat this rate as the number of Run calls per
        /// simulated second, so one Run covers 1 / rate seconds.
        /// </summary>
        public static uint GetExecutionFrequency()
        {
           return  NativeMethods.GetExecutionFrequency();
        }


        public static void SetType(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, Waveform functionType)
        {
            NativeMethods.SetType(functionGeneratorHandle, physicalPreset, functionType);
        }


        public static void SetAmplitude(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float amplitude)
        {
            NativeMethods.SetAmplitude(functionGeneratorHandle, physicalPreset, amplitude);
        }


        public static void SetFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float frequency)
        {
            NativeMethods.SetFrequency(functionGeneratorHandle, physicalPreset, frequency);
        }


        public static float GetFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset)
        {
            return NativeMethods.GetFrequency(functionGeneratorHandle, physicalPreset);
        }


        public static void SetSymmetry(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float symmetry)
        {
            NativeMethods.SetSymmetry(functionGeneratorHandle, physicalPreset, symmetry);
        }


        public static void SetExponentialTimeConstant(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float exponentialTimeConstant)
        {
            NativeMethods.SetExponentialTimeConstant(functionGeneratorHandle, physicalPreset, exponentialTimeConstant);
        }
       
        
        public static void SetRectifyAmplitudeEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool rectifyAmplitudeEnable)
        {
            NativeMethods.SetRectifyAmplitudeEnable(functionGeneratorHandle, physicalPreset, rectifyAmplitudeEnable);
        }
       
        
        public static void SetExpEnvelopeEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, Boolean expEnvelopeEnable)
        {
            NativeMethods.SetExpEnvelopeEnable(functionGeneratorHandle, physicalPreset, expEnvelopeEnable);
        }


        public static void SetScale(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float scale)
        {
            NativeMethods.SetScale(functionGeneratorHandle, physicalPreset, scale);
        }


        public static void SetOffset(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float offset)
        {
            NativeMethods.SetOffset(functionGeneratorHandle, physicalPreset, offset);
        }

       
        public static void SetRampTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float rampTime)
        {
            NativeMethods.SetRampTime(functionGeneratorHandle, physicalPreset, rampTime);
        }


        public static void SetNumberOfPeriods(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint numberOfPeriods)
        {
            NativeMethods.SetNumberOfPeriods(functionGeneratorHandle, physicalPreset, numberOfPeriods);
        }


        public static void SetInputFilterFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float inputFilterFrequency)
        {
            NativeMethods.SetInputFilterFrequency(functionGeneratorHandle, physicalPreset, inputFilterFrequency);
        }
       
        
        public static void SetInputScalingFactor(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float inputScalingFactor)
        {
            NativeMethods.SetInputScalingFactor(functionGeneratorHandle, physicalPreset, inputScalingFactor);
        }


        public static void SetNumberOfPoints(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint numberOfPoints)
        {
            NativeMethods.SetNumberOfPoints(functionGeneratorHandle, physicalPreset, numberOfPoints);
        }
       
        
        /// <summary>
        /// ConfigureFunctionGenerator numbers points from 0 in list order, after SetNumberOfPoints
        /// has given the count.
        /// </summary>
        public static void SetPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, uint number, float xValue, float yValue)
        {
            NativeMethods.SetPoint(functionGeneratorHandle, physicalPreset, number, xValue, yValue);
        }
       
        
        public static void SetAAPInputType(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorPhysicalQuantity aapInputType)
        {
            NativeMethods.SetAAPInputType(functionGeneratorHandle, physicalPreset, aapInputType);
        }
        
        
        public static void SetAAPFilterEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool aapFilterEnable)
        {
            NativeMethods.SetAAPFilterEnable(functionGeneratorHandle, physicalPreset, aapFilterEnable);
        }


        public static void SetSweepFunctionRepeatTimes(IntPtr functionGeneratorHandle, uint sweepFunctionRepeatTimes)
        {
            NativeMethods.SetSweepFunctionRepeatTimes(functionGeneratorHandle, sweepFunctionRepeatTimes);
        }


        public static void EnableFunction(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool enableFunction)
        {
            NativeMethods.EnableFunction(functionGeneratorHandle, physicalPreset, enableFunction);
        }


        public static void SetDelay(IntPtr functionGeneratorHandle, float delay)
        {
            NativeMethods.SetDelay(functionGeneratorHandle, delay);
        }
      
        
        /// <summary>
        /// The delegate passed here has an empty body, so the end action runs no managed code.
        /// </summary>
        public static void SetEndActionCallback(IntPtr functionGeneratorHandle, FunctionGeneratorSequenceFinishBehaviour endAction)
        {
            NativeMethods.SetEndActionCallback(functionGeneratorHandle, endAction, () =>
            {
                
            });
        }


        public static void SetEndAction(IntPtr functionGeneratorHandle, FunctionGeneratorSequenceFinishBehaviour endAction)
        {
            NativeMethods.SetEndAction(functionGeneratorHandle, endAction);
        }


        public static void TriggerStart(IntPtr functionGeneratorHandle)
        {
            NativeMethods.TriggerStart(functionGeneratorHandle);
        }


        public static void Stop(IntPtr functionGeneratorHandle)
        {
            NativeMethods.Stop(functionGeneratorHandle);
        }
       
        
        public static void PauseExecution(IntPtr functionGeneratorHandle)
        {
            NativeMethods.PauseExecution(functionGeneratorHandle);
        }

       
        public static void SetGeneralEnable(IntPtr functionGeneratorHandle, bool generalEnable)
        {
            NativeMethods.SetGeneralEnable(functionGeneratorHandle, generalEnable);
        }
        
        
        public static void SetTriggerMode(IntPtr functionGeneratorHandle, FunctionGeneratorTriggerMode triggerMode)
        {
            NativeMethods.SetTriggerMode(functionGeneratorHandle, triggerMode);
        }


        /// <summary>
        /// Each call advances the engine by one execution interval; GetActualOutput and the sweep
        /// getters return values for the last Run.
        /// </summary>
        public static void Run(IntPtr functionGeneratorHandle)
        {
            NativeMethods.Run(functionGeneratorHandle);
        }


        /// <summary>
        /// The array holds raw addresses that the engine reads on each Run, so the floats they
        /// point at must stay alive and in place until the handle is freed.
        /// </summary>
        public static unsafe void SetAAPInput(IntPtr functionGeneratorHandle, float*[] inputs)
        {
            NativeMethods.SetAAPInput(functionGeneratorHandle, inputs);
        }


        public static void Init(IntPtr functionGeneratorHandle)
        {
            NativeMethods.Init(functionGeneratorHandle);
        }


        public static float GetActualOutput(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset)
        {
            return NativeMethods.GetActualOutput(functionGeneratorHandle, physicalPreset);
        }
        
        
        public static float SetFrequencySweepEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool sweepEnable)
        {
            return NativeMethods.SetFrequencySweepEnable(functionGeneratorHandle, physicalPreset, sweepEnable);
        }
        
        
        public static float SetFrequencySweepStartFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float startFrequency)
        {
            return NativeMethods.SetFrequencySweepStartFrequency(functionGeneratorHandle, physicalPreset, startFrequency);
        }
        
        
        public static float SetFrequencySweepStopFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float stopFrequency)
        {
            return NativeMethods.SetFrequencySweepStopFrequency(functionGeneratorHandle, physicalPreset, stopFrequency);
        }
        
        
        public static float SetFrequencySweepSweepTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float sweepTime)
        {
            return NativeMethods.SetFrequencySweepSweepTime(functionGeneratorHandle, physicalPreset, sweepTime);
        }

        /// <summary>
        /// Unlike the setters around it, this needs no handle and depends only on its arguments.
        /// </summary>
        public static float CalculateFrequencySweepTimeFromPeriods(float startFrequency, float stopFrequency, ushort pointsPerSweep, ushort dwellPeriodsPerPoint, FunctionGeneratorSweepMode growth)
        {
            return NativeMethods.CalculateFrequencySweepTimeFromPeriods(startFrequency, stopFrequency, pointsPerSweep, dwellPeriodsPerPoint, growth);
        }


        public static float SetFrequencySweepPointsPerSweep(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort pointsPerSweep)
        {
            return NativeMethods.SetFrequencySweepPointsPerSweep(functionGeneratorHandle, physicalPreset, pointsPerSweep);
        }
        
        
        public static float SetFrequencySweepDwellTimePerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float dwellTimePerPoint)
        {
            return NativeMethods.SetFrequencySweepDwellTimePerPoint(functionGeneratorHandle, physicalPreset, dwellTimePerPoint);
        }
        
        
        public static float SetFrequencySweepSweepMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepMode growth)
        {
            return NativeMethods.SetFrequencySweepSweepMode(functionGeneratorHandle, physicalPreset, growth);
        }
        
        
        public static float SetFrequencySweepEndBehavior(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FrequencySweepEndBehavior sweepRepeatBehaviour)
        {
            return NativeMethods.SetFrequencySweepEndBehavior(functionGeneratorHandle, physicalPreset, sweepRepeatBehaviour);
        }
        
        
        public static void SetFrequencySweepDwellPeriodsPerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort dwellPeriodsPerPoint)
        {
            NativeMethods.SetFrequencySweepDwellPeriodsPerPoint(functionGeneratorHandle, physicalPreset, dwellPeriodsPerPoint);
        }
        
        
        public static void SetFrequencySweepDwellMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepDwellMode sweepDwellMode)
        {
            NativeMethods.SetFrequencySweepDwellMode(functionGeneratorHandle, physicalPreset, sweepDwellMode);
        }

        
        public static float SetPeakSweepEnable(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, bool sweepEnable)
        {
            return NativeMethods.SetPeakSweepEnable(functionGeneratorHandle, physicalPreset, sweepEnable);
        }
        
        
        public static float SetPeakSweepStart(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float startPeak)
        {
            return NativeMethods.SetPeakSweepStart(functionGeneratorHandle, physicalPreset, startPeak);
        }
        
        
        public static float SetPeakSweepStop(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float stopPeak)
        {
            return NativeMethods.SetPeakSweepStop(functionGeneratorHandle, physicalPreset, stopPeak);
        }
       
        
        public static float SetPeakSweepSweepTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float sweepTime)
        {
            return NativeMethods.SetPeakSweepSweepTime(functionGeneratorHandle, physicalPreset, sweepTime);
        }
        
        
        public static float SetPeakSweepPointsPerSweep(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, ushort pointsPerSweep)
        {
            return NativeMethods.SetPeakSweepPointsPerSweep(functionGeneratorHandle, physicalPreset, pointsPerSweep);
        }
        
        
        public static float SetPeakSweepDwellTimePerPoint(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float dwellTime)
        {
            return NativeMethods.SetPeakSweepDwellTimePerPoint(functionGeneratorHandle, physicalPreset, dwellTime);
        }
        
        
        public static float SetPeakSweepSweepMode(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, FunctionGeneratorSweepMode growth)
        {
            return NativeMethods.SetPeakSweepSweepMode(functionGeneratorHandle, physicalPreset, growth);
        }
        
        
        public static float SetPeakSweepEndBehavior(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, PeakSweepEndBehavior sweepRepeatBehaviour)
        {
            return NativeMethods.SetPeakSweepEndBehavior(functionGeneratorHandle, physicalPreset, sweepRepeatBehaviour);
        }
        
        
        public static float SetSweepBlockTime(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset, float blockTime)
        {
            return NativeMethods.SetSweepBlockTime(functionGeneratorHandle, physicalPreset, blockTime);
        }

        
        public static float GetFrequencySweepCalculatedFrequency(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset)
        {
            return NativeMethods.GetFrequencySweepCalculatedFrequency(functionGeneratorHandle, physicalPreset);
        }
        
        
        public static float GetAmplitudeSweepCalculatedAmplitude(IntPtr functionGeneratorHandle, FunctionGeneratorPhysicalQuantity physicalPreset)
        {
            return NativeMethods.GetAmplitudeSweepCalculatedAmplitude(functionGeneratorHandle, physicalPreset);
        }


        /// <summary>
        /// Simulates the block on a temporary engine, sampling its output once per calculation step
        /// and clamping each sample to the system limits. It returns (time, value) pairs from
        /// startTime on. Raw keeps every sample; Optimized keeps only the first and last samples,
        /// turning points where the slope changes sign, and samples where a straight line would
        /// deviate by more than maxAllowedOptimizationError.
        /// </summary>
        public unsafe List<Tuple<float, float>> GeneratePreviewPoints(float startTime, float stopTime, FuncGenBlockConfiguration blockConfiguration, FuncGenSequenceConfiguration sequenceConfiguration, ApplicationLogic.Base.System.SystemConstraintsConfiguration constraints, PreviewType previewType, float maxAllowedOptimizationError = 0.000001f)
        {
            // This empty list is replaced by one with a preset capacity once the sample count is
            // known.
            var generatedPoints = new List<Tuple<float, float>>();
            var aapInput = 0f;
            var executionFrequency = GetExecutionFrequency();
            // One Run advances simulated time by this many seconds; at 10000 Hz the step is 0.0001
            // s.
            var calculationSteps = 1 / (double)executionFrequency;
            
            // This factor is handed to the engine as its input scaling and, for data point
            // waveforms, also stretches the calculation step below.
            var aapInputScaleFactor = blockConfiguration.AapInputScale;

            // The generator reads aapInput through its address on every Run, so writing to
            // aapInput later drives the input. The native instance is created here and is
            // freed before this method returns.
            var functionGenerator = ConfigureFunctionGenerator(blockConfiguration, sequenceConfiguration, aapInputScaleFactor, &aapInput);
            // This first Run is not sampled; the loop takes its first sample after the next Run
            // and gives it timestamp 0, or startTime for data point waveforms.
            TriggerStart(functionGenerator);
            Run(functionGenerator);
            var datapointsCount = 0L;

            switch (blockConfiguration.BaseFunctionType)
            {
                case Waveform.Sine:
                case Waveform.Rectangle:
                case Waveform.Triangle:
                    // Periodic waveforms cover 0 to stopTime inclusive, one sample per step:
                    // stopTime 0.01 s at 10000 Hz gives (long)(100 + 1) = 101 samples.
                    datapointsCount = (long)(stopTime * (float)executionFrequency + 1);
                    break;
                case Waveform.UserDefined:
                case Waveform.Aap:
                    // Data point waveforms ignore stopTime and take 100 samples per data point,
                    // starting at the first point's x, which is also the first input value. With
                    // no data points the count is 0, startTime becomes 0, neither branch below
                    // runs and a single sample remains.
                    datapointsCount = blockConfiguration.DataPoints.Count * 100L;
                    startTime = blockConfiguration.DataPoints.FirstOrDefault()?.Item1 ?? 0;
                    aapInput = startTime;
                    if (blockConfiguration.DataPoints.Count == 1)
                    {
                        // With one point the span runs from 0 to its x: x = 3 with scale 1 gives
                        // 100 samples and a step of 0.03.
                        calculationSteps = (blockConfiguration.DataPoints.Max(item => item.Item1) * aapInputScaleFactor) / datapointsCount;
                    }
                    if (blockConfiguration.DataPoints.Count > 1)
                    {
                        // The span runs from the first point's x to the largest x. Five points
                        // from x = 0 to x = 2 with scale 1 give 500 samples and a step of 0.004;
                        // the extra sample added next puts the last timestamp on x = 2.
                        calculationSteps = (blockConfiguration.DataPoints.Max(item => item.Item1) - blockConfiguration.DataPoints.First().Item1) * aapInputScaleFactor / datapointsCount;
                    }
                    datapointsCount = datapointsCount + 1;
                    break;
            }

            // Reserves an estimate in megabytes before the list is built: count times (8 bytes of
            // floats plus three pointers), shifted right by 20, plus 20. For 1,000,001 samples on
            // 64 bit this is 32,000,032 bytes, giving 30 + 20 = 50 MB. MemoryFailPoint throws
            // InsufficientMemoryException when that much cannot be reserved, and the using
            // releases the reservation at method end.
            using var memoryFailPoint = new MemoryFailPoint((int)(((datapointsCount * (sizeof(float) * 2) + datapointsCount * IntPtr.Size * 3) >> 20) + 20));

            // The count is cast to int for the capacity.
            generatedPoints = new List<Tuple<float, float>>((int)datapointsCount);

            // The optimization is for reducing the number of points generated in an extended preview. Always allow changes from ascending to descending points and vice versa.
            var lastOutputValue = 0f;
            // The sample before the previous one; with the previous sample it gives the straight
            // line extrapolation.
            var thirdLastOutputValue = 0f;
            // Despite its name this holds the previous iteration's sample, which is the point the
            // optimizer emits.
            var secondLastOutputValue = 0f;
            var secondLastOutputValueTimestamp = 0f;
            // Sign of the last change between samples (-1, 0 or 1); a change of sign forces a
            // point so peaks and troughs survive.
            var ascending = 0;
            // Counts samples since the last emitted point; starts at 2, the same value it has
            // after an emission and the increment below.
            var amountOutputValuesSinceLastGenerated = 2;
            // Running deviation sum, reset to 0 whenever a point is emitted.
            var scheduledDecisionIfUpdationIsNeeded = 0f;

            if (previewType == PreviewType.Optimized)
            {
                // Optimized mode emits the previous sample in each iteration, so one extra
                // iteration is needed to emit the final real sample.
                datapointsCount = datapointsCount + 1;
            }

            for (var i = 0U; i < datapointsCount; i++)
            {
                Run(functionGenerator);

                // Periodic waveforms are timed from 0 and filtered against startTime below; data
                // point waveforms are offset by startTime, which was set to the first point's x.
                var timestamp = (float)(i * calculationSteps) + (blockConfiguration.BaseFunctionType == Waveform.UserDefined || blockConfiguration.BaseFunctionType == Waveform.Aap ? startTime : 0f);

                var outputValue = GetActualOutput(functionGenerator, blockConfiguration.PhysicalValuePreset);

                // Clamping happens before optimization, so flat clipped stretches reduce to few
                // points.
                outputValue = LimitValueToConstraints(blockConfiguration, constraints, outputValue);

                // Samples before startTime are not emitted, but the else branch still records them
                // so the optimizer has history at the first emitted point.
                if (startTime <= timestamp)
                {
                    switch (previewType)
                    {
                        case PreviewType.Raw:
                            generatedPoints.Add(new Tuple<float, float>(timestamp, outputValue));
                            break;
                        case PreviewType.Optimized:
                            switch (blockConfiguration.BaseFunctionType)
                            {
                                case Waveform.Sine:
                                case Waveform.Rectangle:
                                case Waveform.Triangle:
                                case Waveform.UserDefined:
                                case Waveform.Aap:
                                    // Compares the current sample with the previous one, not with
                                    // the last emitted point.
                                    var newAscendingValue = Math.Sign(outputValue - secondLastOutputValue);

                                    // Updated incrementally from the current sample, the previous
                                    // sample and the last emitted value, weighted by the number of
                                    // samples since the last emitted point; dividing by that count
                                    // below gives the average deviation checked against
                                    // maxAllowedOptimizationError.
                                    scheduledDecisionIfUpdationIsNeeded = scheduledDecisionIfUpdationIsNeeded + (amountOutputValuesSinceLastGenerated / 2f) * (outputValue - lastOutputValue) - (((2 * outputValue) - secondLastOutputValue - lastOutputValue) / 2) * (amountOutputValuesSinceLastGenerated - 1) - (outputValue - secondLastOutputValue) / 2;

                                    // Generating conditions
                                    var generationRequiredSinceLastPointisLastPoint = i == datapointsCount - 1;
                                    var deviationFromValueScheduledLargerThanAllowed = Math.Abs(scheduledDecisionIfUpdationIsNeeded / amountOutputValuesSinceLastGenerated) > maxAllowedOptimizationError;

                                    // A point is considered on the first sample, the last sample,
                                    // too large a deviation, or a change in slope direction;
                                    // otherwise the sample is only recorded as history.
                                    if (i == 0 || generationRequiredSinceLastPointisLastPoint || deviationFromValueScheduledLargerThanAllowed || newAscendingValue != ascending)
                                    {
                                        var addedPointInThisIteration = false;

                                        if (i == 0)
                                        {
                                            generatedPoints.Add(new Tuple<float, float>(timestamp, outputValue)); // First point always needed
                                            lastOutputValue = outputValue;
                                            addedPointInThisIteration = true;
                                        }
                                        else if (i == 1 && generatedPoints.Count == 1)
                                        {
                                            // skip if there is only one point -> no point has been generated until now
                                        }
                                        else
                                        {
                                            //  Check whether if the line could aynyway be straight without generating the point in after the iteration
                                            double scheduledValue = secondLastOutputValue - thirdLastOutputValue + secondLastOutputValue;

                                            if (generationRequiredSinceLastPointisLastPoint || deviationFromValueScheduledLargerThanAllowed || !((double)outputValue).AlmostEquals(scheduledValue, double.Epsilon))
                                            {

                                                // Generate path points vor graph path
                                                generatedPoints.Add(new Tuple<float, float>(secondLastOutputValueTimestamp, secondLastOutputValue));
                                                lastOutputValue = secondLastOutputValue;
                                                addedPointInThisIteration = true;
                                            }
                                        }

                                        if (addedPointInThisIteration)
                                        {
                                            // next value should be calculated without optimisation 1:1 to guarantee proper optimization at next iteration
                                            amountOutputValuesSinceLastGenerated = 1;

                                            // Reset scheduled value decision calculation
                                            scheduledDecisionIfUpdationIsNeeded = 0;
                                        }
                                    }

                                    // Updated on every sample, emitted or not.
                                    ascending = newAscendingValue;

                                    // Increment amount output values since last iteration
                                    amountOutputValuesSinceLastGenerated = amountOutputValuesSinceLastGenerated + 1;

                                    // Temporarly save last iteration values
                                    thirdLastOutputValue = secondLastOutputValue;
                                    secondLastOutputValueTimestamp = timestamp;
                                    secondLastOutputValue = outputValue;

                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // Temporarly save last iteration values
                    thirdLastOutputValue = secondLastOutputValue;
                    secondLastOutputValueTimestamp = timestamp;
                    secondLastOutputValue = outputValue;
                }

                if (blockConfiguration.BaseFunctionType == Waveform.UserDefined || blockConfiguration.BaseFunctionType == Waveform.Aap)
                {
                    // The next Run reads the input through the registered address, so setting it
                    // to the next timestamp drives the engine along the data point x axis.
                    aapInput = (float)(timestamp + calculationSteps);
                }
            }

            // No Run follows, so the local aapInput whose address the engine holds is no longer
            // read.
            FreeInstance(functionGenerator);
            return generatedPoints;
        }


        /// <summary>
        /// Builds the (time, lower, upper) outline of the output analytically by walking sequence
        /// repetitions, block periods and preview steps, with exponential decay and delays between
        /// blocks. CalculateEnvelopePoints then replays the engine to fill in peak sweep amplitudes
        /// and flat levels, adds Offset and clamps. Points are emitted only after startTime, and
        /// stopTime ends the walk through cancelLoop.
        /// </summary>
        public List<Tuple<float, float, float>> GenerateEnvelopePreviewPoints(float startTime, float stopTime, FuncGenBlockConfiguration blockConfiguration, FuncGenSequenceConfiguration sequenceConfiguration, ApplicationLogic.Base.System.SystemConstraintsConfiguration constraints, int numberOfPreviewPointsPerPeriod)
        {
            var rawPreviewPoints = new List<Tuple<float, float, float>>();
            // A triangle with data points takes its period from the last point's x; otherwise the
            // period is 1 / Frequency, for example 0.02 s at 50 Hz.
            var period = blockConfiguration.BaseFunctionType == Waveform.Triangle && blockConfiguration.DataPoints.Any()
                ? blockConfiguration.DataPoints.Last().Item1 : (1 / blockConfiguration.Frequency);
            var timestamp = 0f;
            // Zero repetitions, or an active frequency sweep, make the block count unbounded; the
            // block then ends only through blockTime or stopTime.
            var blockRepetitions = (blockConfiguration.BaseFunctionRepetitions == 0 || blockConfiguration.FrequencySweepEnable ? uint.MaxValue : blockConfiguration.BaseFunctionRepetitions);
            // Zero block repetitions make the outer loop unbounded, so it ends only when stopTime
            // sets cancelLoop.
            var sequenceRepetitions = sequenceConfiguration.BlockRepetitions == 0 ? uint.MaxValue : sequenceConfiguration.BlockRepetitions;
            // Data y values scaled by PeakValue: y from -0.5 to 1 with peak 10 gives bounds -5 and
            // 10. Without data points both are 0.
            var minimalDataPoint = blockConfiguration.DataPoints.Any() ? blockConfiguration.DataPoints.Min(dataPoint => dataPoint.Item2) * blockConfiguration.PeakValue : 0;
            var maximalDataPoint = blockConfiguration.DataPoints.Any() ? blockConfiguration.DataPoints.Max(dataPoint => dataPoint.Item2) * blockConfiguration.PeakValue : 0;
            var positivePeakValue = 0f;
            var negativePeakValue = 0f;
            var currentPeriod = 0F;
            // Default block length: 3 repetitions of a 0.02 s period give 0.06 s; the branches
            // below may replace it.
            var blockTime = blockConfiguration.BaseFunctionRepetitions * period;
            // With a peak sweep the envelope is sized by the larger sweep magnitude; the actual
            // swept amplitude is applied later in CalculateEnvelopePoints.
            var peakValue = GetPeakValueForPeakSweep(blockConfiguration);
            //Envelope for function preview is only affected by super functions, i.e. ramps, amplitude sweep, exponential envelope.
            //Frequency sweep does not have impact.

            var isSweepEnable = blockConfiguration.PeakSweepEnable;

            switch (blockConfiguration.BaseFunctionType)
            {
                case Waveform.Sine:
                    // A rectified sine never goes below zero, so its lower bound is 0.
                    positivePeakValue = isSweepEnable ? peakValue : blockConfiguration.PeakValue;

                    if (blockConfiguration.RectifyAmplitudeEnable)
                    {
                        negativePeakValue = 0;
                    }
                    else
                    {
                        negativePeakValue = isSweepEnable ? -peakValue : -blockConfiguration.PeakValue;
                    }
                    break;
                case Waveform.Rectangle:
                case Waveform.UserDefined:
                case Waveform.Aap:
                    positivePeakValue = isSweepEnable ? peakValue : blockConfiguration.PeakValue;
                    negativePeakValue = isSweepEnable ? -peakValue : -blockConfiguration.PeakValue;
                    break;
                case Waveform.Triangle:
                    // A swept triangle gets 0 as lower bound; otherwise its bounds come from the
                    // scaled data point extremes.
                    positivePeakValue = isSweepEnable ? peakValue : maximalDataPoint;
                    negativePeakValue = isSweepEnable ? 0 : minimalDataPoint;
                    break;
            }

            // With any sweep the configured BlockTime sets the block length; data point waveforms
            // end at their last x; zero repetitions never end the block.
            if (blockConfiguration.PeakSweepEnable || blockConfiguration.FrequencySweepEnable)
            {
                blockTime = blockConfiguration.BlockTime;
            }
            else if (blockConfiguration.BaseFunctionType == Waveform.UserDefined || blockConfiguration.BaseFunctionType == Waveform.Aap)
            {
                blockTime = blockConfiguration.DataPoints.Any() ? blockConfiguration.DataPoints.Last().Item1 : 0;
                // stopTime is capped so the walk ends with the data points.
                stopTime = stopTime > blockTime ? blockTime : stopTime;
            }
            else if (blockConfiguration.BaseFunctionRepetitions == 0)
            {
                blockTime = float.PositiveInfinity;
            }

            var cancelLoop = false;

            // The cast to long keeps the comparison valid when the count is uint.MaxValue.
            for (var sequenceRun = 0; sequenceRun < (long)sequenceRepetitions; sequenceRun++)
            {
                // From the second sequence run on, the block restart is marked with full undecayed
                // bounds at the current time.
                if (timestamp > startTime)
                {
                    //First value in preview constant -> onset also constant
                    rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, negativePeakValue, positivePeakValue));
                }

                float previewTimespan;
                // Assigned but not read afterwards.
                var initialPeriod = currentPeriod;

                if (blockConfiguration.BaseFunctionType == Waveform.Sine)
                {
                    // A sine's first quarter period is covered by one step; at 50 Hz this is 0.005
                    // s.
                    var onsetPeriod = period / 4;

                    timestamp = timestamp + onsetPeriod;
                    currentPeriod = currentPeriod + onsetPeriod;
                    
                    if (!rawPreviewPoints.Any() && timestamp > startTime)
                    {
                        rawPreviewPoints.Add(new Tuple<float, float, float>(startTime, negativePeakValue, positivePeakValue));
                    }

                    if (timestamp > stopTime)
                    {
                        //Force last point exact again
                        timestamp = timestamp - (timestamp - stopTime);
                        cancelLoop = true;
                    }
                    
                    // Shrinks the sine step so that repetitions times points per period steps plus
                    // the quarter onset equal exactly the block length. At 50 Hz, 10 points and 2
                    // repetitions the step is 0.002 - 0.00025 = 0.00175 s; 20 steps give 0.035 s,
                    // plus 0.005 s onset makes 0.04 s, two periods.
                    previewTimespan = period / (float)numberOfPreviewPointsPerPeriod - period / (numberOfPreviewPointsPerPeriod * (4u * blockRepetitions));

                    if (timestamp > startTime)
                    {
                        rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, negativePeakValue, positivePeakValue));
                    }

                }
                else
                {
                    previewTimespan = period / (float)numberOfPreviewPointsPerPeriod;
                }

                if (!cancelLoop)
                {
                    // Elapsed time since the block start, excluding a sine's onset; the
                    // exponential decay is evaluated at this value.
                    var step = previewTimespan;
                    var repetitionRunCounter = 0;
                   
                    // Each pass emits up to one period of points and stops once another step would
                    // exceed blockTime.
                    while (currentPeriod + previewTimespan <= blockTime)
                    {

                        for (var previewRun = 0; previewRun < numberOfPreviewPointsPerPeriod; previewRun++)
                        {
                            timestamp = timestamp + previewTimespan;
                            currentPeriod = currentPeriod + previewTimespan;

                            if (!rawPreviewPoints.Any() && timestamp > startTime)
                            {
                                // A sine's decay is measured from after the onset, so the quarter
                                // period is subtracted from startTime.
                                double adjustedStartTime = blockConfiguration.BaseFunctionType == Waveform.Sine ? startTime - period / 4 : startTime;
                                // Decay is peak times e^(-t / tau): with tau 0.1 s and t 0.05 s
                                // the bound is about 0.607 times the peak. A time constant of 0 or
                                // less gives no decay.
                                var exponentialStartValue = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? positivePeakValue * Math.Pow(Math.E, -adjustedStartTime / blockConfiguration.ExponentialEnvelopeTimeConstant) : positivePeakValue;
                                var exponentialStartValueNegative = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? negativePeakValue * Math.Pow(Math.E, -adjustedStartTime / blockConfiguration.ExponentialEnvelopeTimeConstant) : negativePeakValue;
                                rawPreviewPoints.Add(new Tuple<float, float, float>(startTime, (float)exponentialStartValueNegative, (float)exponentialStartValue));
                            }

                            double exponentialEndValue, exponentialEndValueNegative;

                            if (timestamp > stopTime)
                            {
                                //Force last point exact again
                                var overflow = timestamp - stopTime;
                                // Shortening step by the overflow evaluates the decay exactly at
                                // stopTime.
                                step = step - overflow;
                                timestamp = timestamp - overflow;
                                exponentialEndValue = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? positivePeakValue * Math.Pow(Math.E, -step / blockConfiguration.ExponentialEnvelopeTimeConstant) : positivePeakValue;
                                exponentialEndValueNegative = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? negativePeakValue * Math.Pow(Math.E, -step / blockConfiguration.ExponentialEnvelopeTimeConstant) : negativePeakValue;
                                cancelLoop = true;
                            }
                            else
                            {
                                exponentialEndValue = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? positivePeakValue * Math.Pow(Math.E, -step / blockConfiguration.ExponentialEnvelopeTimeConstant) : positivePeakValue;
                                exponentialEndValueNegative = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? negativePeakValue * Math.Pow(Math.E, -step / blockConfiguration.ExponentialEnvelopeTimeConstant) : negativePeakValue;
                                // step only grows on points that do not end the walk.
                                step = step + previewTimespan;
                            }
                            if (timestamp > startTime)
                            {
                                rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, (float)exponentialEndValueNegative, (float)exponentialEndValue));
                            }

                            if (cancelLoop)
                            {
                                break;
                            }

                            // On the last point of the last block repetition, with no delay and
                            // more sequence runs to follow, a second point at the same time with
                            // undecayed bounds is added, so the next block's restarted envelope
                            // appears as a vertical jump.
                            if (previewRun == numberOfPreviewPointsPerPeriod - 1 && repetitionRunCounter == (blockRepetitions - 1) &&
                                sequenceConfiguration.DelayBetweenBlockRepetitions <= 0 && sequenceRun < sequenceRepetitions - 1) // sweet-spot in a single period shape where additional point improves function envelope optimisation
                            {
                                if (timestamp > startTime)
                                {
                                    rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, negativePeakValue, positivePeakValue));
                                }
                            }

                            // Ends the period early when the block ends partway through it.
                            if (currentPeriod >= blockTime)
                            {
                                break;
                            }
                        }
                        
                        if (cancelLoop)
                        {
                            break;
                        }
                        
                        repetitionRunCounter++;
                    }
                }

                // A positive delay between blocks becomes a flat segment whose level depends on
                // the finish behaviour and waveform; any other case keeps value 0, which becomes
                // the Offset level once Offset is added later.
                if (!cancelLoop && sequenceConfiguration.DelayBetweenBlockRepetitions > 0)
                {
                    var value = 0f;

                    if ((sequenceConfiguration.SequenceFinishBehaviour == FunctionGeneratorSequenceFinishBehaviour.VoltageOff
                        || sequenceConfiguration.SequenceFinishBehaviour == FunctionGeneratorSequenceFinishBehaviour.HoldLevel) 
                        && sequenceRun == sequenceRepetitions - 1)
                    {
                        // Generator stopping -> Setpoint to 0 after reaching last block
                        value = blockConfiguration.PeakSweepEnable ? float.PositiveInfinity : -blockConfiguration.Offset;
                    }
                    else if (blockConfiguration.BaseFunctionType == Waveform.Triangle)
                    {
                        // Last data point value kept during Delay
                        var exponentialValue = blockConfiguration.ExponentialEnvelopeEnable && blockConfiguration.ExponentialEnvelopeTimeConstant > 0 ? (float)Math.Pow(Math.E, (-period * blockConfiguration.BaseFunctionRepetitions) / blockConfiguration.ExponentialEnvelopeTimeConstant) : 1;
                        value = blockConfiguration.PeakSweepEnable ? float.PositiveInfinity : blockConfiguration.DataPoints.Last().Item2 * blockConfiguration.PeakValue * exponentialValue;
                    }
                    
                    if (timestamp > stopTime)
                    {
                        //Force last point exact again
                        timestamp = timestamp - (timestamp - stopTime);
                        cancelLoop = true;
                    }
                    
                    if (timestamp > startTime)
                    {
                        // Lower and upper bounds are equal, so the delay draws as a single line.
                        rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, value, value));
                    }

                    timestamp = timestamp + sequenceConfiguration.DelayBetweenBlockRepetitions;

                    if (timestamp > stopTime)
                    {
                        // A delay reaching past stopTime is cut off with a point at stopTime.
                        rawPreviewPoints.Add(new Tuple<float, float, float>(stopTime, value, value));
                        cancelLoop = true;
                    }
                    else
                    {
                        //First value in preview constant -> onset also constant
                        if (!rawPreviewPoints.Any() && timestamp > startTime)
                        {
                            rawPreviewPoints.Add(new Tuple<float, float, float>(startTime, value, value));
                        }
                        if (timestamp > startTime)
                        {
                            rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, value, value));
                        }
                    }
                }

                // Reset so the next block is timed from its own start.
                currentPeriod = 0;

                if (cancelLoop)
                {
                    break;
                }
            }

            // If the sequence ended before stopTime, the rest of the window is filled with a flat
            // line whose level depends on the finish behaviour.
            if (stopTime > timestamp)
            {
                switch (sequenceConfiguration.SequenceFinishBehaviour)
                {
                    case FunctionGeneratorSequenceFinishBehaviour.StandardInput:
                        //Last point repeated in preview graph
                        var value = 0f;
                        // Chooses the level held after the sequence for StandardInput; waveforms
                        // not listed keep 0.
                        switch (blockConfiguration.BaseFunctionType)
                        {
                            case Waveform.Sine:
                            case Waveform.Rectangle:
                                value = blockConfiguration.Offset;
                                break;
                            case Waveform.Triangle:
                                if (rawPreviewPoints.Any() && !(rawPreviewPoints.Last().Item3 - blockConfiguration.Offset).AlmostEquals(0f, float.Epsilon))
                                {
                                    // Rescales the last upper bound by the largest data magnitude
                                    // and the last data y: upper 8, largest magnitude 1 and last y
                                    // 0.5 give 4. If the last upper bound almost equals Offset, or
                                    // there are no points, the level stays 0.
                                    value = (rawPreviewPoints.Last().Item3 /
                                                    Math.Abs(blockConfiguration.DataPoints.Max(dataPoint =>
                                                        Math.Abs(dataPoint.Item2)))) *
                                            blockConfiguration.DataPoints.Last().Item2;
                                }
                                break;
                            case Waveform.UserDefined:
                            case Waveform.Aap:
                                value = 0;
                                break;
                        }
                        
                        if (blockConfiguration.PeakSweepEnable)
                        {
                            // +Infinity asks CalculateEnvelopePoints for the engine's actual
                            // level.
                            value = float.PositiveInfinity;
                        }

                        // Both the end of the sequence and stopTime are added, drawing a flat line
                        // between them.
                        if (timestamp > startTime)
                        {
                            rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, value, value));
                            rawPreviewPoints.Add(new Tuple<float, float, float>(stopTime, value, value));
                        }
                        break;
                    case FunctionGeneratorSequenceFinishBehaviour.VoltageOff:
                    case FunctionGeneratorSequenceFinishBehaviour.HoldLevel:
                        //Last point repeated in preview graph
                        if (timestamp > startTime)
                        {
                            // As with the delay level, -Offset becomes 0 after Offset is added
                            // back.
                            var setPointAfterBlockRepetitionsFinished = blockConfiguration.PeakSweepEnable ? float.PositiveInfinity : -blockConfiguration.Offset;
                            rawPreviewPoints.Add(new Tuple<float, float, float>(timestamp, setPointAfterBlockRepetitionsFinished, setPointAfterBlockRepetitionsFinished));
                            rawPreviewPoints.Add(new Tuple<float, float, float>(stopTime, setPointAfterBlockRepetitionsFinished, setPointAfterBlockRepetitionsFinished));
                        }
                        break;
                }
            }

            // The base peaks are handed on so swept amplitudes can be scaled by each raw bound's
            // share of them.
            return CalculateEnvelopePoints(blockConfiguration, sequenceConfiguration, constraints, rawPreviewPoints, positivePeakValue, negativePeakValue);
        }


        /// <summary>
        /// Replays the block on a fresh engine, running it up to each raw point's time in whole
        /// steps. Without a peak sweep the raw bounds are kept; with one they are replaced by the
        /// engine's current sweep amplitude scaled by the raw bound's share of the base peak, and
        /// +Infinity bounds take the engine's actual output. Both bounds then get Offset added and
        /// are clamped.
        /// </summary>
        private unsafe List<Tuple<float, float, float>> CalculateEnvelopePoints(FuncGenBlockConfiguration blockConfiguration, FuncGenSequenceConfiguration sequenceConfiguration, ApplicationLogic.Base.System.SystemConstraintsConfiguration constraints, List<Tuple<float, float, float>> rawPreviewPoints, double positivePeakValue, double negativePeakValue)
        {
            var calculatedPreviewPoints = new List<Tuple<float, float, float>>();

            var aapInput = 0f;
            // The input scale is 1 and aapInput is never changed here, so the engine reads an
            // input of 0 throughout.
            var functionGenerator = ConfigureFunctionGenerator(blockConfiguration, sequenceConfiguration, 1, &aapInput);
            var calculationSteps = 1.0 / GetExecutionFrequency();

            var time = 0d;
            // A zero peak becomes 1 to avoid dividing by zero: a rectified sine's lower bound of 0
            // then yields a factor of 0 / 1 = 0.
            var normalizedPositivePeakValue = positivePeakValue == 0 ? 1 : positivePeakValue;
            var normalizedNegativePeakValue = negativePeakValue == 0 ? 1 : negativePeakValue;

            TriggerStart(functionGenerator);
            //First calc is triggering
            Run(functionGenerator);
            //Second is needed to get the upper peak value
            Run(functionGenerator);

            Tuple<float, float, float> previousGeneratedPreviewPoint = null; 

            foreach (var rawPreviewPoint in rawPreviewPoints)
            {
                // Time advances in whole steps, so the engine stops at the first step at or after
                // the point's time.
                while (time < rawPreviewPoint.Item1)
                {
                    Run(functionGenerator);
                    time += calculationSteps;
                }

                var outputNegative = rawPreviewPoint.Item2;
                var outputPositive = rawPreviewPoint.Item3;

                if (blockConfiguration.PeakSweepEnable)
                {
                    var sweepNegativeFactor = rawPreviewPoint.Item2 / normalizedNegativePeakValue;
                    // +Infinity marks a flat segment. If the previous raw point was also flat, its
                    // computed level is reused, with Offset removed again because it was already
                    // added, so both ends of the segment share one level.
                    if (float.IsPositiveInfinity(rawPreviewPoint.Item2))
                    {
                        if (previousGeneratedPreviewPoint != null && float.IsPositiveInfinity(previousGeneratedPreviewPoint.Item2))
                        {
                            outputNegative = calculatedPreviewPoints.Last().Item2 - blockConfiguration.Offset;
                        }
                        else
                        {
                            outputNegative = GetActualOutput(functionGenerator, blockConfiguration.PhysicalValuePreset) - blockConfiguration.Offset;
                            //This is a special case where the previous preview point was finite and the current function generator output value has been calculated multiple times but still the actual value of the functiongen is given by GetOutputValue
                        }
                    }
                    else
                    {
                        // An infinite ratio is treated as 0.
                        if (double.IsInfinity(sweepNegativeFactor))
                        {
                            sweepNegativeFactor = 0;
                        }

                        // A lower bound of -5 with a base peak of -10 gives factor 0.5, so the
                        // result is minus half the current swept amplitude.
                        outputNegative =
                            (float)(-GetAmplitudeSweepCalculatedAmplitude(functionGenerator,blockConfiguration.PhysicalValuePreset) *
                                    sweepNegativeFactor);
                    }

                    var sweepPositiveFactor = rawPreviewPoint.Item3 / normalizedPositivePeakValue;
                    if (float.IsPositiveInfinity(rawPreviewPoint.Item2))
                    {
                        if (previousGeneratedPreviewPoint != null && float.IsPositiveInfinity(previousGeneratedPreviewPoint.Item3))
                        {
                            outputPositive = calculatedPreviewPoints.Last().Item3 - blockConfiguration.Offset;
                        }
                        else
                        {
                            outputPositive = GetActualOutput(functionGenerator, blockConfiguration.PhysicalValuePreset) - blockConfiguration.Offset;
                        }
                    }
                    else
                    {
                        if (double.IsInfinity(sweepPositiveFactor))
                        {
                            sweepPositiveFactor = 0;
                        }

                        outputPositive =
                            (float)(GetAmplitudeSweepCalculatedAmplitude(functionGenerator,blockConfiguration.PhysicalValuePreset) *
                                    sweepPositiveFactor);
                    }
                }
                
                // Offset is added here for every point, which is why levels meant to end at 0 were
                // stored as -Offset.
                calculatedPreviewPoints.Add(new Tuple<float, float, float>(
                    rawPreviewPoint.Item1,
                    LimitValueToConstraints(blockConfiguration, constraints, outputNegative + blockConfiguration.Offset), 
                    LimitValueToConstraints(blockConfiguration, constraints, outputPositive + blockConfiguration.Offset)));

                // Stores the raw point, not the calculated one, so the infinity check sees the
                // marker.
                previousGeneratedPreviewPoint = rawPreviewPoint;
            }

            FreeInstance(functionGenerator);
            return calculatedPreviewPoints;
        }


        /// <summary>
        /// Returns the time in seconds needed to complete numberOfPeriods cycles. Data point
        /// waveforms return 0, and triangles multiply the largest data x by the count: x 0.5 and 3
        /// periods give 1.5 s. With no positive frequency it returns infinity; otherwise it runs
        /// the engine and adds up phase until it reaches 2 pi times the count.
        /// </summary>
        public unsafe float GetDurationForPeriods(FuncGenBlockConfiguration blockConfiguration, FuncGenSequenceConfiguration sequenceConfiguration, double numberOfPeriods)
        {
            if (blockConfiguration.BaseFunctionType == Waveform.UserDefined || blockConfiguration.BaseFunctionType == Waveform.Aap)
            {
                //Return zero, because the user defined waveform will always have a length of full periods -> No partial period available
                return 0;
            }

            if (blockConfiguration.BaseFunctionType == Waveform.Triangle)
            {
                if (blockConfiguration.DataPoints.Count >= 1)
                {
                    return (float)(blockConfiguration.DataPoints.Max(x => x.Item1) * numberOfPeriods);
                }

                return 0;
            }

            // Without a positive frequency the phase never grows, so the periods never end.
            if (blockConfiguration.FrequencySweepEnable ? Math.Max(blockConfiguration.FrequencySweepStartValue, blockConfiguration.FrequencySweepEndValue) <= 0 : blockConfiguration.Frequency <= 0)
            {
                return float.PositiveInfinity;
            }
            
            var aapInput = 0f;

            var functionGenerator = ConfigureFunctionGenerator(blockConfiguration, sequenceConfiguration, 1, &aapInput);
            
            
            var executionFrequency = GetExecutionFrequency();
            var executionInterval = 1.0d / executionFrequency;
            var targetRadians = 2 * Math.PI * numberOfPeriods;
            
            var currentRadians = 0d;
            var calculationCycles = 0U;

            // Read before triggering; this value is integrated first, so the phase sum lags the
            // engine by one step.
            var frequencyPreviousValue = GetFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset);
            
            TriggerStart(functionGenerator);
            Run(functionGenerator);

            var currentFrequency = frequencyPreviousValue;

            Run(functionGenerator);
            
            //this frequency is the actual frequency generated by main inverter in main inverter cycles
            frequencyPreviousValue = GetFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset);
            
            //this value allows to calculate the running radians by integration with approximation of dT -> dPhi= frequency * 2*PI*dT
            currentRadians = currentRadians + currentFrequency * 2 * Math.PI * executionInterval;

            // Example at 50 Hz, 10000 Hz execution and one period: each step adds 2 pi times 50 /
            // 10000, about 0.0314 rad, so 200 steps reach 2 pi. One step is added before the loop,
            // so the loop counts 199 and the check below brings it to 200, which is 0.02 s. If
            // rounding leaves the sum just short, the loop counts 200 instead and the check does
            // not fire.
            while (currentRadians < targetRadians)
            {
                calculationCycles++;
                
                Run(functionGenerator);
                //store from last iteration
                currentFrequency = frequencyPreviousValue;
                
                // With a frequency sweep the engine's current sweep frequency is used; otherwise
                // the set frequency.
                frequencyPreviousValue = blockConfiguration.FrequencySweepEnable ? GetFrequencySweepCalculatedFrequency(functionGenerator,blockConfiguration.PhysicalValuePreset) : GetFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset);
                
                currentRadians = currentRadians + currentFrequency * 2 * Math.PI * executionInterval;
            }

            // The tolerance scales with the target, one part in 1e10.
            if (currentRadians.AlmostEquals(targetRadians, targetRadians / 1e10))
            {
                //Meaning it is exactly an extra iteration --> Sometimes it is a bit below the exact value and no additional cycle is done. Thus the time is just a few nanoseconds less than required.
                calculationCycles++;
            }
            
            FreeInstance(functionGenerator);
            // Counted steps times the step length.
            return (float)(calculationCycles * executionInterval);
        }

        /// <summary>
        /// Creates and initialises a new handle, which the caller must free, and sends all block
        /// and sequence settings. The aapInput address is stored by the engine, so the caller's
        /// float must stay alive until the handle is freed.
        /// </summary>
        private unsafe IntPtr ConfigureFunctionGenerator(FuncGenBlockConfiguration blockConfiguration, FuncGenSequenceConfiguration sequenceConfiguration, float aapInputScaleFactor, float* aapInput)
        {
            var functionGenerator = GetNewInstance();
            // Init comes before any setter so the settings below are applied to an initialised
            // instance.
            Init(functionGenerator);
            SetType(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.BaseFunctionType);
            SetAmplitude(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakValue);
            SetOffset(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.Offset);
            SetFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.Frequency);
            SetRectifyAmplitudeEnable(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.RectifyAmplitudeEnable);
            SetRampTime(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.RampTime);
            SetNumberOfPeriods(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.BaseFunctionRepetitions);
            SetExpEnvelopeEnable(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.ExponentialEnvelopeEnable);
            // The time constant is sent only when the envelope is enabled.
            if (blockConfiguration.ExponentialEnvelopeEnable)
            {
                SetExponentialTimeConstant(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.ExponentialEnvelopeTimeConstant);
            }
            SetSymmetry(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.Symmetry);
            // The same address fills each of the three input slots.
            float*[] aapInputArray = { aapInput, aapInput, aapInput };

            // Triangle also uses the data point table, not only UserDefined and Aap; a null list
            // throws ArgumentException before the handle is returned.
            if (blockConfiguration.BaseFunctionType == Waveform.UserDefined || blockConfiguration.BaseFunctionType == Waveform.Triangle || blockConfiguration.BaseFunctionType == Waveform.Aap)
            {
                //Plausibility check
                if (blockConfiguration.DataPoints == null)
                {
                    throw new ArgumentException($"{nameof(blockConfiguration.DataPoints)} == null is not allowed when BaseFunctionType == FunctionGeneratorFunctionType.UserDefined or FunctionGeneratorFunctionType.Aap");
                }
                // The count is sent before the points themselves.
                SetNumberOfPoints(functionGenerator, blockConfiguration.PhysicalValuePreset,
                    (uint)blockConfiguration.DataPoints.Count);

                var i = 0U;

                foreach (var item in blockConfiguration.DataPoints)
                {
                    SetPoint(functionGenerator, blockConfiguration.PhysicalValuePreset, i, item.Item1, item.Item2);
                    i = i + 1;
                }
            }

            SetAAPInputType(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.AapInputType);
            SetAAPInput(functionGenerator, aapInputArray);
            SetInputScalingFactor(functionGenerator, blockConfiguration.PhysicalValuePreset, aapInputScaleFactor);
            SetAAPFilterEnable(functionGenerator, blockConfiguration.PhysicalValuePreset, false);
            if (blockConfiguration.AapInputFilterEnable)
            {
                SetInputFilterFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset, (uint)blockConfiguration.AapInputFilterCutOffFrequency);
            }
            // Sequence level settings: repetitions, the delay between them and the behaviour at
            // the end.
            SetSweepFunctionRepeatTimes(functionGenerator, sequenceConfiguration.BlockRepetitions);
            SetDelay(functionGenerator, sequenceConfiguration.DelayBetweenBlockRepetitions);
            SetEndAction(functionGenerator, sequenceConfiguration.SequenceFinishBehaviour);
            // Sweep settings are sent only when a sweep is enabled; otherwise none of them reach
            // the engine.
            if (blockConfiguration.FrequencySweepEnable)
            {
                SetFrequencySweepEnable(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepEnable);
                SetFrequencySweepStartFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepStartValue);
                SetFrequencySweepStopFrequency(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepEndValue);
                SetFrequencySweepEndBehavior(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepEndBehaviour);
                SetFrequencySweepSweepMode(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepMode);
                SetFrequencySweepPointsPerSweep(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepPointsPerSweep);
                SetFrequencySweepDwellTimePerPoint(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepDwellTimePerPoint);
                SetFrequencySweepDwellPeriodsPerPoint(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepPeriodsPerPoint);
                SetFrequencySweepDwellMode(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepDwellMode);
                SetFrequencySweepSweepTime(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.FrequencySweepTime);
                SetSweepBlockTime(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.BlockTime);
            }
            if (blockConfiguration.PeakSweepEnable)
            {
                SetPeakSweepEnable(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepEnable);
                SetPeakSweepStart(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepStartValue);
                SetPeakSweepStop(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepEndValue);
                SetPeakSweepEndBehavior(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepEndBehaviour);
                SetPeakSweepSweepMode(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepMode);
                SetPeakSweepPointsPerSweep(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepPointsPerSweep);
                SetPeakSweepDwellTimePerPoint(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepDwellTimePerPoint);
                SetPeakSweepSweepTime(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.PeakSweepTime);
                // Block time is sent in both sweep branches, so it is set when either sweep is
                // active.
                SetSweepBlockTime(functionGenerator, blockConfiguration.PhysicalValuePreset, blockConfiguration.BlockTime);
            }
            // The function, the general enable and the manual trigger are set last, after all
            // the parameters are in place, so the caller can call TriggerStart and Run straight
            // away.
            EnableFunction(functionGenerator, blockConfiguration.PhysicalValuePreset, true);
            SetGeneralEnable(functionGenerator, true);
            SetTriggerMode(functionGenerator, FunctionGeneratorTriggerMode.Manual);
            return functionGenerator;
        }

        private float GetPeakValueForPeakSweep(FuncGenBlockConfiguration blockConfiguration)
        {
            // Larger magnitude of start and end: start -3 and end 2 give 3.
            return Math.Max(Math.Abs(blockConfiguration.PeakSweepStartValue), Math.Abs(blockConfiguration.PeakSweepEndValue));
        }

        /// <summary>
        /// Clamps a value to the system limits for the block's physical quantity. The maximum is
        /// applied first, then the minimum, so if min exceeded max the result would be min. With
        /// limits 0 to 1000, 1200 becomes 1000, -5 becomes 0 and +Infinity becomes 1000. Any other
        /// preset leaves both limits at 0, so every value becomes 0.
        /// </summary>
        private float LimitValueToConstraints(FuncGenBlockConfiguration blockConfiguration, ApplicationLogic.Base.System.SystemConstraintsConfiguration constraints, float valueToLimit)
        {
            var min = 0f;
            var max = 0f;
            switch (blockConfiguration.PhysicalValuePreset)
            {
                case FunctionGeneratorPhysicalQuantity.Voltage:
                    min = constraints.MinimalSystemVoltage;
                    max = constraints.MaximalSystemVoltage;
                    break;
                case FunctionGeneratorPhysicalQuantity.Current:
                    min = constraints.MinimalSystemCurrent;
                    max = constraints.MaximalSystemCurrent;
                    break;
                case FunctionGeneratorPhysicalQuantity.Power:
                    min = constraints.MinimalSystemPower;
                    max = constraints.MaximalSystemPower;
                    break;
            }
            valueToLimit = valueToLimit > max ? max : valueToLimit;
            valueToLimit = valueToLimit < min ? min : valueToLimit;

            return valueToLimit;
        }

        #endregion
    }
}
