/*
 * Wraps one function-generator block's settings object and turns its property-style state into
 * get/set/enable/disable calls, and into bundled sweep configuration objects. Every value lives on
 * the BlockSettings instance given to the constructor. Getters first call UpdateValueOfProperty
 * with the name of the property they are about to read. Setters assign without that call.
 * Frequency and peak sweeps each save several fields in one SaveSweepSettings call: the public
 * Set...Configuration methods pick a sweep mode, delegate to a private helper that supplies
 * derived or kept values, and rethrow ArgumentOutOfRangeException as ArgumentException that names
 * the caller's parameter.
 */
using Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using Ixmeto.G5.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixmeto.G5.Api.System.Internals
{
    /// <summary>
    /// Holds no state of its own beyond the constructor arguments; several instances built on the
    /// same BlockSettings would read and write the same values.
    /// </summary>
    internal sealed class FuncGenBlockConfiguration
    {
        /// <summary>
        /// Being private, this constructor keeps outside code from building an instance without a
        /// settings object to delegate to.
        /// </summary>
        private FuncGenBlockConfiguration() { }

        /// <summary>
        /// The settings object is kept as given and is used by every member below. Nothing here
        /// checks it for null, so a null argument only fails on the first member call.
        /// </summary>
        internal FuncGenBlockConfiguration(FuncGenBlockSettings blockSettings, byte callerId)
        {
            CallerId = callerId;
            BlockSettings = blockSettings;
        }

        private byte CallerId { get; set; }

        /// <summary>
        /// Get-only, so the wrapped settings object cannot be swapped after construction; all state
        /// changes go through its properties and methods.
        /// </summary>
        private FuncGenBlockSettings BlockSettings { get; }

        /// <summary>
        /// Uses the same refresh-then-read pattern as the other getters: the string passed to
        /// UpdateValueOfProperty names the property returned on the next line, so renaming one
        /// without the other breaks the pairing.
        /// </summary>
        internal FunctionGeneratorPhysicalQuantity GetSelectedFunction()
        {
            BlockSettings.UpdateValueOfProperty("PhysicalReferencePresetType");
            return BlockSettings.PhysicalReferencePresetType;
        }


        /// <summary>
        /// Assigns straight to the settings property; nothing is refreshed or validated here.
        /// </summary>
        internal void SetSelectedFunction(FunctionGeneratorPhysicalQuantity physicalQuantity)
        {
            BlockSettings.PhysicalReferencePresetType = physicalQuantity;
        }

        /// <summary>
        /// Converts the internal waveform enum into the public function-type enum one member at a
        /// time, after refreshing BaseFunctionType.
        /// </summary>
        internal FunctionGeneratorFunctionType GetBasicWaveform()
        {
            BlockSettings.UpdateValueOfProperty("BaseFunctionType");
            // Each of the four internal waveforms maps to the public member of the same name. For
            // example, Triangle read from the settings is returned as
            // FunctionGeneratorFunctionType.Triangle.
            switch (BlockSettings.BaseFunctionType)
            {
                case FunctionGeneratorWaveformInternal.Sine:
                    return FunctionGeneratorFunctionType.Sine;

                case FunctionGeneratorWaveformInternal.Rectangle:
                    return FunctionGeneratorFunctionType.Rectangle;

                case FunctionGeneratorWaveformInternal.Triangle:
                    return FunctionGeneratorFunctionType.Triangle;

                case FunctionGeneratorWaveformInternal.UserDefined:
                    return FunctionGeneratorFunctionType.UserDefined;

                // Any internal value outside the four handled cases ends in NotSupportedException
                // instead of a default waveform, so a new internal waveform needs a case here.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reverse of GetBasicWaveform: it maps the public function type to the internal waveform
        /// before storing it.
        /// </summary>
        internal void SetBasicWaveform(FunctionGeneratorFunctionType functionType)
        {
            FunctionGeneratorWaveformInternal waveformType;

            // The local is definitely assigned in every case that does not throw, which the
            // compiler requires before the assignment after the switch.
            switch (functionType)
            {
                case FunctionGeneratorFunctionType.Sine:
                    waveformType = FunctionGeneratorWaveformInternal.Sine;
                    break;

                case FunctionGeneratorFunctionType.Rectangle:
                    waveformType = FunctionGeneratorWaveformInternal.Rectangle;
                    break;

                case FunctionGeneratorFunctionType.Triangle:
                    waveformType = FunctionGeneratorWaveformInternal.Triangle;
                    break;

                case FunctionGeneratorFunctionType.UserDefined:
                    waveformType = FunctionGeneratorWaveformInternal.UserDefined;
                    break;

                // An unmapped public value throws before BaseFunctionType is touched, so the
                // stored waveform stays unchanged.
                default:
                    throw new NotSupportedException();
            }

            BlockSettings.BaseFunctionType = waveformType;
        }

        /// <summary>
        /// The Enable/Disable pairs in this class only set a boolean on the settings object.
        /// Reading the value back goes through the matching Is... method.
        /// </summary>
        internal void EnableManualScaling()
        {
            BlockSettings.EnableManualScaling = true;
        }


        internal void DisableManualScaling()
        {
            BlockSettings.EnableManualScaling = false;
        }


        /// <summary>
        /// Returns the stored flag without calling UpdateValueOfProperty first, unlike
        /// IsExponentialEnvelopeEnabled and IsAapInputFilterEnabled.
        /// </summary>
        internal bool IsManualScalingEnabled()
        {
            return BlockSettings.EnableManualScaling;
        }

        /// <summary>
        /// The refresh string must match the property name, here BaseFunctionRepetitions, the same
        /// as in every other getter below.
        /// </summary>
        internal uint GetBasicFunctionRepetitions()
        {
            BlockSettings.UpdateValueOfProperty("BaseFunctionRepetitions");
            return BlockSettings.BaseFunctionRepetitions;
        }

        internal void SetBasicFunctionRepetitions(uint repeats)
        {
            BlockSettings.BaseFunctionRepetitions = repeats;
        }

        internal float GetPeakValue()
        {
            BlockSettings.UpdateValueOfProperty("PeakValue");
            return BlockSettings.PeakValue;
        }

        internal void SetPeakValue(float value)
        {
            BlockSettings.PeakValue = value;
        }

        internal float GetOffset()
        {
            BlockSettings.UpdateValueOfProperty("Offset");
            return BlockSettings.Offset;
        }

        internal void SetOffset(float offset)
        {
            BlockSettings.Offset = offset;
        }

        internal float GetSymmetry()
        {
            BlockSettings.UpdateValueOfProperty("Symmetry");
            return BlockSettings.Symmetry;
        }

        internal void SetSymmetry(float symmetry)
        {
            BlockSettings.Symmetry = symmetry;
        }

        internal float GetFrequency()
        {
            BlockSettings.UpdateValueOfProperty("Frequency");
            return BlockSettings.Frequency;
        }

        internal void SetFrequency(float frequency)
        {
            BlockSettings.Frequency = frequency;
        }

        internal void EnableExponentialEnvelope()
        {
            BlockSettings.ExponentialEnvelopeEnable = true;
        }

        internal void DisableExponentialEnvelope()
        {
            BlockSettings.ExponentialEnvelopeEnable = false;
        }

        /// <summary>
        /// Refreshes ExponentialEnvelopeEnable before returning it, so the value can differ from
        /// what the last EnableExponentialEnvelope or DisableExponentialEnvelope call wrote.
        /// </summary>
        internal bool IsExponentialEnvelopeEnabled()
        {
            BlockSettings.UpdateValueOfProperty("ExponentialEnvelopeEnable");
            return BlockSettings.ExponentialEnvelopeEnable;
        }

        internal float GetExponentialEnvelopeTimeConstant()
        {
            BlockSettings.UpdateValueOfProperty("ExponentialEnvelopeTimeConstant");
            return BlockSettings.ExponentialEnvelopeTimeConstant;
        }

        internal void SetExponentialEnvelopeTimeConstant(float timeConstant)
        {
            BlockSettings.ExponentialEnvelopeTimeConstant = timeConstant;
        }

        internal float GetRampTime()
        {
            BlockSettings.UpdateValueOfProperty("RampTime");
            return BlockSettings.RampTime;
        }

        internal void SetRampTime(float rampTime)
        {
            BlockSettings.RampTime = rampTime;
        }

        internal void EnableAapInputFilter()
        {
            BlockSettings.AapInputFilterEnable = true;
        }

        internal void DisableAapInputFilter()
        {
            BlockSettings.AapInputFilterEnable = false;
        }

        internal bool IsAapInputFilterEnabled()
        {
            BlockSettings.UpdateValueOfProperty("AapInputFilterEnable");
            return BlockSettings.AapInputFilterEnable;
        }

        internal float GetAapInputFilterCutOffFrequency()
        {
            BlockSettings.UpdateValueOfProperty("AapInputFilterCutOffFrequency");
            return BlockSettings.AapInputFilterCutOffFrequency;
        }

        internal void SetAapInputFilterCutOffFrequency(float frequency)
        {
            BlockSettings.AapInputFilterCutOffFrequency = frequency;
        }

        internal float GetAapInputScale()
        {
            BlockSettings.UpdateValueOfProperty("AapInputScale");
            return BlockSettings.AapInputScale;
        }

        internal void SetAapInputScale(float scale)
        {
            BlockSettings.AapInputScale = scale;
        }

        /// <summary>
        /// The AAP input quantity is stored in AapInputType; the method name and the property name
        /// differ, and the refresh string must use the property name.
        /// </summary>
        internal FunctionGeneratorPhysicalQuantity GetAapPhysicalQuantityInput()
        {
            BlockSettings.UpdateValueOfProperty("AapInputType");
            return BlockSettings.AapInputType;
        }

        internal void SetAapPhysicalQuantityInput(FunctionGeneratorPhysicalQuantity physicalQuantityInput)
        {
            BlockSettings.AapInputType = physicalQuantityInput;
        }

        /// <summary>
        /// Refreshes DataPoints and converts its int Count to uint. Count is never negative, so the
        /// cast keeps the value, and an empty collection gives 0.
        /// </summary>
        internal uint GetNumberOfFunctionPoints()
        {
            BlockSettings.UpdateValueOfProperty("DataPoints");
            return (uint)BlockSettings.DataPoints.Count;
        }

        /// <summary>
        /// Returns the DataPoints property value as an IList after the refresh, rather than
        /// building a new list here.
        /// </summary>
        internal IList<Tuple<float, float>> GetFunctionPoints()
        {
            BlockSettings.UpdateValueOfProperty("DataPoints");
            return BlockSettings.DataPoints;
        }

        /// <summary>
        /// The ObservableCollection constructor copies the items of points into a new collection,
        /// so later edits to the caller's list do not reach the settings. A null argument makes
        /// that constructor throw ArgumentNullException.
        /// </summary>
        internal void SetFunctionPoints(IList<Tuple<float, float>> points)
        {
            BlockSettings.DataPoints = new ObservableCollection<Tuple<float, float>>(points);
        }

        /// <summary>
        /// Since ObservableCollection implements IList, C# overload resolution picks this more
        /// specific overload for an ObservableCollection argument. That instance is stored as is,
        /// without a copy.
        /// </summary>
        internal void SetFunctionPoints(ObservableCollection<Tuple<float, float>> points)
        {
            BlockSettings.DataPoints = points;
        }

        /// <summary>
        /// Clearing goes through the settings object's own DeleteAllDataPointItemsOnDevice call
        /// instead of assigning an empty collection to DataPoints.
        /// </summary>
        internal void RemoveAllFunctionPoints()
        {
            BlockSettings.DeleteAllDataPointItemsOnDevice();
        }

        /// <summary>
        /// Returns the limit straight from the settings without a refresh call.
        /// </summary>
        internal uint GetMaximumNumberOfPoints()
        {
            return BlockSettings.FuncGenMaximumNumberOfPoints;
        }

        /// <summary>
        /// Only the enable flag on FrequencySweepSettings changes; the configured sweep values are
        /// left as they are.
        /// </summary>
        internal void EnableFrequencySweep()
        {
            BlockSettings.FrequencySweepSettings.SweepEnabled = true;
        }

        internal void DisableFrequencySweep()
        {
            BlockSettings.FrequencySweepSettings.SweepEnabled = false;
        }


        /// <summary>
        /// Here the refresh call goes to the nested FrequencySweepSettings object, not to
        /// BlockSettings, because SweepEnabled belongs to it.
        /// </summary>
        internal bool IsFrequencySweepEnabled()
        {
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepEnabled");
            return BlockSettings.FrequencySweepSettings.SweepEnabled;
        }


        /// <summary>
        /// Legacy path that takes a dwell time and a sweep time and derives the number of points
        /// from them with CalculatePointsPerSweep. Dwell periods are fixed at 1 and the dwell mode
        /// is TimePerPoint.
        /// </summary>
        [Obsolete]
        internal void SetFrequencySweepParameters(FrequencySweepParameters frequencySweepParameters)
        {
            try
            {
                // SweepEnabled is passed back with its current value, so saving parameters never
                // switches the sweep on or off. Arguments are positional: start, end, end
                // behaviour, mode, points, dwell time, sweep time, block time, dwell periods,
                // dwell mode and a final 1, in that order.
                BlockSettings.FrequencySweepSettings.SaveSweepSettings(
                    BlockSettings.FrequencySweepSettings.SweepEnabled,
                    frequencySweepParameters.StartValue,
                    frequencySweepParameters.EndValue,
                    frequencySweepParameters.SweepEndBehavior,
                    frequencySweepParameters.SweepMode,
                    BlockSettings.FrequencySweepSettings.CalculatePointsPerSweep(
                        frequencySweepParameters.DwellTimePerPoint,
                        frequencySweepParameters.SweepTime),
                    frequencySweepParameters.DwellTimePerPoint,
                    frequencySweepParameters.SweepTime,
                    frequencySweepParameters.BlockTime,
                    1,
                    FunctionGeneratorSweepDwellMode.TimePerPoint,
                    1);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                // ArgumentOutOfRangeException already derives from ArgumentException. Rewrapping
                // it reports the whole parameters object as the bad argument and keeps the
                // original exception as InnerException. Other exception types pass through
                // unchanged.
                throw new ArgumentException("Invalid frequency sweep parameters.", nameof(frequencySweepParameters), exception);
            }
        }

        /// <summary>
        /// Eight sweep properties are refreshed before the parameter object is built.
        /// PointsPerSweep is refreshed but is not among the constructor arguments.
        /// </summary>
        [Obsolete]
        internal FrequencySweepParameters GetFrequencySweepParameters()
        {
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("StartValue");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("EndValue");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepMode");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("PointsPerSweep");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("DwellTimePerPoint");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepTime");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("BlockTime");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepEndBehavior");

            // The constructor here takes SweepTime before DwellTimePerPoint, which is the reverse
            // of their order in SaveSweepSettings.
            return new FrequencySweepParameters(
                BlockSettings.FrequencySweepSettings.StartValue,
                BlockSettings.FrequencySweepSettings.EndValue,
                BlockSettings.FrequencySweepSettings.SweepMode,
                BlockSettings.FrequencySweepSettings.SweepTime,
                BlockSettings.FrequencySweepSettings.DwellTimePerPoint,
                BlockSettings.FrequencySweepSettings.BlockTime,
                BlockSettings.FrequencySweepSettings.SweepEndBehavior);
        }


        /// <summary>
        /// Each public sweep setter only chooses a sweep mode (Linear, LinearStep, Exponential or
        /// ExponentialStep) and a helper, then converts range errors from that helper into
        /// ArgumentException for its own parameter.
        /// </summary>
        internal void SetLinearFrequencySweepConfiguration(SteadyFrequencySweepConfiguration steadyFrequencySweepConfiguration)
        {
            try
            {
                SetSteadyFrequencySweepConfiguration(FunctionGeneratorSweepMode.Linear, steadyFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(steadyFrequencySweepConfiguration), exception);
            }
        }

        /// <summary>
        /// Both the time-step and the periods-step linear setters use
        /// FunctionGeneratorSweepMode.LinearStep; they differ only in dwell mode, which the helper
        /// sets.
        /// </summary>
        internal void SetLinearTimeStepFrequencySweepConfiguration(TimeStepFrequencySweepConfiguration timeStepFrequencySweepConfiguration)
        {
            try
            {
                SetTimeStepFrequencySweepConfiguration(FunctionGeneratorSweepMode.LinearStep, timeStepFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(timeStepFrequencySweepConfiguration), exception);
            }
        }

        /// <summary>
        /// Same LinearStep mode as the time-step variant, but the dwell is counted in periods per
        /// point.
        /// </summary>
        internal void SetLinearPeriodsStepFrequencySweepConfiguration(PeriodsStepFrequencySweepConfiguration periodsStepFrequencySweepConfiguration)
        {
            try
            {
                SetPeriodsStepFrequencySweepConfiguration(FunctionGeneratorSweepMode.LinearStep, periodsStepFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(periodsStepFrequencySweepConfiguration), exception);
            }
        }

        /// <summary>
        /// Same as SetLinearFrequencySweepConfiguration except that the mode is Exponential.
        /// </summary>
        internal void SetExponentialFrequencySweepConfiguration(SteadyFrequencySweepConfiguration steadyFrequencySweepConfiguration)
        {
            try
            {
                SetSteadyFrequencySweepConfiguration(FunctionGeneratorSweepMode.Exponential, steadyFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(steadyFrequencySweepConfiguration), exception);
            }
        }

        internal void SetExponentialTimeStepFrequencySweepConfiguration(TimeStepFrequencySweepConfiguration timeStepFrequencySweepConfiguration)
        {
            try
            {
                SetTimeStepFrequencySweepConfiguration(FunctionGeneratorSweepMode.ExponentialStep, timeStepFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(timeStepFrequencySweepConfiguration), exception);
            }
        }

        internal void SetExponentialPeriodsStepFrequencySweepConfiguration(PeriodsStepFrequencySweepConfiguration periodsStepFrequencySweepConfiguration)
        {
            try
            {
                SetPeriodsStepFrequencySweepConfiguration(FunctionGeneratorSweepMode.ExponentialStep, periodsStepFrequencySweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid frequency sweep configuration.", nameof(periodsStepFrequencySweepConfiguration), exception);
            }
        }

        /// <summary>
        /// A steady sweep only provides start, end, end behaviour, sweep time and block time.
        /// PointsPerSweep and DwellTimePerPoint are taken from the settings as currently held.
        /// Dwell periods are forced to 1 and the dwell mode to TimePerPoint.
        /// </summary>
        private void SetSteadyFrequencySweepConfiguration(FunctionGeneratorSweepMode sweepMode, SteadyFrequencySweepConfiguration steadyFrequencySweepConfiguration)
        {
            BlockSettings.FrequencySweepSettings.SaveSweepSettings(
                BlockSettings.FrequencySweepSettings.SweepEnabled,
                steadyFrequencySweepConfiguration.StartValue,
                steadyFrequencySweepConfiguration.EndValue,
                steadyFrequencySweepConfiguration.SweepEndBehavior,
                sweepMode,
                BlockSettings.FrequencySweepSettings.PointsPerSweep,
                BlockSettings.FrequencySweepSettings.DwellTimePerPoint,
                steadyFrequencySweepConfiguration.SweepTime,
                steadyFrequencySweepConfiguration.BlockTime,
                1,
                FunctionGeneratorSweepDwellMode.TimePerPoint,
                1);
        }

        /// <summary>
        /// A time-step sweep provides the points and the dwell time per point, and the total sweep
        /// time is derived from them. The stored dwell-periods value is kept unchanged.
        /// </summary>
        private void SetTimeStepFrequencySweepConfiguration(FunctionGeneratorSweepMode sweepMode, TimeStepFrequencySweepConfiguration timeStepFrequencySweepConfiguration)
        {
            // The dwell mode must be fixed before CalculateSweepTime, because that call receives
            // it as its first argument.
            var dwellMode = FunctionGeneratorSweepDwellMode.TimePerPoint;
            // Read from the settings without a refresh call, then used both in the sweep-time
            // calculation and in the save, so the stored periods value is written back unchanged.
            var dwellPeriodsPerPoint = BlockSettings.FrequencySweepSettings.DwellPeriodsPerPoint;

            // The sweep time is computed here, before saving, so that the saved SweepTime matches
            // the start, end, dwell and point count saved in the same call.
            var sweepTime = BlockSettings.FrequencySweepSettings.CalculateSweepTime(dwellMode, sweepMode,
                timeStepFrequencySweepConfiguration.StartValue, timeStepFrequencySweepConfiguration.EndValue, timeStepFrequencySweepConfiguration.DwellTimePerPoint,
                dwellPeriodsPerPoint, timeStepFrequencySweepConfiguration.PointsPerSweep);

            // Any ArgumentOutOfRangeException from CalculateSweepTime or from this save reaches
            // the public wrapper, which rethrows it as ArgumentException.
            BlockSettings.FrequencySweepSettings.SaveSweepSettings(
                BlockSettings.FrequencySweepSettings.SweepEnabled,
                timeStepFrequencySweepConfiguration.StartValue,
                timeStepFrequencySweepConfiguration.EndValue,
                timeStepFrequencySweepConfiguration.SweepEndBehavior,
                sweepMode,
                timeStepFrequencySweepConfiguration.PointsPerSweep,
                timeStepFrequencySweepConfiguration.DwellTimePerPoint,
                sweepTime,
                timeStepFrequencySweepConfiguration.BlockTime,
                dwellPeriodsPerPoint,
                dwellMode,
                1);
        }

        /// <summary>
        /// Mirrors the time-step helper, with the roles switched: the caller provides periods per
        /// point, and the stored DwellTimePerPoint is kept and reused.
        /// </summary>
        private void SetPeriodsStepFrequencySweepConfiguration(FunctionGeneratorSweepMode sweepMode, PeriodsStepFrequencySweepConfiguration periodsStepFrequencySweepConfiguration)
        {
            // PeriodsPerPoint tells CalculateSweepTime and SaveSweepSettings that the dwell is
            // counted in signal periods rather than in time.
            var dwellMode = FunctionGeneratorSweepDwellMode.PeriodsPerPoint;
            var dwellTimePerPoint = BlockSettings.FrequencySweepSettings.DwellTimePerPoint;

            // The sweep time is computed from start, end, the kept dwell time, the given periods
            // and the point count, then saved with them.
            var sweepTime = BlockSettings.FrequencySweepSettings.CalculateSweepTime(dwellMode, sweepMode,
                periodsStepFrequencySweepConfiguration.StartValue, periodsStepFrequencySweepConfiguration.EndValue, dwellTimePerPoint,
                periodsStepFrequencySweepConfiguration.DwellPeriodsPerPoint, periodsStepFrequencySweepConfiguration.PointsPerSweep);

            BlockSettings.FrequencySweepSettings.SaveSweepSettings(
                BlockSettings.FrequencySweepSettings.SweepEnabled,
                periodsStepFrequencySweepConfiguration.StartValue,
                periodsStepFrequencySweepConfiguration.EndValue,
                periodsStepFrequencySweepConfiguration.SweepEndBehavior,
                sweepMode,
                periodsStepFrequencySweepConfiguration.PointsPerSweep,
                dwellTimePerPoint,
                sweepTime,
                periodsStepFrequencySweepConfiguration.BlockTime,
                periodsStepFrequencySweepConfiguration.DwellPeriodsPerPoint,
                dwellMode,
                1);
        }

        /// <summary>
        /// Refreshes all ten sweep fields, including DwellMode and DwellPeriodsPerPoint, so that
        /// the returned configuration can describe steady, time-step and periods-step sweeps alike.
        /// </summary>
        internal FrequencySweepConfiguration GetFrequencySweepConfiguration()
        {
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("StartValue");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("EndValue");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepEndBehavior");

            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepMode");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("PointsPerSweep");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("DwellMode");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("DwellTimePerPoint");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("DwellPeriodsPerPoint");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("SweepTime");
            BlockSettings.FrequencySweepSettings.UpdateValueOfProperty("BlockTime");

            // In this constructor SweepEndBehavior comes last, while in SaveSweepSettings it comes
            // fourth; the arguments are positional, so keep the order.
            return new FrequencySweepConfiguration(
                BlockSettings.FrequencySweepSettings.StartValue,
                BlockSettings.FrequencySweepSettings.EndValue,
                BlockSettings.FrequencySweepSettings.SweepMode,
                BlockSettings.FrequencySweepSettings.PointsPerSweep,
                BlockSettings.FrequencySweepSettings.DwellMode,
                BlockSettings.FrequencySweepSettings.DwellTimePerPoint,
                BlockSettings.FrequencySweepSettings.DwellPeriodsPerPoint,
                BlockSettings.FrequencySweepSettings.SweepTime,
                BlockSettings.FrequencySweepSettings.BlockTime,
                BlockSettings.FrequencySweepSettings.SweepEndBehavior);
        }

        /// <summary>
        /// Peak sweeps use a separate PeakSweepSettings object with the same members as the
        /// frequency sweep, so enabling one sweep does not change the other.
        /// </summary>
        internal void EnablePeakSweep()
        {
            BlockSettings.PeakSweepSettings.SweepEnabled = true;
        }

        internal void DisablePeakSweep()
        {
            BlockSettings.PeakSweepSettings.SweepEnabled = false;
        }

        /// <summary>
        /// Refreshes SweepEnabled on the peak sweep settings before reading it, just like
        /// IsFrequencySweepEnabled does for the frequency sweep.
        /// </summary>
        internal bool IsPeakSweepEnabled()
        {
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepEnabled");
            return BlockSettings.PeakSweepSettings.SweepEnabled;
        }

        /// <summary>
        /// Peak counterpart of SetFrequencySweepParameters: the point count is derived from dwell
        /// time and sweep time, dwell periods are 1 and the dwell mode is TimePerPoint.
        /// </summary>
        [Obsolete]
        internal void SetPeakSweepParameters(PeakSweepParameters peakSweepParameters)
        {
            try
            {
                // The current peak SweepEnabled value is passed through, so the enable state stays
                // as it was.
                BlockSettings.PeakSweepSettings.SaveSweepSettings(
                    BlockSettings.PeakSweepSettings.SweepEnabled,
                    peakSweepParameters.StartValue,
                    peakSweepParameters.EndValue,
                    peakSweepParameters.SweepEndBehavior,
                    peakSweepParameters.SweepMode,
                    BlockSettings.PeakSweepSettings.CalculatePointsPerSweep(
                        peakSweepParameters.DwellTimePerPoint,
                        peakSweepParameters.SweepTime),
                    peakSweepParameters.DwellTimePerPoint,
                    peakSweepParameters.SweepTime,
                    peakSweepParameters.BlockTime,
                    1,
                    FunctionGeneratorSweepDwellMode.TimePerPoint,
                    1);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                // Reports range errors against the peakSweepParameters argument and keeps the
                // original exception as InnerException.
                throw new ArgumentException("Invalid peak sweep parameters.", nameof(peakSweepParameters), exception);
            }
        }

        /// <summary>
        /// Same eight refreshes as the frequency version, on the peak settings. PointsPerSweep is
        /// refreshed but not passed to the constructor.
        /// </summary>
        [Obsolete]
        internal PeakSweepParameters GetPeakSweepParameters()
        {
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("StartValue");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("EndValue");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepMode");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("PointsPerSweep");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("DwellTimePerPoint");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepTime");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("BlockTime");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepEndBehavior");

            return new PeakSweepParameters(
                BlockSettings.PeakSweepSettings.StartValue,
                BlockSettings.PeakSweepSettings.EndValue,
                BlockSettings.PeakSweepSettings.SweepMode,
                BlockSettings.PeakSweepSettings.SweepTime,
                BlockSettings.PeakSweepSettings.DwellTimePerPoint,
                BlockSettings.PeakSweepSettings.BlockTime,
                BlockSettings.PeakSweepSettings.SweepEndBehavior);
        }

        /// <summary>
        /// The public peak setters follow the same pattern as the frequency ones: a fixed sweep
        /// mode, a private helper, and rewrapping of ArgumentOutOfRangeException.
        /// </summary>
        internal void SetLinearPeakSweepConfiguration(SteadyPeakSweepConfiguration steadyPeakSweepConfiguration)
        {
            try
            {
                SetSteadyPeakSweepConfiguration(FunctionGeneratorSweepMode.Linear, steadyPeakSweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid peak sweep configuration.", nameof(steadyPeakSweepConfiguration), exception);
            }
        }

        /// <summary>
        /// Uses LinearStep; SetExponentialTimeStepPeakSweepConfiguration differs only by passing
        /// ExponentialStep.
        /// </summary>
        internal void SetLinearTimeStepPeakSweepConfiguration(TimeStepPeakSweepConfiguration timeStepPeakSweepConfiguration)
        {
            try
            {
                SetTimeStepPeakSweepConfiguration(FunctionGeneratorSweepMode.LinearStep, timeStepPeakSweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid peak sweep configuration.", nameof(timeStepPeakSweepConfiguration), exception);
            }
        }

        internal void SetExponentialPeakSweepConfiguration(SteadyPeakSweepConfiguration steadyPeakSweepConfiguration)
        {
            try
            {
                SetSteadyPeakSweepConfiguration(FunctionGeneratorSweepMode.Exponential, steadyPeakSweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid peak sweep configuration.", nameof(steadyPeakSweepConfiguration), exception);
            }
        }

        internal void SetExponentialTimeStepPeakSweepConfiguration(TimeStepPeakSweepConfiguration timeStepPeakSweepConfiguration)
        {
            try
            {
                SetTimeStepPeakSweepConfiguration(FunctionGeneratorSweepMode.ExponentialStep, timeStepPeakSweepConfiguration);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ArgumentException("Invalid peak sweep configuration.", nameof(timeStepPeakSweepConfiguration), exception);
            }
        }

        /// <summary>
        /// As in the frequency steady helper, the stored PointsPerSweep and DwellTimePerPoint are
        /// kept, while dwell periods and dwell mode are forced to 1 and TimePerPoint.
        /// </summary>
        private void SetSteadyPeakSweepConfiguration(FunctionGeneratorSweepMode sweepMode, SteadyPeakSweepConfiguration steadyPeakSweepConfiguration)
        {
            BlockSettings.PeakSweepSettings.SaveSweepSettings(
                BlockSettings.PeakSweepSettings.SweepEnabled,
                steadyPeakSweepConfiguration.StartValue,
                steadyPeakSweepConfiguration.EndValue,
                steadyPeakSweepConfiguration.SweepEndBehavior,
                sweepMode,
                BlockSettings.PeakSweepSettings.PointsPerSweep,
                BlockSettings.PeakSweepSettings.DwellTimePerPoint,
                steadyPeakSweepConfiguration.SweepTime,
                steadyPeakSweepConfiguration.BlockTime,
                1,
                FunctionGeneratorSweepDwellMode.TimePerPoint,
                1);
        }

        /// <summary>
        /// Derives the peak sweep time from the caller's points and dwell time before saving.
        /// </summary>
        private void SetTimeStepPeakSweepConfiguration(FunctionGeneratorSweepMode sweepMode, TimeStepPeakSweepConfiguration timeStepPeakSweepConfiguration)
        {
            var dwellMode = FunctionGeneratorSweepDwellMode.TimePerPoint;

            // The calculation is given the stored DwellPeriodsPerPoint. The save below writes 1
            // and TimePerPoint as literals instead of reusing the locals.
            var sweepTime = BlockSettings.PeakSweepSettings.CalculateSweepTime(dwellMode, sweepMode,
                timeStepPeakSweepConfiguration.StartValue, timeStepPeakSweepConfiguration.EndValue, timeStepPeakSweepConfiguration.DwellTimePerPoint,
                BlockSettings.PeakSweepSettings.DwellPeriodsPerPoint, timeStepPeakSweepConfiguration.PointsPerSweep);

            BlockSettings.PeakSweepSettings.SaveSweepSettings(
                BlockSettings.PeakSweepSettings.SweepEnabled,
                timeStepPeakSweepConfiguration.StartValue,
                timeStepPeakSweepConfiguration.EndValue,
                timeStepPeakSweepConfiguration.SweepEndBehavior,
                sweepMode,
                timeStepPeakSweepConfiguration.PointsPerSweep,
                timeStepPeakSweepConfiguration.DwellTimePerPoint,
                sweepTime,
                timeStepPeakSweepConfiguration.BlockTime,
                1,
                FunctionGeneratorSweepDwellMode.TimePerPoint,
                1);
        }

        /// <summary>
        /// Refreshes only the eight fields that PeakSweepConfiguration carries; there is no dwell
        /// mode or dwell-periods value here.
        /// </summary>
        internal PeakSweepConfiguration GetPeakSweepConfiguration()
        {
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("StartValue");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("EndValue");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepEndBehavior");

            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepMode");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("PointsPerSweep");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("DwellTimePerPoint");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("SweepTime");
            BlockSettings.PeakSweepSettings.UpdateValueOfProperty("BlockTime");

            // The argument order differs from the frequency version: DwellTimePerPoint comes
            // before SweepTime, and SweepEndBehavior comes last.
            return new PeakSweepConfiguration(
                BlockSettings.PeakSweepSettings.StartValue,
                BlockSettings.PeakSweepSettings.EndValue,
                BlockSettings.PeakSweepSettings.SweepMode,
                BlockSettings.PeakSweepSettings.PointsPerSweep,
                BlockSettings.PeakSweepSettings.DwellTimePerPoint,
                BlockSettings.PeakSweepSettings.SweepTime,
                BlockSettings.PeakSweepSettings.BlockTime,
                BlockSettings.PeakSweepSettings.SweepEndBehavior);
        }

        /// <summary>
        /// Delegates directly to the settings object's CalculateBlockTime without refreshing any
        /// property first.
        /// </summary>
        internal float CalculateBlockTime()
        {
            return BlockSettings.CalculateBlockTime();
        }
    }
}
