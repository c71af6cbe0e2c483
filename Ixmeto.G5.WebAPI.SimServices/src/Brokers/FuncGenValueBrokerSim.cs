/*
 * Simulates a function generator by keeping all of its settings in an in-memory FuncGenModel, two
 * function point lists and a table of stored sequence entries, instead of talking to hardware.
 * Every getter returns a tuple whose first item is whether the connection manager reports a
 * connected device and whose second item is the stored value; the value is filled in even when
 * that flag is false. Every setter, command and store operation changes state only while connected
 * and returns false otherwise. Curve previews are computed by a generator that GeneratorFactory
 * picks from the current Model, and invalid preview ranges are derived from frequency, repetition
 * counts and the block delay.
 */
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using Ixmeto.G5.WebAPI.SimServices.FuncGen;
using System;
using System.Collections.Generic;
using Ixmeto.G5.WebAPI.Core.Helper;

namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    /// <summary>
    /// Holds one FuncGenModel for the life of the instance, so a value set through one call is what
    /// every later getter and curve calculation sees.
    /// </summary>
    public class FuncGenValueBrokerSim : FuncGenValueBrokerBase
    {
        /// <summary>
        /// Used as the capacity and fill count of both seeded point lists and reported by
        /// GetMaxFunctionPoints; as a const int it converts implicitly to the uint that method
        /// returns.
        /// </summary>
        public const int MaxNumberOfFunctionPoints = 1000;

        /// <summary>
        /// Keyed by sequence number, as the ContainsKey and Remove calls below use the Number of an
        /// entry as the key; it is seeded with seven entries in the constructor.
        /// </summary>
        private SequenceInfoItemDict SimSequenceInfo { get; }
        /// <summary>
        /// Seeded with the straight line y = x for x from 1 to 1000.
        /// </summary>
        private FunctionPointList SimFunctionCurvePointList { get; set; }
        /// <summary>
        /// The list that ReadFunctionPointList returns, DeleteFunctionPoints empties and
        /// ReplaceFunctionPointList swaps out; reads hand out this same instance, so changes a
        /// caller makes to it persist.
        /// </summary>
        private FunctionPointList SimFunctionPointList { get; set; }

        public FuncGenValueBrokerSim(IFuncGenValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            // Defaults that fit together: CycleTime is 1/48000 s, about 20.8 microseconds, and the
            // preview Duration of 1/50 s equals one period at the default Frequency of 50 Hz.
            Model = new FuncGenModel
            {
                ActualFuncGenState = FuncGenModel.FuncGenState.Disabled,
                SequenceFinishedBehaviour = FuncGenModel.FuncGenBehaviour.StdInput,
                BaseFunction = FuncGenModel.BaseFunctionType.Sine,
                TriggerMode = FuncGenModel.FuncGenTrigger.VoltageOn,
                FuncGenControlMode = FuncGenModel.FuncGenControlModeType.Voltage,
                PeakValue = 200,
                Frequency = 50f,
                Offset = 0,
                Symmetry = 50f,
                BlockRepetitions = 1,
                BaseFunctionRepetition = 5,
                AapInputScale = 1.5f,
                AapInputFilterCutOffFrequency = 10f,
                ManualScalingEnabled = true,
                RampTime = 20f,
                ExponentialEnvelopeTimeConstant = 33f,
                ExponentialEnvelopeEnabled = false,
                CycleTime = 1 / (48 * 1000f),
                PreviewTimeSettings = new PreviewTime()
                {
                    StartTime = 0,
                    Duration = 1 / 50f * 1
                },
                AapPhysicalQuantityInputValue = FuncGenModel.AapPhysicalQuantityInputType.Voltage,
                SequenceAutoloadNumber = 1,
            };

            // Seeded numbers are 1, 3, 4, 5, 13, 11 and 15, so StoreSequence with number 2
            // succeeds while number 3 is rejected as a duplicate until DeleteSequenceInfo(3)
            // removes it.
            SimSequenceInfo = new SequenceInfoItemDict();
            SimSequenceInfo.Add(new SequenceInfoItem("TestSequence 1", 1, new DateTime(2019, 12, 24, 12, 55, 01)));
            SimSequenceInfo.Add(new SequenceInfoItem("SAS COADS ", 3, new DateTime(2020, 1, 11, 8, 2, 42)));
            SimSequenceInfo.Add(new SequenceInfoItem("Weird Signal", 4, new DateTime(2018, 7, 5, 10, 0, 06)));
            SimSequenceInfo.Add(new SequenceInfoItem("TestSequence 5", 5, new DateTime(2020, 3, 16, 10, 0, 27)));
            SimSequenceInfo.Add(new SequenceInfoItem("Another Testsequence", 13, new DateTime(2020, 3, 16, 10, 0, 27)));
            SimSequenceInfo.Add(new SequenceInfoItem("Demo", 11, new DateTime(2020, 3, 16, 10, 0, 27)));
            SimSequenceInfo.Add(new SequenceInfoItem("Demo2", 15, new DateTime(2020, 2, 24, 2, 14, 00)));


            // Initialize stored function curve as straight line
            SimFunctionCurvePointList = new FunctionPointList { Capacity = MaxNumberOfFunctionPoints };
            // The loop bound reads Capacity, which was set to MaxNumberOfFunctionPoints just
            // above, so x runs from 1 to 1000 inclusive.
            for (int i = 1; i <= SimFunctionCurvePointList.Capacity; i++)
            {
                SimFunctionCurvePointList.Add(new FunctionPoint(i, i));
            }

            // Capacity is set before the loop because the loop below uses it as its bound.
            SimFunctionPointList = new FunctionPointList { Capacity = MaxNumberOfFunctionPoints };
            for (int i = 1; i <= SimFunctionPointList.Capacity; i++)
            {
                // Gives a falling curve: i = 1 yields log2(1000), about 9.97, and i = 1000 yields
                // log2(1) = 0, so the argument never reaches zero and y never goes negative.
                var y = (float)Math.Log2(1001 - i);
                SimFunctionPointList.Add(new FunctionPoint(i, y));
            }

            // Created after the initializer so the sweep parameter getters return objects rather
            // than null before any setter is called.
            Model.FrequencySweepParameters = new FrequencySweepParameters();
            Model.PeakSweepParameters = new PeakSweepParameters();
        }

        /// <summary>
        /// Callers must check the first item, since the mode is returned whether or not a device is
        /// connected.
        /// </summary>
        public override (bool, FuncGenModel.FuncGenControlModeType) GetFuncGenControlMode()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.FuncGenControlMode);
        }

        /// <summary>
        /// Same pattern as every setter here: assign to the model only while connected and report
        /// success, otherwise leave the model unchanged and return false.
        /// </summary>
        public override bool SetFuncGenControlMode(FuncGenModel.FuncGenControlModeType mode)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.FuncGenControlMode = mode;
                return true;
            }

            return false;
        }

        public override (bool, FuncGenModel.BaseFunctionType) GetBaseFunction()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.BaseFunction);
        }

        public override (bool, FuncGenModel.FuncGenState) GetFuncGenState()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ActualFuncGenState);
        }

        /// <summary>
        /// Needs both a connection and approval from the base class's CanExecuteCommand; if either
        /// fails, or the command has no case below, the state is left as it was and false is
        /// returned.
        /// </summary>
        public override bool ExecuteCommand(FuncGenModel.FuncGenCommand command)
        {
            if (ConnectionManager.IsConnectedToTopConDevice() && CanExecuteCommand(command))
            {
                switch (command)
                {
                    case FuncGenModel.FuncGenCommand.Disable:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.Disabled;
                        break;
                    case FuncGenModel.FuncGenCommand.ManualStart:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.Running;
                        break;
                    // ManualStop goes back to WaitingForTrigger rather than Disabled; only Disable
                    // turns the generator off.
                    case FuncGenModel.FuncGenCommand.ManualStop:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.WaitingForTrigger;
                        break;
                    // ManualStart and Resume both lead to Running, and Enable and ManualStop both
                    // lead to WaitingForTrigger.
                    case FuncGenModel.FuncGenCommand.Enable:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.WaitingForTrigger;
                        break;
                    // Pause is the only command that leads to the Paused state, and Resume leaves
                    // it for Running.
                    case FuncGenModel.FuncGenCommand.Pause:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.Paused;
                        break;
                    case FuncGenModel.FuncGenCommand.Resume:
                        Model.ActualFuncGenState = FuncGenModel.FuncGenState.Running;
                        break;
                    // Any command not handled above returns false without touching
                    // ActualFuncGenState.
                    default:
                        return false;
                }

                return true;
            }

            return false;
        }

        public override bool SetBaseFunction(FuncGenModel.BaseFunctionType baseFunctionType)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.BaseFunction = baseFunctionType;
                return true;
            }

            return false;
        }

        public override (bool, float) GetPeakValue()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PeakValue);
        }

        /// <summary>
        /// No range check is made; any float, including negative values, is stored as given and
        /// used by later curve calculations.
        /// </summary>
        public override bool SetPeakValue(float amplitude)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.PeakValue = amplitude;
                return true;
            }

            return false;
        }

        public override (bool, bool) IsPeakSweepEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PeakSweepEnabled);
        }

        public override bool EnablePeakSweep(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.PeakSweepEnabled = enable;
                return true;
            }

            return false;
        }

        public override (bool, PeakSweepParameters) GetPeakSweepParameters()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PeakSweepParameters);
        }

        /// <summary>
        /// Stores the caller's object reference, so later changes the caller makes to that object
        /// show up in GetPeakSweepParameters.
        /// </summary>
        public override bool SetPeakSweepParameters(PeakSweepParameters parameters)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.PeakSweepParameters = parameters;
                return true;
            }

            return false;
        }

        public override (bool, float) GetFrequency()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.Frequency);
        }

        public override bool SetFrequency(float value)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.Frequency = value;
                return true;
            }

            return false;
        }

        public override (bool, bool) IsFrequencySweepEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.FrequencySweepEnabled);
        }

        public override bool EnableFrequencySweep(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.FrequencySweepEnabled = enable;
                return true;
            }

            return false;
        }

        public override (bool, FrequencySweepParameters) GetFrequencySweepParameters()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.FrequencySweepParameters);
        }

        /// <summary>
        /// Like SetPeakSweepParameters, this keeps the given reference rather than a copy.
        /// </summary>
        public override bool SetFrequencySweepParameters(FrequencySweepParameters parameters)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.FrequencySweepParameters = parameters;
                return true;
            }

            return false;
        }

        public override (bool, float) GetOffset()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.Offset);
        }

        public override bool SetOffset(float offset)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.Offset = offset;
                return true;
            }

            return false;
        }

        public override (bool, float) GetSymmetry()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.Symmetry);
        }

        public override bool SetSymmetry(float symmetry)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.Symmetry = symmetry;
                return true;
            }

            return false;
        }

        public override (bool, uint) GetBaseFunctionRepetition()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.BaseFunctionRepetition);
        }

        /// <summary>
        /// A repeat count of 0 is accepted; GetInvalidRangeSimulated treats it as a signal with no
        /// end.
        /// </summary>
        public override bool SetBaseFunctionRepetition(uint repeatCount)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.BaseFunctionRepetition = repeatCount;
                return true;
            }

            return false;
        }

        public override (bool, float) GetRampTime()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.RampTime);
        }

        public override bool SetRampTime(float time)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.RampTime = time;
                return true;
            }

            return false;
        }

        public override (bool, float) GetExponentialEnvelopeTimeConstant()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ExponentialEnvelopeTimeConstant);
        }

        public override bool SetExponentialEnvelopeTimeConstant(float timeConstant)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.ExponentialEnvelopeTimeConstant = timeConstant;
                return true;
            }

            return false;
        }

        public override (bool, bool) IsExponentialEnvelopeEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ExponentialEnvelopeEnabled);
        }

        public override bool EnableExponentialEnvelope(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.ExponentialEnvelopeEnabled = enable;
                return true;
            }

            return false;
        }

        public override (bool, float) GetAapInputFilterCutOffFrequency()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.AapInputFilterCutOffFrequency);
        }

        public override bool SetAapInputFilterCutOffFrequency(float frequency)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.AapInputFilterCutOffFrequency = frequency;
                return true;
            }

            return false;
        }

        public override (bool, float) GetAapInputScale()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.AapInputScale);
        }

        public override bool SetAapInputScale(float scaleFactor)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.AapInputScale = scaleFactor;
                return true;
            }

            return false;
        }

        public override (bool, bool) IsManualScalingEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.ManualScalingEnabled);
        }

        public override bool EnableManualScaling(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.ManualScalingEnabled = enable;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns null when disconnected, unlike ReadSequenceInfoDict, which returns an empty
        /// dictionary, so callers of this method need a null check.
        /// </summary>
        public override FunctionPointList ReadFunctionPointList()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return SimFunctionPointList;
            }

            return null;
        }

        public override (bool, uint) GetMaxFunctionPoints()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), MaxNumberOfFunctionPoints);
        }

        /// <summary>
        /// Clear empties the list but keeps the same instance, so a later read returns an empty
        /// list rather than null.
        /// </summary>
        public override bool DeleteFunctionPoints()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                SimFunctionPointList.Clear();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Keeps the caller's list as the new stored list without copying it.
        /// </summary>
        public override bool ReplaceFunctionPointList(FunctionPointList newFunction)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                SimFunctionPointList = newFunction;
                return true;
            }

            return false;
        }

        public override (bool, uint) GetBlockRepetitions()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.BlockRepetitions);
        }

        /// <summary>
        /// Zero is accepted here and is treated as endless by GetInvalidRangeSimulated; any value
        /// of 1 or more shifts the end of the valid range.
        /// </summary>
        public override bool SetBlockRepetitions(uint repetitions)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.BlockRepetitions = repetitions;
                return true;
            }

            return false;
        }

        public override (bool, float) GetDelayBetweenBlockRepetitions()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.DelayBetweenBlockRepetitions);
        }

        public override bool SetDelayBetweenBlockRepetitions(float delay)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.DelayBetweenBlockRepetitions = delay;
                return true;
            }

            return false;
        }

        public override (bool, FuncGenModel.FuncGenTrigger) GetTriggerMode()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.TriggerMode);
        }

        public override bool SetTriggerMode(FuncGenModel.FuncGenTrigger mode)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.TriggerMode = mode;
                return true;
            }

            return false;
        }

        public override (bool, FuncGenModel.FuncGenBehaviour) GetSequenceFinishedBehaviour()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.SequenceFinishedBehaviour);
        }

        public override bool SetSequenceFinishedBehaviour(FuncGenModel.FuncGenBehaviour behaviour)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.SequenceFinishedBehaviour = behaviour;
                return true;
            }

            return false;
        }

        public override SequenceInfoItemDict ReadSequenceInfoDict()
        {
            // Hands out the stored dictionary itself when connected, so callers that change it
            // change the simulated store; when disconnected a new empty dictionary is returned
            // each time.
            return ConnectionManager.IsConnectedToTopConDevice() ? SimSequenceInfo : new SequenceInfoItemDict();
        }

        /// <summary>
        /// Returns true only when connected and an entry with the given number existed and was
        /// removed; otherwise returns false.
        /// </summary>
        public override bool DeleteSequenceInfo(uint number)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                SequenceInfoItem toDelete = null;
                // Scans values for a matching Number and stops at the first match; the removal
                // then uses that Number as the key.
                foreach (var kvp in SimSequenceInfo)
                {
                    if (kvp.Value.Number == number)
                    {
                        toDelete = kvp.Value;
                        break;
                    }
                }

                if (toDelete != null)
                {
                    return SimSequenceInfo.Remove(toDelete.Number);
                }
            }

            return false;
        }

        /// <summary>
        /// Adds only an info entry with the current UTC time as its timestamp; the point lists and
        /// the model are not touched by storing.
        /// </summary>
        public override bool StoreSequence(SequenceNumberNameItem newSequence)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                // A number already present is rejected with false and the existing entry keeps its
                // name and timestamp.
                if (!SimSequenceInfo.ContainsKey(newSequence.Number))
                {
                    SimSequenceInfo.Add(new SequenceInfoItem(newSequence.Name, newSequence.Number, DateTime.UtcNow));
                    return true;
                }

                return false;
            }

            return false;
        }

        public override (bool, int) GetSequenceAutoLoadNumber()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.SequenceAutoloadNumber);
        }

        public override bool SetSequenceAutoLoadNumber(int number)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.SequenceAutoloadNumber = number;
                return true;
            }

            return false;
        }

        /// <summary>
        /// When connected, returns true for any number, whether or not it is in SimSequenceInfo,
        /// and changes neither the model nor the point lists.
        /// </summary>
        public override bool LoadSequence(uint number)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return true;
            }

            return false;
        }

        public override (bool, FuncGenModel.AapPhysicalQuantityInputType) GetAapPhysicalQuantityInput()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.AapPhysicalQuantityInputValue);
        }

        public override (bool, bool) IsAapInputFilterEnabled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.AapInputFilterEnabled);
        }

        public override bool EnableAapInputFilter(bool enable)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.AapInputFilterEnabled = enable;
                return true;
            }

            return false;
        }

        public override bool SetAapPhysicalQuantityInput(FuncGenModel.AapPhysicalQuantityInputType physicalQuantityInputType)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.AapPhysicalQuantityInputValue = physicalQuantityInputType;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scales the model's PeriodTime linearly, so asking for 2.5 periods gives 2.5 times
        /// PeriodTime.
        /// </summary>
        public override (bool, float) GetDurationForPeriods(float numberOfPeriods)
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.PeriodTime * numberOfPeriods);
        }

        public override (bool, float) GetCycleTime()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.CycleTime);
        }

        /// <summary>
        /// Asks the factory for a generator matching the current Model on every call, so a setting
        /// changed just before is reflected; returns null when disconnected.
        /// </summary>
        public override List<float> CalculateCurve()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return GeneratorFactory.Instance.GetGenerator(Model).Generate();
            }

            return null;
        }

        public override List<EnvelopeValue> CalculateEnvelope()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return GeneratorFactory.Instance.GetGenerator(Model).GenerateEnvelopeValues();
            }

            return null;
        }

        public override List<PreviewValue> CalculateOptimizedCurve()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return GeneratorFactory.Instance.GetGenerator(Model).GenerateOptimized();
            }

            return null;
        }

        /// <summary>
        /// Returns the same GenerateOptimized result as CalculateOptimizedCurve.
        /// </summary>
        public override List<PreviewValue> CalculateCurveFull()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return GeneratorFactory.Instance.GetGenerator(Model).GenerateOptimized();
            }

            return null;
        }

        /// <summary>
        /// Starts with an empty list so a disconnected caller gets an empty list, not null.
        /// </summary>
        public override List<(float, float)> GetInvalidRanges()
        {
            var invalidRanges = new List<(float, float)>();

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                invalidRanges = GetInvalidRangeSimulated();
            }

            return invalidRanges;
        }

        /// <summary>
        /// Marks the part of the preview window after the signal has ended. Defaults: Frequency 50
        /// gives basePeriod 0.02; with BlockRepetitions 1 and BaseFunctionRepetition 5 the end is
        /// 1*5*0.02 + 0*delay = 0.1 s. The preview ends at 0 + 0.02 = 0.02 s, so no range is added.
        /// With a preview Duration of 0.5 the result would be one range (0.1, 0.5).
        /// </summary>
        private List<(float, float)> GetInvalidRangeSimulated()
        {
            // get information about current settings
            float previewEnd = Model.PreviewTimeSettings.StartTime + Model.PreviewTimeSettings.Duration;

            // check invalid ranges 
            List<(float, float)> invalidRanges = new List<(float, float)>();
            // Float division, so a Frequency of 0 yields positive infinity instead of throwing.
            float basePeriod = 1 / Model.Frequency;

            // Base functions without a case here add nothing, so an empty list is returned for
            // them.
            switch (Model.BaseFunction)
            {
                case FuncGenModel.BaseFunctionType.Sine:
                case FuncGenModel.BaseFunctionType.Square:
                    float startOfInvalid;
                    // Zero repetitions count as an endless signal. The check also avoids computing
                    // BlockRepetitions - 1 on an unsigned 0, which would wrap around to a huge
                    // value.
                    if (Model.BlockRepetitions == 0 || Model.BaseFunctionRepetition == 0)
                    {
                        startOfInvalid = float.PositiveInfinity;
                    }
                    else
                    {
                        // Example with two blocks of 5 periods at 50 Hz and a 0.05 s delay:
                        // 2*5*0.02 + 1*0.05 = 0.25 s, as the delay is counted only between blocks.
                        // The first product is unsigned integer arithmetic before conversion to
                        // float.
                        startOfInvalid = Model.BlockRepetitions * Model.BaseFunctionRepetition * basePeriod +
                                         (Model.BlockRepetitions - 1) * Model.DelayBetweenBlockRepetitions;
                    }

                    // Infinity is never less than previewEnd, so an endless signal adds no range;
                    // when a range is added it always ends at previewEnd.
                    if (startOfInvalid < previewEnd)
                    {
                        invalidRanges.Add((startOfInvalid, previewEnd));
                    }

                    break;
                // User-defined functions report no invalid ranges, because no end time is
                // computed for them here.
                case FuncGenModel.BaseFunctionType.UserDefined:
                    break;
            }

            return invalidRanges;
        }
    }
}
