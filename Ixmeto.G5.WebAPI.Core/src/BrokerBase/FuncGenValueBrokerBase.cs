using System.Collections.Generic;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Helper.FuncGen;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using static Ixmeto.G5.WebAPI.Core.Models.FuncGen.FuncGenModel;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    /// <summary>
    /// A base class for value brokers concerning FuncGen commands and values.
    /// </summary>
    public abstract class FuncGenValueBrokerBase :
        ValueProviderBase,
        IFuncGenValueBroker
    {
        /// <summary>
        /// A logging component
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("FuncGen");

        /// <summary>
        /// The model for all FuncGen data.
        /// </summary>
        protected FuncGenModel Model { get; set; }

        /// <summary>
        /// The variable for the StateCommandDictionary
        /// </summary>
        protected readonly StateValidCommandsDictionary StateCommandDict;

        /// <summary>
        /// Creates a new instance of <see cref="FuncGenValueBrokerBase"/>.
        /// </summary>
        /// <param name="valPropagator">An instance of <see cref="IFuncGenValuePropagator"/> used to propagate value changes.</param>
        /// <param name="connectionMgr">An instance of <see cref="ITargetConnectionManager"/>.</param>
        /// <param name="settings">An instance of <see cref="IWebApiSettings"/>.</param>
        protected FuncGenValueBrokerBase(IFuncGenValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            // Fixed name for this base, set before anything else in the constructor runs.
            ProviderName = "FuncGenValueBrokerBase";
            // The dictionary must exist before InitializeStateCommandList fills it; until then,
            // CanExecuteCommand would find no state and deny every command.
            StateCommandDict = new StateValidCommandsDictionary();

            // Runs once per instance, so the allowed-command table is fixed from construction on
            // and never depends on the device.
            InitializeStateCommandList();
        }

        /// <inheritdoc/>
        protected override bool ReadValues()
        {
            // Starts true and is only cleared. One failed read makes the whole pass report
            // failure, but every other value is still read and stored.
            var success = true;

            // With no device connection, no getter is called and the model is reset to defaults in
            // the else branch.
            if (IsConnectedToTopConDevice())
            {
                // Each value follows the same rule. On success, the device value goes into the
                // model. On failure, a neutral fallback (0, false, Unknown or a new empty object)
                // is stored and success is cleared, so the model never keeps a value from an
                // earlier pass.
                var cycleTimeVal = GetCycleTime();
                if (cycleTimeVal.Item1)
                {
                    Model.CycleTime = cycleTimeVal.Item2;
                }
                else
                {
                    // This value is overwritten by the second cycle time read further down, so it
                    // does not last past this pass.
                    Model.CycleTime = 0;
                    success = false;
                }

                var stateVal = GetFuncGenState();
                if (stateVal.Item1)
                {
                    Model.ActualFuncGenState = stateVal.Item2;
                }
                else
                {
                    // Unknown has no entry in the state command table, so while the state cannot
                    // be read, IsCommandPossibleForState denies every command.
                    Model.ActualFuncGenState = FuncGenState.Unknown;
                    success = false;
                }

                var controlModeVal = GetFuncGenControlMode();
                if (controlModeVal.Item1)
                {
                    Model.FuncGenControlMode = controlModeVal.Item2;
                }
                else
                {
                    Model.FuncGenControlMode = FuncGenControlModeType.Unknown;
                    success = false;
                }

                // Second read of the cycle time. The value stored here is the one left in the
                // model after this pass; on failure it falls back to 1 rather than 0.
                var cycleTimeVal2 = GetCycleTime();
                if (cycleTimeVal2.Item1)
                {
                    Model.CycleTime = cycleTimeVal2.Item2;
                }
                else
                {
                    // Fallback differs from the first read. If both reads fail, the model ends the
                    // pass with a cycle time of 1.
                    Model.CycleTime = 1;
                    success = false;
                }

                var baseFunctionTypeVal = GetBaseFunction();
                if (baseFunctionTypeVal.Item1)
                {
                    Model.BaseFunction = baseFunctionTypeVal.Item2;
                }
                else
                {
                    // With Unknown, DetermineOptimalPreviewType does not read a function point
                    // list, since that only happens for UserDefined.
                    Model.BaseFunction = BaseFunctionType.Unknown;
                    success = false;
                }

                var peakValue = GetPeakValue();
                if (peakValue.Item1)
                {
                    Model.PeakValue = peakValue.Item2;
                }
                else
                {
                    Model.PeakValue = 0;
                    success = false;
                }

                var peakSweepEnabled = IsPeakSweepEnabled();
                if (peakSweepEnabled.Item1)
                {
                    Model.PeakSweepEnabled = peakSweepEnabled.Item2;
                }
                else
                {
                    Model.PeakSweepEnabled = false;
                    success = false;
                }

                var peakSweepParametersVal = GetPeakSweepParameters();
                if (peakSweepParametersVal.Item1)
                {
                    Model.PeakSweepParameters = peakSweepParametersVal.Item2;
                }
                else
                {
                    // A fresh parameter object rather than null, so later readers of the model can
                    // dereference it without a null check.
                    Model.PeakSweepParameters = new PeakSweepParameters();
                    success = false;
                }

                // Unpacked into named locals only for readability; the handling is the same as for
                // the other values.
                var valFrequency = GetFrequency();
                var isSuccessFrequency = valFrequency.Item1;
                var value = valFrequency.Item2;
                if (isSuccessFrequency)
                {
                    Model.Frequency = value;
                }
                else
                {
                    Model.Frequency = 0;
                    success = false;
                }

                var frequencySweepEnabled = IsFrequencySweepEnabled();
                if (frequencySweepEnabled.Item1)
                {
                    Model.FrequencySweepEnabled = frequencySweepEnabled.Item2;
                }
                else
                {
                    Model.FrequencySweepEnabled = false;
                    success = false;
                }

                var frequencySweepParametersVal = GetFrequencySweepParameters();
                if (frequencySweepParametersVal.Item1)
                {
                    Model.FrequencySweepParameters = frequencySweepParametersVal.Item2;
                }
                else
                {
                    // Not null, but a default FrequencySweepParameters.
                    // DetermineOptimalPreviewType uses sweep values only when both StartValue and
                    // EndValue are above 0.
                    Model.FrequencySweepParameters = new FrequencySweepParameters();
                    success = false;
                }

                var offsetValue = GetOffset();
                if (offsetValue.Item1)
                {
                    Model.Offset = offsetValue.Item2;
                }
                else
                {
                    Model.Offset = 0;
                    success = false;
                }

                var symmetryValue = GetSymmetry();
                if (symmetryValue.Item1)
                {
                    Model.Symmetry = symmetryValue.Item2;
                }
                else
                {
                    Model.Symmetry = 0;
                    success = false;
                }

                var baseFunctionRepetitionValue = GetBaseFunctionRepetition();
                if (baseFunctionRepetitionValue.Item1)
                {
                    Model.BaseFunctionRepetition = baseFunctionRepetitionValue.Item2;
                }
                else
                {
                    // 0 repetitions is passed on as read to FuncGenPreviewHelper in
                    // DetermineOptimalPreviewType.
                    Model.BaseFunctionRepetition = 0;
                    success = false;
                }

                var rampTimeValue = GetRampTime();
                if (rampTimeValue.Item1)
                {
                    Model.RampTime = rampTimeValue.Item2;
                }
                else
                {
                    Model.RampTime = 0;
                    success = false;
                }

                var exponentialEnvelopeTimeConstantValue = GetExponentialEnvelopeTimeConstant();
                if (exponentialEnvelopeTimeConstantValue.Item1)
                {
                    Model.ExponentialEnvelopeTimeConstant = exponentialEnvelopeTimeConstantValue.Item2;
                }
                else
                {
                    Model.ExponentialEnvelopeTimeConstant = 0;
                    success = false;
                }

                var exponentialEnvelopeEnabled = IsExponentialEnvelopeEnabled();
                if (exponentialEnvelopeEnabled.Item1)
                {
                    Model.ExponentialEnvelopeEnabled = exponentialEnvelopeEnabled.Item2;
                }
                else
                {
                    Model.ExponentialEnvelopeEnabled = false;
                    success = false;
                }

                var aapInputFilterCutOffFrequencyValue = GetAapInputFilterCutOffFrequency();
                if (aapInputFilterCutOffFrequencyValue.Item1)
                {
                    Model.AapInputFilterCutOffFrequency = aapInputFilterCutOffFrequencyValue.Item2;
                }
                else
                {
                    Model.AapInputFilterCutOffFrequency = 0;
                    success = false;
                }

                var aapInputFilterEnabled = IsAapInputFilterEnabled();
                if (aapInputFilterEnabled.Item1)
                {
                    Model.AapInputFilterEnabled = aapInputFilterEnabled.Item2;
                }
                else
                {
                    Model.AapInputFilterEnabled = false;
                    success = false;
                }

                var aapInputScaleValue = GetAapInputScale();
                if (aapInputScaleValue.Item1)
                {
                    Model.AapInputScale = aapInputScaleValue.Item2;
                }
                else
                {
                    Model.AapInputScale = 0;
                    success = false;
                }

                var manualScalingEnabled = IsManualScalingEnabled();
                if (manualScalingEnabled.Item1)
                {
                    Model.ManualScalingEnabled = manualScalingEnabled.Item2;
                }
                else
                {
                    Model.ManualScalingEnabled = false;
                    success = false;
                }

                var aapPhysicalQuantityInputValue = GetAapPhysicalQuantityInput();
                if (aapPhysicalQuantityInputValue.Item1)
                {
                    Model.AapPhysicalQuantityInputValue = aapPhysicalQuantityInputValue.Item2;
                }
                else
                {
                    // Unknown marks a failed read here; it is stored like any valid quantity.
                    Model.AapPhysicalQuantityInputValue = AapPhysicalQuantityInputType.Unknown;
                    success = false;
                }

                var blockRepetitionValue = GetBlockRepetitions();
                if (blockRepetitionValue.Item1)
                {
                    Model.BlockRepetitions = blockRepetitionValue.Item2;
                }
                else
                {
                    Model.BlockRepetitions = 0;
                    success = false;
                }

                var delayBetweenBlockRepetitionsValue = GetDelayBetweenBlockRepetitions();
                if (delayBetweenBlockRepetitionsValue.Item1)
                {
                    Model.DelayBetweenBlockRepetitions = delayBetweenBlockRepetitionsValue.Item2;
                }
                else
                {
                    Model.DelayBetweenBlockRepetitions = 0;
                    success = false;
                }

                var sequenceFinishedBehaviourValue = GetSequenceFinishedBehaviour();
                if (sequenceFinishedBehaviourValue.Item1)
                {
                    Model.SequenceFinishedBehaviour = sequenceFinishedBehaviourValue.Item2;
                }
                else
                {
                    Model.SequenceFinishedBehaviour = FuncGenBehaviour.Unknown;
                    success = false;
                }

                var triggerModeValue = GetTriggerMode();
                if (triggerModeValue.Item1)
                {
                    Model.TriggerMode = triggerModeValue.Item2;
                }
                else
                {
                    Model.TriggerMode = FuncGenTrigger.Unknown;
                    success = false;
                }

                var sequenceAutoLoadNumber = GetSequenceAutoLoadNumber();
                if (sequenceAutoLoadNumber.Item1)
                {
                    Model.SequenceAutoloadNumber = sequenceAutoLoadNumber.Item2;
                }
                else
                {
                    // The device reports -1 for a deactivated autoload, so 0 as a fallback is
                    // indistinguishable from a real sequence number 0.
                    Model.SequenceAutoloadNumber = 0;
                    success = false;
                }
            }
            else
            {
                // Without a connection, the model is reset as a whole instead of per value, and
                // the stream below still publishes it.
                Model.SetDefaultValues();
                Log.LogDebug("FuncGenValueBrokerBase: Reading skipped - not connected.");
                success = false;
            }

            // Asks the connection manager again instead of reusing the check above. A warning is
            // logged only when the link is up at this point, so a missing connection produces the
            // debug message alone.
            if (!success && ConnectionManager.IsConnectedToTopConDevice())
            {
                Log.LogWarning("FuncGenValueBrokerBase: At least one Value failed to read.");
            }

            // The model is published on every pass, whether it holds read values, fallbacks or
            // defaults.
            StreamObject = Model;
            return success;
        }

        /// <summary>
        /// Gets the function generators current control mode.
        /// </summary>
        /// <returns>Tupel containing a success flag, and a control mode type.</returns>
        public abstract (bool, FuncGenControlModeType) GetFuncGenControlMode();

        /// <summary>
        /// Sets the function generators control mode.
        /// </summary>
        /// <param name="mode">Control mode to be set.</param>
        /// <returns>Success state.</returns>
        public abstract bool SetFuncGenControlMode(FuncGenControlModeType mode);

        /// <summary>
        /// Gets the function generators actual state.
        /// </summary>
        /// <returns>Tupel containing a success flag, and an actual state.</returns>
        public abstract (bool, FuncGenState) GetFuncGenState();

        /// <summary>
        /// Executes a FuncGen command.
        /// </summary>
        /// <param name="command">Command to be executed.</param>
        /// <returns>Success flag.</returns>
        public abstract bool ExecuteCommand(FuncGenCommand command);

        /// <summary>
        /// Returns a flag whether the command is allowed in current state.
        /// </summary>
        public bool CanExecuteCommand(FuncGenCommand command)
        {
            // Reads the state live from the device instead of using Model.ActualFuncGenState, so
            // the check does not depend on the last ReadValues pass.
            var state = GetFuncGenState();
            if (state.Item1)
            {
                // Only a state read successfully is checked against the table.
                return IsCommandPossibleForState(state.Item2, command);
            }

            // If the state cannot be read, every command is treated as not allowed.
            return false;
        }

        /// <summary>
        /// Gets the function generators base function.
        /// </summary>
        /// <returns>Tupel containing a success flag, a base function type.</returns>
        public abstract (bool, BaseFunctionType) GetBaseFunction();

        /// <summary>
        /// Sets the function generators base function.
        /// </summary>
        /// <param name="baseFunctionType">Base function type.</param>
        /// <returns>Success.</returns>
        public abstract bool SetBaseFunction(BaseFunctionType baseFunctionType);

        /// <summary>
        /// Gets the peak or offset value.
        /// </summary>
        /// <returns>Tupel containing a success flag and the peak value in V/A.</returns>
        public abstract (bool, float) GetPeakValue();

        /// <summary>
        /// Sets the peak or offset value.
        /// </summary>
        /// <param name="amplitude">Peak value in V/A</param>
        /// <returns>Success.</returns>
        public abstract bool SetPeakValue(float amplitude);

        /// <summary>
        /// Gets a flag, whether peak sweep is enabled.
        /// </summary>
        /// <returns>Tupel containing a succes flag and a boolean whether PeakSweep is enabled.</returns>
        public abstract (bool, bool) IsPeakSweepEnabled();

        /// <summary>
        /// Enables or disables peak sweep.
        /// </summary>
        /// <returns>Success.</returns>
        public abstract bool EnablePeakSweep(bool enable);

        /// <summary>
        /// Gets the peak sweep parameters.
        /// </summary>
        /// <returns>Tupel containing a success flag and the peak sweep parameters.</returns>
        public abstract (bool, PeakSweepParameters) GetPeakSweepParameters();

        /// <summary>
        /// Sets the peak sweep parameters.
        /// </summary>
        /// <param name="parameters"><see cref="PeakSweepParameters"/></param>
        /// <returns>Success.</returns>
        public abstract bool SetPeakSweepParameters(PeakSweepParameters parameters);

        /// <summary>
        /// Gets the frequency of the function generators base function.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the frequency in Hz.</returns>
        public abstract (bool, float) GetFrequency();

        /// <summary>
        /// Sets the frequency of the function generators base function.
        /// </summary>
        /// <param name="value">Frequency in Hz.</param>
        /// <returns>Success.</returns>
        public abstract bool SetFrequency(float value);

        /// <summary>
        /// Gets a flag, whether frequency sweep is enabled.
        /// </summary>
        /// <returns>Tupel containing a success flag and a flag whether frequency sweep is enabled.</returns>
        public abstract (bool, bool) IsFrequencySweepEnabled();

        /// <summary>
        /// Enables or disables frequency sweep.
        /// </summary>
        /// <param name="enable">Whether frequency sweep is enabled.</param>
        /// <returns>Success.</returns>
        public abstract bool EnableFrequencySweep(bool enable);

        /// <summary>
        /// Gets the parameters of frequency sweep.
        /// </summary>
        /// <returns>Tupel containing a success flag and the frequency sweep parameters.</returns>
        public abstract (bool, FrequencySweepParameters) GetFrequencySweepParameters();

        /// <summary>
        /// Sets the parameters of frequency sweep.
        /// </summary>
        /// <param name="parameters"><see cref="FrequencySweepParameters"/></param>
        /// <returns>Success.</returns>
        public abstract bool SetFrequencySweepParameters(FrequencySweepParameters parameters);

        /// <summary>
        /// Gets the offset of the function.
        /// </summary>
        /// <returns>Tupel containing a success flag and the offset value.</returns>
        public abstract (bool, float) GetOffset();

        /// <summary>
        /// Sets the offset of the function.
        /// </summary>
        /// <param name="offset">Offset value in V/A</param>
        /// <returns>Success.</returns>
        public abstract bool SetOffset(float offset);

        /// <summary>
        /// Gets the symmetry of the base function.
        /// </summary>
        /// <returns>Tupel containing a success flag and the symmetry value in %.</returns>
        public abstract (bool, float) GetSymmetry();

        /// <summary>
        /// Sets the symmetry of the base function.
        /// </summary>
        /// <param name="symmetry">Symmetry in %.</param>
        /// <returns>Success.</returns>
        public abstract bool SetSymmetry(float symmetry);

        /// <summary>
        /// Gets the count of cycles of the base function.
        /// </summary>
        /// <returns>Tupel containing a success flag and the number of repeats.</returns>
        public abstract (bool, uint) GetBaseFunctionRepetition();

        /// <summary>
        /// Sets the count of cycles of the base function.
        /// </summary>
        /// <param name="repeatCount">Number of repeats of the base function.</param>
        /// <returns>Success.</returns>
        public abstract bool SetBaseFunctionRepetition(uint repeatCount);

        /// <summary>
        /// Gets the ramp time between periods of repetition.
        /// </summary>
        /// <returns>Tupel containing a success flag and the ramp time in s.</returns>
        public abstract (bool, float) GetRampTime();

        /// <summary>
        /// Sets the ramp time between periods of repetition.
        /// </summary>
        /// <param name="time">Ramp time in s.</param>
        /// <returns>Success.</returns>
        public abstract bool SetRampTime(float time);

        /// <summary>
        /// Gets the time constant of the exponential envelope.
        /// </summary>
        /// <returns>Tupel containing a success flag and the exponential envelope time constant in s.</returns>
        public abstract (bool, float) GetExponentialEnvelopeTimeConstant();

        /// <summary>
        /// Sets the time constant of the exponential envelope.
        /// </summary>
        /// <param name="timeConstant">Exponential envelope time constant in s.</param>
        /// <returns>Success.</returns>
        public abstract bool SetExponentialEnvelopeTimeConstant(float timeConstant);

        /// <summary>
        /// Gets a flag, whether exponential envelope is enabled.
        /// </summary>
        /// <returns>Tupel containing a success flag and a flag whether exponential envelope is enabled.</returns>
        public abstract (bool, bool) IsExponentialEnvelopeEnabled();

        /// <summary>
        /// Enables or disables exponential envelope.
        /// </summary>
        /// <param name="enable">Whether exponential envelope is enabled.</param>
        /// <returns>Success.</returns>
        public abstract bool EnableExponentialEnvelope(bool enable);

        /// <summary>
        /// Gets the cutoff frequency of the low pass filter in Hz.
        /// </summary>
        /// <returns>Tupel containing a success flag and the cutoff frequency in Hz.</returns>
        public abstract (bool, float) GetAapInputFilterCutOffFrequency();

        /// <summary>
        /// Sets the cutoff frequency of the low pass filter. Only valid in manual scaling mode and aap mode.
        /// </summary>
        /// <param name="frequency">Frequency in Hz.</param>
        /// <returns>Success.</returns>
        public abstract bool SetAapInputFilterCutOffFrequency(float frequency);

        /// <summary>
        /// Gets the scale of the input signal.
        /// </summary>
        /// <returns>Tupel containing a success flag and the input scale.</returns>
        public abstract (bool, float) GetAapInputScale();

        /// <summary>
        /// Sets the scale of the input signal. Only valid in manual scaling mode and aap mode.
        /// </summary>
        /// <param name="scaleFactor">Scale factor.</param>
        /// <returns>Success.</returns>
        public abstract bool SetAapInputScale(float scaleFactor);

        /// <summary>
        /// Gets the current sensed physical quantity of aap connection X7.
        /// </summary>
        /// <returns>Tupel containing a success flag and the current physical quantity.</returns>
        public abstract (bool, AapPhysicalQuantityInputType) GetAapPhysicalQuantityInput();

        /// <summary>
        /// Gets a flag, whether low pass input filter is enabled.
        /// </summary>
        /// <returns>Tupel containing a success flag and a flag whether low pass input filter is enabled.</returns>
        public abstract (bool, bool) IsAapInputFilterEnabled();

        /// <summary>
        /// Enables or disables low pass input filter.
        /// </summary>
        /// <param name="enable">Whether filter is enabled.</param>
        /// <returns>Success.</returns>
        public abstract bool EnableAapInputFilter(bool enable);

        /// <summary>
        /// Sets the physical quantity of aap connection X7. Only valid in aap input scaling mode.
        /// </summary>
        /// <param name="physicalQuantityInputType"><see cref="AapPhysicalQuantityInputType"/></param>
        /// <returns>Success.</returns>
        public abstract bool SetAapPhysicalQuantityInput(AapPhysicalQuantityInputType physicalQuantityInputType);

        /// <summary>
        /// Gets a flag, whether manual scaling is enabled.
        /// </summary>
        /// <returns>Tupel containing a success flag and a flag whether manual scaling is enabled.</returns>
        public abstract (bool, bool) IsManualScalingEnabled();

        /// <summary>
        /// Enables or disables manual scaling.
        /// </summary>
        /// <param name="enable">Whether manual scaling is enabled.</param>
        /// <returns>Success.</returns>
        public abstract bool EnableManualScaling(bool enable);

        /// <summary>
        /// Reads the function point list of the sequence.
        /// </summary>
        /// <returns>The function point list.</returns>
        public abstract FunctionPointList ReadFunctionPointList();

        /// <summary>
        /// Gets the maximum possible amount of function points.
        /// </summary>
        /// <returns>Tupel containing a success flag and the number of maximum points in the capacity of the Topcon.</returns>
        public abstract (bool, uint) GetMaxFunctionPoints();

        /// <summary>
        /// Deletes the function point list.
        /// </summary>
        public abstract bool DeleteFunctionPoints();

        /// <summary>
        /// Replaces the function point list.
        /// </summary>
        /// <returns>Success.</returns>
        public abstract bool ReplaceFunctionPointList(FunctionPointList newFunction);

        /// <summary>
        /// Gets the count of repetitions of the sequence.
        /// </summary>
        /// <returns>Tupel containing a success flag and the count of repetitions of the sequence.</returns>
        public abstract (bool, uint) GetBlockRepetitions();

        /// <summary>
        /// Sets the count of repetitions of the sequence.
        /// </summary>
        /// <param name="repetitions">Number of repetitions of the sequence.</param>
        /// <returns>Success.</returns>
        public abstract bool SetBlockRepetitions(uint repetitions);

        /// <summary>
        /// Gets the duration between the repetitions of the sequence.
        /// </summary>
        /// <returns>Tupel containing a success flag and the delay between the repetitions in s.</returns>
        public abstract (bool, float) GetDelayBetweenBlockRepetitions();

        /// <summary>
        /// Sets the duration between the repetitions of the sequence.
        /// </summary>
        /// <param name="delay">Delay in s.</param>
        /// <returns>Success.</returns>
        public abstract bool SetDelayBetweenBlockRepetitions(float delay);

        /// <summary>
        /// Gets the trigger mode for starting the function generator.
        /// </summary>
        /// <returns>Tupel containing a success flag and the trigger mode.</returns>
        public abstract (bool, FuncGenTrigger) GetTriggerMode();

        /// <summary>
        /// Sets the trigger mode for starting the function generator.
        /// </summary>
        /// <param name="mode">Trigger mode.</param>
        /// <returns>Success.</returns>
        public abstract bool SetTriggerMode(FuncGenTrigger mode);

        /// <summary>
        /// Gets the action which will be performed when the sequence execution finishes.
        /// </summary>
        /// <returns>Tupel containing a success flag and the action that will be performed when the sequence execution finished.</returns>
        public abstract (bool, FuncGenBehaviour) GetSequenceFinishedBehaviour();

        /// <summary>
        /// Sets the action which will be performed when the sequence execution finishes.
        /// </summary>
        /// <param name="behaviour">Behaviour to be set.</param>
        /// <returns>Success.</returns>
        public abstract bool SetSequenceFinishedBehaviour(FuncGenBehaviour behaviour);

        /// <summary>
        /// Reads the information about stored sequences.
        /// </summary>
        /// <returns>Dictionary containing the information.</returns>
        public abstract SequenceInfoItemDict ReadSequenceInfoDict();

        /// <summary>
        /// Deletes the information about stored sequences.
        /// </summary>
        /// <returns>Success.</returns>
        public abstract bool DeleteSequenceInfo(uint number);

        /// <summary>
        /// Stores a function as a numbered sequence.
        /// </summary>
        /// <param name="newSequence">All data of the new sequence.</param>
        public abstract bool StoreSequence(SequenceNumberNameItem newSequence);

        /// <summary>
        /// Gets the number of the function which will be loaded automatically at start up.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the number of the autoload function, -1 if deactivated.</returns>
        public abstract (bool, int) GetSequenceAutoLoadNumber();

        /// <summary>
        /// Sets the number of the function which will be loaded automatically at start up.
        /// </summary>
        /// <param name="number">Number of the function, -1 if deactivated.</param>
        public abstract bool SetSequenceAutoLoadNumber(int number);

        /// <summary>
        /// Loads a numbered function/sequence.
        /// </summary>
        public abstract bool LoadSequence(uint number);

        /// <summary>
        /// Gets the cycle time of the base function.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the cycle time in s.</returns>
        public abstract (bool, float) GetCycleTime();

        /// <summary>
        /// Gets the duration in seconds for the number of periods of the function generator.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the duration in seconds.</returns>
        public abstract (bool, float) GetDurationForPeriods(float numberOfPeriods);

        /// <summary>
        /// Calculates the curve.
        /// </summary>
        /// <returns>A list of float values, representing the curve.</returns>
        public abstract List<float> CalculateCurve();

        /// <summary>
        /// Calculates the envelope of the curve.
        /// </summary>
        /// <returns>A list of envelope values, representing the lower and the upper curve.</returns>
        public abstract List<EnvelopeValue> CalculateEnvelope();

        /// <summary>
        /// Calculates the optimized curve. All ramps are set to zero.
        /// </summary>
        /// <returns>A list of preview values, representing the curve.</returns>
        public abstract List<PreviewValue> CalculateOptimizedCurve();

        /// <summary>
        /// Calculates the full curve. All ramps are set that they appear not to be glitches.
        /// </summary>
        /// <returns>A list of preview values, representing the curve.</returns>
        public abstract List<PreviewValue> CalculateCurveFull();

        /// <summary>
        /// Gets the time range of the Preview.
        /// </summary>
        /// <returns>Tupel containing the success flag, and preview time as <see cref="PreviewTime"/>.</returns>
        public (bool, PreviewTime) GetPreviewTime()
        {
            // Always reports success and returns the model's own PreviewTime object, not a copy.
            // Changes to it by the caller affect the model.
            return (true, this.Model.PreviewTimeSettings);
        }

        /// <summary>
        /// Sets the time range of the preview.
        /// </summary>
        /// <param name="value">Preview time values as <see cref="PreviewTime"/>.</param>
        /// <returns>Success flag.</returns>
        public bool SetPreviewTime(PreviewTime value)
        {
            // Copies the two fields into the existing object instead of replacing it, so anyone
            // holding the object from GetPreviewTime sees the new values.
            this.Model.PreviewTimeSettings.StartTime = value.StartTime;
            this.Model.PreviewTimeSettings.Duration = value.Duration;
            return true;
        }

        /// <summary>
        /// Gets the count of screen pixels for visualization of the curve.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the model's number of pixels.</returns>
        public (bool, uint) GetAvailablePixel()
        {
            // A null model gives failure with 0 pixels instead of an exception.
            if (this.Model != null)
            {
                return (true, this.Model.NofScreenPixel);
            }

            return (false, 0);
        }

        /// <summary>
        /// Sets the count of screen pixels for visualization of the curve.
        /// </summary>
        /// <param name="nOfPixel">Screen pixel of client in x direction.</param>
        /// <returns>Success flag.</returns>
        public bool SetAvailablePixel(uint nOfPixel)
        {
            // With no model, the pixel count is discarded and false is returned.
            if (this.Model != null)
            {
                this.Model.NofScreenPixel = nOfPixel;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the ranges of invalid peak values.
        /// </summary>
        /// <returns>List of invalid peak value ranges.</returns>
        public abstract List<(float, float)> GetInvalidRanges();

        /// <summary>
        /// Determines the recommended preview type for the current function generator settings and screen width.
        /// </summary>
        /// <returns>Tupel containing a success flag, and the recommended preview type.</returns>
        public (bool, RecommendedPreviewType) DetermineOptimalPreviewType()
        {
            // Refreshes the model from the device, so the period, the success gate and the values
            // passed to FuncGenPreviewHelper below all come from this read.
            this.ReadValues();

            // Period of one base function cycle in s, used as the time unit for the preview.
            float funcGenPeriod;

            // The sweep mean is used only with sweep enabled, parameters present and both ends
            // above 0. Otherwise the division below could be by zero or give a negative period.
            if (this.Model.FrequencySweepEnabled
                && this.Model.FrequencySweepParameters != null
                && this.Model.FrequencySweepParameters.StartValue > 0 && this.Model.FrequencySweepParameters.EndValue > 0)
            {
                // Period of the arithmetic mean frequency. Example: start 10 Hz, end 30 Hz, mean
                // 20 Hz, period 1 / 20 = 0.05 s.
                funcGenPeriod = 1.0f / ((this.Model.FrequencySweepParameters.StartValue + this.Model.FrequencySweepParameters.EndValue) / 2);
            }
            else
            {
                // Falls back to the model's PeriodTime when no usable sweep is set.
                funcGenPeriod = this.Model.PeriodTime;
            }

            // At least 2 pixels and a positive period are needed; otherwise Regular is returned
            // with success false.
            var success = this.Model.NofScreenPixel > 1 && funcGenPeriod > 0;

            // Default answer, returned whenever success is false.
            var recommendedPreviewType = RecommendedPreviewType.Regular;

            // Remains null for all base functions other than UserDefined.
            FunctionPointList pointList = null;
            if (success)
            {
                // Only a user-defined base function has a point list to read from the device.
                if (this.Model.BaseFunction == BaseFunctionType.UserDefined)
                {
                    pointList = this.ReadFunctionPointList();
                }

                // Argument order matters: period, base repetitions, block repetitions, function
                // type, symmetry, block delay, envelope flag, point list.
                var previewHelper = new FuncGenPreviewHelper(funcGenPeriod, this.Model.BaseFunctionRepetition, this.Model.BlockRepetitions, this.Model.BaseFunction, this.Model.Symmetry, this.Model.DelayBetweenBlockRepetitions, this.Model.ExponentialEnvelopeEnabled, pointList);

                // The choice depends on the screen width in pixels and the preview duration set
                // through SetPreviewTime.
                recommendedPreviewType = previewHelper.GetPreviewType(
                    this.Model.NofScreenPixel, this.Model.PreviewTimeSettings.Duration);
            }

            return (success, recommendedPreviewType);
        }

        /// <summary>
        /// Determines if a command is possible for a given state.
        /// </summary>
        /// <returns><c>true</c> if the given command is valid for the given state, <c>false</c> if not.</returns>
        public bool IsCommandPossibleForState(FuncGenState state, FuncGenCommand command)
        {
            // Linear scan over the table instead of a keyed lookup. The result is the same because
            // each state is added only once.
            foreach (var (stateKey, commandList) in this.StateCommandDict)
            {
                if (stateKey == state)
                {
                    // Only the first matching entry decides; the command must be in that state's
                    // list.
                    return commandList.Contains(command);
                }
            }

            // States without an entry, such as Unknown, allow no command.
            return false;
        }

        /// <summary>
        /// Initializes the StateCommandDictionary.
        /// </summary>
        private void InitializeStateCommandList()
        {
            // Disable is allowed in every listed state. Enable is allowed only from Disabled.
            this.StateCommandDict.Add(FuncGenState.Disabled, new ValidCommandsList { FuncGenCommand.Disable, FuncGenCommand.Enable });
            // While waiting for a trigger, only a manual start or disabling is allowed.
            this.StateCommandDict.Add(FuncGenState.WaitingForTrigger, new ValidCommandsList { FuncGenCommand.Disable, FuncGenCommand.ManualStart });
            // Pause is allowed only while Running, and Resume only while Paused.
            this.StateCommandDict.Add(FuncGenState.Running, new ValidCommandsList { FuncGenCommand.Disable, FuncGenCommand.ManualStop, FuncGenCommand.Pause });
            this.StateCommandDict.Add(FuncGenState.Paused, new ValidCommandsList { FuncGenCommand.Disable, FuncGenCommand.ManualStop, FuncGenCommand.Resume });
        }
    }
}
