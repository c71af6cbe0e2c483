namespace Ixmeto.G5.Api.System
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Threading;

    using Ixmeto.G5.Api.System.Internals;
    using Ixmeto.Common.Logging;
    using Ch.Ixmeto.Common.Syncronisation;
    using Ixmeto.G5.Common;

    /// <summary>
    /// Provides methods allowing to configure the function generator.
    /// </summary>
    public sealed class FunctionGeneratorBlockConfiguration : Ixmeto.G5.Api.Internals.ApiBase
    {
        /// <summary>
        /// Gets the base function generator control mode.
        /// </summary>
        /// <returns>The base function generator control mode.</returns>
        public FunctionGeneratorControlMode GetControlMode()
        {
            // Every public member follows this pattern: the work runs through InvokeApiSpecific
            // and inside a guard on ApiLockObject with ApiTimeOutTimeInMilliSeconds. Getters take
            // the read guard, setters the write guard, so reads may overlap each other but never a
            // write.
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    var selectedFunction = Configuration.GetSelectedFunction();
                    // The conversion runs inside the read guard. If the stored function is not one
                    // of the three quantities it maps, the ArgumentException escapes from here and
                    // the using block still releases the guard.
                    return ConvertPhysicalQuantityToControlMode(selectedFunction);
                }
            });
        }

        /// <summary>
        /// Sets the base function generator control mode.
        /// </summary>
        /// <param name="controlMode">The base function generator control mode.</param>
        public void SetControlMode(FunctionGeneratorControlMode controlMode)
        {
            InvokeApiSpecific(() =>
            {
                // The write guard excludes all readers and other writers for the duration of the
                // change.
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The conversion runs before SetSelectedFunction. An unmapped control mode
                    // throws before anything is written, so the stored selection stays unchanged.
                    var physicalQuantity = ConvertControlModeToPhysicalQuantity(controlMode);
                    Configuration.SetSelectedFunction(physicalQuantity);
                }
            });
        }

        /// <summary>
        /// Gets the base function.
        /// </summary>
        /// <returns>The base function.</returns>
        public FunctionGeneratorFunctionType GetBaseFunction()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetBasicWaveform();
                }
            });
        }

        /// <summary>
        /// Sets the base function.
        /// </summary>
        /// <param name="functionType">The base function.</param>
        public void SetBaseFunction(FunctionGeneratorFunctionType functionType)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetBasicWaveform(functionType);
                }
            });
        }

        /// <summary>
        /// Enables the manual scaling.
        /// </summary>
        public void EnableManualScaling()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.EnableManualScaling();
                }
            });
        }

        /// <summary>
        /// Disables the manual scaling.
        /// </summary>
        public void DisableManualScaling()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.DisableManualScaling();
                }
            });
        }

        /// <summary>
        /// Indicates whether or not the manual scaling is enabled.
        /// </summary>
        /// <returns>True if the manual scaling is enabled, False otherwise.</returns>
        public bool IsManualScalingEnabled()
        {
            return InvokeApiSpecific<bool>(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.IsManualScalingEnabled();
                }
            });
        }

        /// <summary>
        /// Gets ramp-time.
        /// </summary>
        /// <returns>The ramp-time value in [s].</returns>
        public float GetRampTime()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetRampTime();
                }
            });
        }

        /// <summary>
        /// Sets ramp-time.
        /// </summary>
        /// <param name="rampTime">The requested ramp-time value in [s].</param>
        public void SetRampTime(float rampTime)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // No range check happens here; any float, including negative or NaN, is passed
                    // on to the configuration.
                    Configuration.SetRampTime(rampTime);
                }
            });
        }

        /// <summary>
        /// Gets the number of repetitions of the basic function.
        /// </summary>
        /// <returns>The number of repetitions.</returns>
        public uint GetBaseFunctionRepetitions()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetBasicFunctionRepetitions();
                }
            });
        }

        /// <summary>
        /// Sets the number of repetitions of the basic function.
        /// </summary>
        /// <param name="repeats">The number of repetitions.</param>
        public void SetBaseFunctionRepetitions(uint repeats)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The count is unsigned, so negative repetitions cannot be requested. Zero is
                    // passed on unchecked.
                    Configuration.SetBasicFunctionRepetitions(repeats);
                }
            });
        }

        /// <summary>
        /// Gets the peak amplitude value.
        /// </summary>
        /// <returns>The peak value.</returns>
        public float GetPeakValue()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetPeakValue();
                }
            });
        }

        /// <summary>
        /// Sets the peak amplitude value.
        /// </summary>
        /// <param name="value">The peak value.</param>
        public void SetPeakValue(float value)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetPeakValue(value);
                }
            });
        }

        /// <summary>
        /// Gets the offset amplitude value.
        /// </summary>
        /// <returns>The offset value.</returns>
        public float GetOffset()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetOffset();
                }
            });
        }

        /// <summary>
        /// Sets the offset amplitude value.
        /// </summary>
        /// <param name="offset">The offset value.</param>
        public void SetOffset(float offset)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetOffset(offset);
                }
            });
        }

        /// <summary>
        /// Gets the frequency value.
        /// </summary>
        /// <returns>The frequency value in [Hz].</returns>
        public float GetFrequency()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetFrequency();
                }
            });
        }

        /// <summary>
        /// Sets the frequency value.
        /// </summary>
        /// <param name="frequency">The frequency value in [Hz].</param>
        public void SetFrequency(float frequency)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetFrequency(frequency);
                }
            });
        }

        /// <summary>
        /// Gets the symmetry value.
        /// </summary>
        /// <returns>The symmetry value in [%].</returns>
        public float GetSymmetry()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetSymmetry();
                }
            });
        }

        /// <summary>
        /// Sets the symmetry value.
        /// </summary>
        /// <param name="symmetry">The symmetry value in [%].</param>
        public void SetSymmetry(float symmetry)
        {
            InvokeApiSpecific(() =>
            {
                // The range check runs before the write guard is taken, so a bad value is rejected
                // without waiting on the lock. Both ends are inclusive: 0 and 100 are accepted,
                // -0.1 and 100.1 are not. A NaN passes both comparisons because every comparison
                // with NaN is false.
                if (symmetry < 0 || symmetry > 100)
                    throw LogException(new ArgumentOutOfRangeException("symmetry"));
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetSymmetry(symmetry);
                }
            });
        }

        /// <summary>
        /// Enables the function generator's input filter.
        /// </summary>
        public void EnableAapInputFilter()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.EnableAapInputFilter();
                }
            });
        }

        /// <summary>
        /// Disables the function generator's input filter.
        /// </summary>
        public void DisableAapInputFilter()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.DisableAapInputFilter();
                }
            });
        }

        /// <summary>
        /// Indicates if the function generator's input filter is enabled.
        /// </summary>
        /// <returns>True if the function generator's input filter is enabled, False otherwise.</returns>
        public bool IsAapInputFilterEnabled()
        {
            return InvokeApiSpecific<bool>(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.IsAapInputFilterEnabled();
                }
            });
        }

        /// <summary>
        /// Gets the cut-off frequency of the function generator's input filter.
        /// </summary>
        /// <returns>The cut-off frequency in [Hz].</returns>
        public float GetAapInputFilterCutOffFrequency()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetAapInputFilterCutOffFrequency();
                }
            });
        }

        /// <summary>
        /// Sets the cut-off frequency of the function generator's input filter.
        /// </summary>
        /// <param name="frequency">The requested cut-off frequency value in [Hz].</param>
        public void SetAapInputFilterCutOffFrequency(float frequency)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The cut-off frequency is forwarded unchecked. Its limits, if any, belong to
                    // the configuration object.
                    Configuration.SetAapInputFilterCutOffFrequency(frequency);
                }
            });
        }

        /// <summary>
        /// Gets the gain of the function generator's input.
        /// </summary>
        /// <returns>The scale value.</returns>
        public float GetAapInputScale()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetAapInputScale();
                }
            });
        }

        /// <summary>
        /// Sets the gain of the function generator's input.
        /// </summary>
        /// <param name="scale">The requested scale value.</param>
        public void SetAapInputScale(float scale)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetAapInputScale(scale);
                }
            });
        }

        /// <summary>
        /// Enables an exponential envelope.
        /// </summary>
        public void EnableExponentialEnvelope()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.EnableExponentialEnvelope();
                }
            });
        }

        /// <summary>
        /// Disables the exponential envelope.
        /// </summary>
        public void DisableExponentialEnvelope()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.DisableExponentialEnvelope();
                }
            });
        }

        /// <summary>
        /// Indicates whether or not the exponential envelope mode is enabled.
        /// </summary>
        /// <returns>True if the exponential envelope is enabled, False otherwise.</returns>
        public bool IsExponentialEnvelopeEnabled()
        {
            return InvokeApiSpecific<bool>(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.IsExponentialEnvelopeEnabled();
                }
            });
        }

        /// <summary>
        /// Gets the exponential envelope's time constant.
        /// </summary>
        /// <returns>The exponential envelope's time constant.</returns>
        public float GetExponentialEnvelopeTimeConstant()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetExponentialEnvelopeTimeConstant();
                }
            });
        }

        /// <summary>
        /// Sets the exponential envelope's time constant.
        /// </summary>
        /// <param name="time">The requested time constant value in [s].</param>
        public void SetExponentialEnvelopeTimeConstant(float time)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The time constant is in seconds and is forwarded unchecked.
                    Configuration.SetExponentialEnvelopeTimeConstant(time);
                }
            });
        }

        /// <summary>
        /// Gets the physical quantity of the function generator's input.
        /// </summary>
        /// <returns>The physical quantity of the function generator's input.</returns>
        public FunctionGeneratorPhysicalQuantity GetAapPhysicalQuantityInput()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetAapPhysicalQuantityInput();
                }
            });
        }

        /// <summary>
        /// Sets the physical quantity of the function generator's input.
        /// </summary>
        /// <param name="physicalQuantityInput">The requested physical quantity of the function generator's input.</param>
        public void SetAapPhysicalQuantityInput(FunctionGeneratorPhysicalQuantity physicalQuantityInput)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The input quantity is stored as given. It is separate from the control mode
                    // set by SetControlMode, which goes through the conversion helpers.
                    Configuration.SetAapPhysicalQuantityInput(physicalQuantityInput);
                }
            });
        }

        /// <summary>
        /// Gets the current number of function points that are defined.
        /// </summary>
        /// <returns>The current number of function points.</returns>
        public uint GetNumberOfFunctionPoints()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetNumberOfFunctionPoints();
                }
            });
        }

        /// <summary>
        /// Gets all function points that are defined.
        /// </summary>
        /// <returns>A list of tuples representing a function point. Item1 = X-Value, Item2 = Y-Value</returns>
        public IList<Tuple<float, float>> GetFunctionPoints()
        {
            // The list comes back exactly as the configuration returns it, without the conversion
            // done in GetFunctionPointsArray.
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetFunctionPoints();
                }
            });
        }

        /// <summary>
        /// Gets all function points that are defined.
        /// </summary>
        /// <returns>A array of points representing a function point.</returns>
        public Point[] GetFunctionPointsArray()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The list is read and copied under the same read guard, so a concurrent
                    // SetFunctionPoints cannot change the count between sizing the array and
                    // filling it.
                    var functionPoints = Configuration.GetFunctionPoints();
                    // The array length equals the point count. An empty point list gives an empty
                    // array, not null.
                    var functionPointsArray = new Point[functionPoints.Count];

                    for (int functionPointIndex = 0; functionPointIndex < functionPoints.Count; functionPointIndex++)
                    {
                        // Item1 maps to the point's X value and Item2 to its Y value, matching the
                        // tuple order of GetFunctionPoints.
                        functionPointsArray[functionPointIndex] = new Point(functionPoints[functionPointIndex].Item1, functionPoints[functionPointIndex].Item2);
                    }

                    return functionPointsArray;
                }
            });
        }

        /// <summary>
        /// Sets the function points of the waveform generator.
        /// </summary>
        /// <param name="points">The new list of function points.</param>
        public void SetFunctionPoints(IList<Tuple<float, float>> points)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The caller's list is passed straight through without checks or conversion.
                    // Any limit such as GetMaximalNumberOfFunctionPoints is left to the
                    // configuration object.
                    Configuration.SetFunctionPoints(points);
                }
            });
        }

        /// <summary>
        /// Sets the function points of the waveform generator.
        /// </summary>
        /// <param name="points">The new array of function points.</param>
        public void SetFunctionPointsArray(Point[] points)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // A fresh collection is filled and handed over in one call, so the
                    // configuration never sees a partially converted list.
                    var functionPoints = new ObservableCollection<Tuple<float, float>>();

                    // The array order is kept as the point order. A null array makes the foreach
                    // throw inside the guard before SetFunctionPoints is reached. An empty array
                    // passes an empty collection.
                    foreach (Point point in points)
                    {
                        // Each Point becomes (XValue, YValue), the same tuple layout
                        // SetFunctionPoints and GetFunctionPoints use.
                        functionPoints.Add(new Tuple<float, float>(point.XValue, point.YValue));
                    }

                    Configuration.SetFunctionPoints(functionPoints);
                }
            });
        }

        /// <summary>
        /// Removes all function points.
        /// </summary>
        public void RemoveAllFunctionPoints()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.RemoveAllFunctionPoints();
                }
            });
        }

        /// <summary>
        /// Gets the maximal number of function points.
        /// </summary>
        /// <returns>The maximal number of function points.</returns>
        public uint GetMaximalNumberOfFunctionPoints()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The public name says Maximal, while the configuration member is
                    // GetMaximumNumberOfPoints.
                    return Configuration.GetMaximumNumberOfPoints();
                }
            });
        }

        /// <summary>
        /// Enables the frequency sweep.
        /// </summary>
        public void EnableFrequencySweep()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.EnableFrequencySweep();
                }
            });
        }

        /// <summary>
        /// Disables the frequency sweep.
        /// </summary>
        public void DisableFrequencySweep()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.DisableFrequencySweep();
                }
            });
        }

        /// <summary>
        /// Indicates whether or not the frequency sweep is enabled.
        /// </summary>
        /// <returns>True if the frequency sweep is enabled, False otherwise.</returns>
        public bool IsFrequencySweepEnabled()
        {
            return InvokeApiSpecific<bool>(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.IsFrequencySweepEnabled();
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters.
        /// </summary>
        /// <param name="frequencySweepParameters">The frequency sweep parameters.</param>
        [Obsolete("This method is obsolete. Use method SetLinearFrequencySweepConfiguration, SetLinearStepFrequencySweepConfiguration, SetExponentialFrequencySweepConfiguration or SetExponentialStepFrequencySweepConfiguration instead.")]
        public void SetFrequencySweepParameters(FrequencySweepParameters frequencySweepParameters)
        {
            // Kept for older callers; the attribute lists the typed sweep setters that replace it.
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetFrequencySweepParameters(frequencySweepParameters);
                }
            });
        }

        /// <summary>
        /// Gets the frequency sweep parameters.
        /// </summary>
        /// <returns>The frequency sweep parameters.</returns>
        [Obsolete("This method is obsolete. Use method GetFrequencySweepConfiguration instead.")]
        public FrequencySweepParameters GetFrequencySweepParameters()
        {
            // Kept for older callers; GetFrequencySweepConfiguration returns the newer
            // configuration type.
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetFrequencySweepParameters();
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for linear sweep with steady progress time.
        /// </summary>
        /// <param name="steadyFrequencySweepConfiguration">Configuration of frequency sweep with steady progress time.</param>
        public void SetLinearFrequencySweepConfiguration(SteadyFrequencySweepConfiguration steadyFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // Linear and exponential sweeps share the same configuration classes. Only the
                    // method chosen decides the sweep shape, so the wrong setter silently gives
                    // the other curve.
                    Configuration.SetLinearFrequencySweepConfiguration(steadyFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for linear sweep with steps based on time.
        /// </summary>
        /// <param name="timeStepFrequencySweepConfiguration">Configuration of frequency sweep with steps based on time.</param>
        public void SetLinearStepFrequencySweepConfiguration(TimeStepFrequencySweepConfiguration timeStepFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // Overloads are resolved by the argument type. A time-step configuration goes
                    // to the time-step setter and a periods-step configuration to the periods-step
                    // setter.
                    Configuration.SetLinearTimeStepFrequencySweepConfiguration(timeStepFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for linear sweep with steps based on periods.
        /// </summary>
        /// <param name="periodsStepFrequencySweepConfiguration">Configuration of frequency sweep with steps based on periods.</param>
        public void SetLinearStepFrequencySweepConfiguration(PeriodsStepFrequencySweepConfiguration periodsStepFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // Periods-based steps exist for frequency sweeps only; the peak sweep setters
                    // below accept steady and time-step configurations alone.
                    Configuration.SetLinearPeriodsStepFrequencySweepConfiguration(periodsStepFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for exponential sweep with steady progress time.
        /// </summary>
        /// <param name="steadyFrequencySweepConfiguration">Configuration of frequency sweep with steady progress time.</param>
        public void SetExponentialFrequencySweepConfiguration(SteadyFrequencySweepConfiguration steadyFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetExponentialFrequencySweepConfiguration(steadyFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for exponential sweep with steps based on time.
        /// </summary>
        /// <param name="timeStepFrequencySweepConfiguration">Configuration of frequency sweep with steps based on time.</param>
        public void SetExponentialStepFrequencySweepConfiguration(TimeStepFrequencySweepConfiguration timeStepFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetExponentialTimeStepFrequencySweepConfiguration(timeStepFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the frequency sweep parameters for exponential sweep with steps based on periods.
        /// </summary>
        /// <param name="periodsStepFrequencySweepConfiguration">Configuration of frequency sweep with steps based on periods.</param>
        public void SetExponentialStepFrequencySweepConfiguration(PeriodsStepFrequencySweepConfiguration periodsStepFrequencySweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetExponentialPeriodsStepFrequencySweepConfiguration(periodsStepFrequencySweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Gets the frequency sweep parameters.
        /// </summary>
        /// <returns>The frequency sweep parameters.</returns>
        public FrequencySweepConfiguration GetFrequencySweepConfiguration()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetFrequencySweepConfiguration();
                }
            });
        }

        /// <summary>
        /// Enables the peak sweep.
        /// </summary>
        public void EnablePeakSweep()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.EnablePeakSweep();
                }
            });
        }

        /// <summary>
        /// Disables the peak sweep.
        /// </summary>
        public void DisablePeakSweep()
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.DisablePeakSweep();
                }
            });
        }

        /// <summary>
        /// Indicates whether or not the peak sweep is enabled.
        /// </summary>
        /// <returns>True if the peak sweep is enabled, False otherwise.</returns>
        public bool IsPeakSweepEnabled()
        {
            return InvokeApiSpecific<bool>(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.IsPeakSweepEnabled();
                }
            });
        }

        /// <summary>
        /// Sets the peak sweep's parameters.
        /// </summary>
        /// <param name="peakSweepParameters">The requested peak sweep parameters.</param>
        [Obsolete("This method is obsolete. Use method SetLinearPeakSweepConfiguration, SetLinearStepPeakSweepConfiguration, SetExponentialPeakSweepConfiguration or SetExponentialStepPeakSweepConfiguration instead.")]
        public void SetPeakSweepParameters(PeakSweepParameters peakSweepParameters)
        {
            // Kept for older callers; the attribute lists the typed peak sweep setters that
            // replace it.
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetPeakSweepParameters(peakSweepParameters);
                }
            });
        }

        /// <summary>
        /// Gets the peak sweep's parameters.
        /// </summary>
        /// <returns>The peak sweep parameters.</returns>
        [Obsolete("This method is obsolete. Use method GetPeakSweepConfiguration instead.")]
        public PeakSweepParameters GetPeakSweepParameters()
        {
            // Kept for older callers; GetPeakSweepConfiguration returns the newer configuration
            // type.
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetPeakSweepParameters();
                }
            });
        }

        /// <summary>
        /// Sets the peak sweep parameters for linear sweep with steady progress time.
        /// </summary>
        /// <param name="steadyPeakSweepConfiguration">Configuration of peak sweep with steady progress time.</param>
        public void SetLinearPeakSweepConfiguration(SteadyPeakSweepConfiguration steadyPeakSweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // As with the frequency sweep, the linear and exponential peak setters take
                    // the same configuration classes and differ only by the method called.
                    Configuration.SetLinearPeakSweepConfiguration(steadyPeakSweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the peak sweep parameters for linear sweep with steps based on time.
        /// </summary>
        /// <param name="timeStepPeakSweepConfiguration">Configuration of peak sweep with steps based on time.</param>
        public void SetLinearStepPeakSweepConfiguration(TimeStepPeakSweepConfiguration timeStepPeakSweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetLinearTimeStepPeakSweepConfiguration(timeStepPeakSweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the peak sweep parameters for exponential sweep with steady progress time.
        /// </summary>
        /// <param name="steadyPeakSweepConfiguration">Configuration of peak sweep with steady progress time.</param>
        public void SetExponentialPeakSweepConfiguration(SteadyPeakSweepConfiguration steadyPeakSweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetExponentialPeakSweepConfiguration(steadyPeakSweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Sets the peak sweep parameters for exponential sweep with steps based on time.
        /// </summary>
        /// <param name="timeStepPeakSweepConfiguration">Configuration of peak sweep with steps based on time.</param>
        public void SetExponentialStepPeakSweepConfiguration(TimeStepPeakSweepConfiguration timeStepPeakSweepConfiguration)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    Configuration.SetExponentialTimeStepPeakSweepConfiguration(timeStepPeakSweepConfiguration);
                }
            });
        }

        /// <summary>
        /// Gets the peak sweep parameters.
        /// </summary>
        /// <returns>The peak sweep parameters.</returns>
        public PeakSweepConfiguration GetPeakSweepConfiguration()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.GetPeakSweepConfiguration();
                }
            });
        }

        /// <summary>
        /// Calculates the block time
        /// </summary>
        /// <returns>Block time in [s]</returns>
        public float CalculateBlockTime()
        {
            return InvokeApiSpecific(() =>
            {
                // The block time is computed under the exclusive write guard rather than a read
                // guard. It waits until every reader and writer on ApiLockObject has finished and
                // blocks all of them while it runs.
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Configuration.CalculateBlockTime();
                }
            });
        }

        /// <summary>
        /// The setter is private so only the constructor and SetConnection replace the
        /// configuration object.
        /// </summary>
        private FuncGenBlockConfiguration Configuration { get; set; }

        /// <summary>
        /// A private parameterless constructor keeps outside code from creating an instance without
        /// a preview, loggers and locks.
        /// </summary>
        private FunctionGeneratorBlockConfiguration()
        {
        }

        /// <summary>
        /// The preview lock is passed to the base class only; every method shown here guards with
        /// ApiLockObject alone. callerId defaults to 0 when the caller gives none.
        /// </summary>
        internal FunctionGeneratorBlockConfiguration(Ixmeto.G5.Api.System.Internals.FuncGeneratorPreview preview, ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject, byte callerId = 0)
            : base(logger, apiLockObject, apiPreviewLockObject)
        {
            // The block settings and the caller id come from the preview object, not from the
            // callerId argument. The callerId argument only reaches the base class through
            // SetConnection below, so the two ids can differ.
            Configuration = new FuncGenBlockConfiguration(preview.BlockSettings, preview.CallerId);

            // The instance counts as connected as soon as it is built. Configuration has just been
            // assigned, so it is non-null while Initialized is true.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // CallerId is assigned before Initialized so both are set together whether connecting
            // or disconnecting.
            CallerId = callerId;
            Initialized = connected;

            // A disconnect drops the Configuration reference. SetConnection(true, ...) does not
            // rebuild it, so a later reconnect still leaves Configuration null. Only the
            // constructor creates it.
            if (Initialized == false)
            {
                Configuration = null;
            }
        }

        /// <summary>
        /// This mapping and ConvertPhysicalQuantityToControlMode must stay exact inverses. A
        /// control mode added to one switch but not the other would be settable but throw on
        /// GetControlMode, or the reverse.
        /// </summary>
        private FunctionGeneratorPhysicalQuantity ConvertControlModeToPhysicalQuantity(FunctionGeneratorControlMode controlMode)
        {
            switch (controlMode)
            {
                case FunctionGeneratorControlMode.Current:
                    return FunctionGeneratorPhysicalQuantity.Current;
                case FunctionGeneratorControlMode.Voltage:
                    return FunctionGeneratorPhysicalQuantity.Voltage;
                case FunctionGeneratorControlMode.Power:
                    return FunctionGeneratorPhysicalQuantity.Power;
                // Any enum value outside the three handled cases, including an undefined numeric
                // cast, ends here. The message carries only the parameter name.
                default:
                    throw new ArgumentException("controlMode");
            }
        }

        /// <summary>
        /// Only current, voltage and power are mapped. Any other stored physical
        /// quantity makes GetControlMode throw instead of returning a default.
        /// </summary>
        private FunctionGeneratorControlMode ConvertPhysicalQuantityToControlMode(FunctionGeneratorPhysicalQuantity physicalQuantity)
        {
            switch (physicalQuantity)
            {
                case FunctionGeneratorPhysicalQuantity.Current:
                    return FunctionGeneratorControlMode.Current;
                case FunctionGeneratorPhysicalQuantity.Power:
                    return FunctionGeneratorControlMode.Power;
                case FunctionGeneratorPhysicalQuantity.Voltage:
                    return FunctionGeneratorControlMode.Voltage;
                default:
                    throw new ArgumentException("physicalQuantity");
            }
        }
    }
}
