/*
 * Reads and writes sequence-level settings (delay between sweeps, block repetitions, trigger mode,
 * finish behaviour) on a FuncGenSequenceSettings object handed in at construction. Each getter
 * first calls UpdateValueOfProperty with the property name as a string, so the settings object
 * refreshes that value before it is read. Setters assign the property directly without a refresh.
 * Trigger modes are translated between FuncGenTriggerMode and Common.FunctionGeneratorTriggerMode
 * in both directions. SetConnection only records caller id and connection flag and leaves the
 * settings untouched.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.FunctionGenerator;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class FuncGenSequenceControl : Api.Internals.ApiBase
    {
        private FuncGenSequenceControl()
        { }

        /// <summary>
        /// sequenceSettings is stored without a null check; callerId defaults to 0.
        /// </summary>
        internal FuncGenSequenceControl(FuncGenSequenceSettings sequenceSettings, ILogging logger,
            byte callerId = 0)
            : base(logger)
        {
            SequenceSettings = sequenceSettings;

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        /// <summary>
        /// Every method in this class reads or writes this object.
        /// </summary>
        private FuncGenSequenceSettings SequenceSettings { get; set; }

        internal float GetDelayBetweenBlocks()
        {
            // The string must match the settings property name exactly; a rename of the property
            // is not caught by the compiler here. The API says blocks where the settings say
            // sweeps.
            SequenceSettings.UpdateValueOfProperty("DelayBetweenSweeps");
            return SequenceSettings.DelayBetweenSweeps;
        }

        internal void SetDelayBetweenBlocks(float delay)
        {
            // Written directly; the next GetDelayBetweenBlocks refreshes the value before reading
            // it.
            SequenceSettings.DelayBetweenSweeps = delay;
        }

        internal uint GetBlockRepetitions()
        {
            // Same refresh-before-read pattern, keyed by the string property name.
            SequenceSettings.UpdateValueOfProperty("FunctionBlockRepetitions");
            return SequenceSettings.FunctionBlockRepetitions;
        }

        internal void SetBlockRepetitions(uint repeats)
        {
            SequenceSettings.FunctionBlockRepetitions = repeats;
        }

        internal Common.FunctionGeneratorTriggerMode GetTriggerMode()
        {
            SequenceSettings.UpdateValueOfProperty("FuncGenTriggerMode");

            // Only VoltageOn, Manual and the external input are mapped, and any other value throws
            // NotImplementedException. A new mode has to be added here and in SetTriggerMode.
            switch (SequenceSettings.FuncGenTriggerMode)
            {
                case FuncGenTriggerMode.VoltageOn:   return Common.FunctionGeneratorTriggerMode.VoltageOn;
                case FuncGenTriggerMode.Manual:     return Common.FunctionGeneratorTriggerMode.Manual;
                case FuncGenTriggerMode.HighLevelExtern:     return Common.FunctionGeneratorTriggerMode.ExternalInput;
                default: throw new NotImplementedException();
            }
        }

        internal void SetTriggerMode(Common.FunctionGeneratorTriggerMode triggerMode)
        {
            FuncGenTriggerMode convertedTriggerMode;
            switch (triggerMode)
            {
                // Round trip example: ExternalInput is stored as HighLevelExtern, and
                // GetTriggerMode maps HighLevelExtern back to ExternalInput, so reading returns
                // the mode that was set.
                case Common.FunctionGeneratorTriggerMode.VoltageOn:  convertedTriggerMode = FuncGenTriggerMode.VoltageOn;break;
                case Common.FunctionGeneratorTriggerMode.Manual:    convertedTriggerMode = FuncGenTriggerMode.Manual;break;
                case Common.FunctionGeneratorTriggerMode.ExternalInput:    convertedTriggerMode = FuncGenTriggerMode.HighLevelExtern;break;
                // Throws before the assignment below, so an unmapped mode leaves the stored
                // setting unchanged.
                default:            throw new NotImplementedException();
            }

            SequenceSettings.FuncGenTriggerMode = convertedTriggerMode;
        }

        internal Common.FunctionGeneratorSequenceFinishBehaviour GetSequenceFinishBehaviour()
        {
            SequenceSettings.UpdateValueOfProperty("FuncGenFinishedBehaviour");

            // Returned without conversion, since the settings property already holds the Common
            // finish-behaviour type.
            return SequenceSettings.FuncGenFinishedBehaviour;
        }

        internal void SetSequenceFinishBehaviour(Common.FunctionGeneratorSequenceFinishBehaviour behavior)
        {
            SequenceSettings.FuncGenFinishedBehaviour = behavior;
        }
    }
}
