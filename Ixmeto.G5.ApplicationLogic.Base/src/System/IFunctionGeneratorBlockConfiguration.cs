/*
 * Configures one function generator block. Settings cover the physical quantity it drives and a
 * basic waveform with amplitude, offset, symmetry, frequency and repeat count. Optional parts are
 * an exponential envelope, rectification, an input filter with scale, a list of sequence points,
 * Sas solar array parameters, and frequency or peak sweeps. Most settings are a getter paired with
 * a bool-returning setter, or an Enable/Disable/Is triple. Ramps in progress can be queried per
 * FunctionGeneratorRamp flag. SequencePointsSet is the only event.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;
    using global::System.Collections.Generic;

    using Ixmeto.Common.DeepCloneable;
    using Ixmeto.G5.Common;

    /// <summary>
    /// Interface for function generator segment configuration .
    /// </summary>
    public interface IFunctionGeneratorBlockConfiguration
    {
        /// <summary>
        /// The WithNotification methods for setting and deleting points are named for this event.
        /// AddSequencePoints and RemoveAllSequencePoints carry no such suffix.
        /// </summary>
        event EventHandler<ValueChangedEventArgs> SequencePointsSet;

        /// <summary>
        /// The selected function and the input function share FunctionGeneratorPhysicalQuantity, so
        /// one enum names both the generated and the input quantity.
        /// </summary>
        FunctionGeneratorPhysicalQuantity GetSelectedFunction(byte callerId = 0);

        bool SetSelectedFunction(FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity, byte callerId = 0);

        Waveform GetBasicWaveform(byte callerId = 0);

        bool SetBasicWaveform(Waveform waveform, byte callerId = 0);

        uint GetBasicFunctionRepeatCount(byte callerId = 0);

        /// <summary>
        /// The repeat count is unsigned, so a negative count cannot be expressed.
        /// </summary>
        bool SetBasicFunctionRepeatCount(uint repeats, byte callerId = 0);

        float GetAmplitude(byte callerId = 0);

        bool SetAmplitude(float amplitude, byte callerId = 0);

        float GetOffset(byte callerId = 0);

        bool SetOffset(float offset, byte callerId = 0);

        float GetSymmetry(byte callerId = 0);

        bool SetSymmetry(float symmetry, byte callerId = 0);

        float GetFrequency(byte callerId = 0);

        bool SetFrequency(float frequency, byte callerId = 0);

        /// <summary>
        /// Envelope, rectification, input filter and both sweeps are switched by Enable/Disable/Is
        /// methods rather than a bool setter.
        /// </summary>
        bool EnableExponentialEnvelope(byte callerId = 0);

        bool DisableExponentialEnvelope(byte callerId = 0);

        bool IsExponentialEnvelopeEnabled(byte callerId = 0);

        float GetExponentialEnvelopeTime(byte callerId = 0);

        bool SetExponentialEnvelopeTime(float time, byte callerId = 0);

        bool EnableAmplitudeRectification(byte callerId = 0);

        bool DisableAmplitudeRectification(byte callerId = 0);

        bool IsAmplitudeRectificationEnabled(byte callerId = 0);

        /// <summary>
        /// Progress of each running ramp is read with GetActualRampValue and GetRemainingRampTime
        /// further down.
        /// </summary>
        float GetRampTime(byte callerId = 0);

        bool SetRampTime(float rampTime, byte callerId = 0);

        float GetInputFilterCutOffFrequency(byte callerId = 0);

        bool SetInputFilterCutOffFrequency(float frequency, byte callerId = 0);

        float GetInputScale(byte callerId = 0);

        bool SetInputScale(float scale, byte callerId = 0);

        FunctionGeneratorPhysicalQuantity GetInputFunction(byte callerId = 0);

        bool SetInputFunction(FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity, byte callerId = 0);

        /// <summary>
        /// Sequence points are Tuple&lt;float, float&gt; pairs. The count is a uint, and
        /// GetMaximumNumberOfPoints reports the limit for the list.
        /// </summary>
        uint GetNumberOfSequencePoints(byte callerId = 0);

        IList<Tuple<float, float>> GetSequencePoints(byte callerId = 0);

        bool SetSequencePointsWithNotification(IList<Tuple<float, float>> points, byte callerId = 0);

        /// <summary>
        /// Unlike the members around it, callerId has no default here, so every call must pass it
        /// explicitly.
        /// </summary>
        bool DeleteSequencePointsWithNotification(byte callerId);

        /// <summary>
        /// Sets a array of sequence pairs relative to the segment start time.
        /// </summary>
        /// <returns>True success otherwise false.</returns>
        bool AddSequencePoints(IList<Tuple<float, float>> points, byte callerId = 0);

        bool RemoveAllSequencePoints(byte callerId = 0);

        uint GetMaximumNumberOfPoints(byte callerId = 0);

        bool EnableInputFilter(byte callerId = 0);

        bool DisableInputFilter(byte callerId = 0);

        bool IsInputFilterEnabled(byte callerId = 0);

        /// <summary>
        /// The Sas members group irradiance, temperature, Mpp voltage and current, open-circuit
        /// voltage, close-circuit current, simulation model and cell technology. The last two use
        /// SolarArraySimulationModelType and SolarArrayCellTechnology.
        /// </summary>
        float GetSasIrradiance(byte callerId = 0);

        bool SetSasIrradiance(float irradiance, byte callerId = 0);

        float GetSasTemperature(byte callerId = 0);

        bool SetSasTemperature(float temperature, byte callerId = 0);

        float GetSasVoltageMpp(byte callerId = 0);

        bool SetSasVoltageMpp(float mpp, byte callerId = 0);

        float GetSasCurrentMpp(byte callerId = 0);

        bool SetSasCurrentMpp(float mpp, byte callerId = 0);

        float GetSasOpenCircuitVoltage(byte callerId = 0);

        bool SetSasOpenCircuitVoltage(float voltage, byte callerId = 0);

        float GetSasCloseCircuitCurrent(byte callerId = 0);

        bool SetSasCloseCircuitCurrent(float current, byte callerId = 0);

        SolarArraySimulationModelType GetSasSimulationModel(byte callerId = 0);

        bool SetSasSimulationModel(SolarArraySimulationModelType modelType, byte callerId = 0);

        SolarArrayCellTechnology GetSasCellTechnology(byte callerId = 0);

        bool SetSasCellTechnology(SolarArrayCellTechnology technology, byte callerId = 0);

        /// <summary>
        /// The technology parameter is passed as an ISolarArrayTechnologyParameter object rather
        /// than a scalar.
        /// </summary>
        ISolarArrayTechnologyParameter GetSasCellTechnologyParameter(byte callerId = 0);

        bool SetSasCellTechnologyParameter(ISolarArrayTechnologyParameter parameter, byte callerId = 0);

        /// <summary>
        /// The Mpp validation flag is a plain bool, kept separate from the Mpp voltage and current
        /// values above.
        /// </summary>
        bool GetSasMppValidationFlag(byte callerId = 0);

        bool SetSasMppValidationFlag(bool isValid, byte callerId = 0);

        /// <summary>
        /// Active ramps come back as FunctionGeneratorRamp flags, so several can be set at once. A
        /// result of 3 decodes as Amplitude | Offset, and 15 equals All.
        /// </summary>
        FunctionGeneratorRamp GetActiveRamps(byte callerId = 0);

        /// <summary>
        /// Both per-ramp queries take a FunctionGeneratorRamp value to choose the ramp, and they
        /// answer as float.
        /// </summary>
        float GetActualRampValue(FunctionGeneratorRamp ramp, byte callerId = 0);

        float GetRemainingRampTime(FunctionGeneratorRamp ramp, byte callerId = 0);

        /// <summary>
        ///  Gets the frequency sweep block time.
        /// </summary>
        float GetSweepBlockTime(byte callerId = 0);

        bool SetSweepBlockTime(float blockTime, byte callerId = 0);

        /// <summary>
        /// A frequency sweep is defined by start and end values, a total time, and a point count
        /// held as ushort, so at most 65535. Each point dwells for a time or a number of periods,
        /// chosen by a dwell mode. Sweep mode and end behaviour complete the definition.
        /// </summary>
        bool EnableFrequencySweep(byte callerId = 0);

        bool DisableFrequencySweep(byte callerId = 0);

        bool IsFrequencySweepEnabled(byte callerId = 0);

        float GetFrequencySweepStartValue(byte callerId = 0);

        bool SetFrequencySweepStartValue(float frequency, byte callerId = 0);

        float GetFrequencySweepEndValue(byte callerId = 0);

        bool SetFrequencySweepEndValue(float frequency, byte callerId = 0);

        float GetFrequencySweepTime(byte callerId = 0);

        bool SetFrequencySweepTime(float duration, byte callerId = 0);

        ushort GetNumberOfFrequencySweepPoints(byte callerId = 0);

        bool SetNumberOfFrequencySweepPoints(ushort steps, byte callerId = 0);

        float GetFrequencySweepPointDwellTime(byte callerId = 0);

        bool SetFrequencySweepPointDwellTime(float dwellTime, byte callerId = 0);

        FunctionGeneratorSweepMode GetFrequencySweepSweepMode(byte callerId = 0);

        bool SetFrequencySweepSweepMode(FunctionGeneratorSweepMode sweepMode, byte callerId = 0);

        FrequencySweepEndBehavior GetFrequencySweepEndBehavior(byte callerId = 0);

        bool SetFrequencySweepEndBehavior(FrequencySweepEndBehavior endBehaviour, byte callerId = 0);

        /// <summary>
        /// The calculated frequency has only a getter.
        /// </summary>
        float GetFrequencySweepCalculatedFrequency(byte callerId = 0);

        /// <summary>
        /// Dwell periods is a ushort count, used together with FunctionGeneratorSweepDwellMode
        /// below.
        /// </summary>
        ushort GetFrequencySweepPointDwellPeriods(byte callerId = 0);

        bool SetFrequencySweepPointDwellPeriods(ushort dwellPeriods, byte callerId = 0);

        FunctionGeneratorSweepDwellMode GetFrequencySweepDwellMode(byte callerId = 0);

        bool SetFrequencySweepDwellMode(FunctionGeneratorSweepDwellMode sweepDwellMode, byte callerId = 0);

        /// <summary>
        /// Peak sweep follows the frequency sweep with start and end peaks, time, point count,
        /// dwell time, sweep mode and end behaviour. It has no dwell periods or dwell mode members
        /// and uses its own PeakSweepEndBehavior type.
        /// </summary>
        bool EnablePeakSweep(byte callerId = 0);

        bool DisablePeakSweep(byte callerId = 0);

        bool IsPeakSweepEnabled(byte callerId = 0);

        float GetPeakSweepStartValue(byte callerId = 0);

        bool SetPeakSweepStartValue(float peakValue, byte callerId = 0);

        float GetPeakSweepEndValue(byte callerId = 0);

        bool SetPeakSweepEndValue(float peakValue, byte callerId = 0);

        float GetPeakSweepTime(byte callerId = 0);

        bool SetPeakSweepTime(float duration, byte callerId = 0);

        ushort GetNumberOfPeakSweepPoints(byte callerId = 0);

        bool SetNumberOfPeakSweepPoints(ushort steps, byte callerId = 0);

        float GetPeakSweepPointDwellTime(byte callerId = 0);

        bool SetPeakSweepPointDwellTime(float dwellTime, byte callerId = 0);

        FunctionGeneratorSweepMode GetPeakSweepSweepMode(byte callerId = 0);

        bool SetPeakSweepSweepMode(FunctionGeneratorSweepMode sweepMode, byte callerId = 0);

        PeakSweepEndBehavior GetPeakSweepEndBehavior(byte callerId = 0);

        bool SetPeakSweepEndBehavior(PeakSweepEndBehavior endBehavior, byte callerId = 0);

        /// <summary>
        /// Like the calculated frequency, the calculated peak can only be read.
        /// </summary>
        float GetPeakSweepCalculatedPeak(byte callerId = 0);
    }
}
