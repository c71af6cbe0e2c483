using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System.Collections.Generic;
using static Ixmeto.G5.WebAPI.Core.Models.FuncGen.FuncGenModel;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker
{
    /// <summary>
    /// Interface for the functional generator value broker. 
    /// As a value provider and periodic task is is used as member of the value provider list.
    /// </summary>
    public interface IFuncGenValueBroker : IValueProvider, IPeriodicTask
    {
        /// <summary>
        /// Gets the function generator state from topcon
        /// </summary>
        /// <returns> tuple with success and the received state <see cref="Models.FuncGen.FuncGenModel.FuncGenState"/></returns>
        (bool Success, FuncGenState State) GetFuncGenState();

        /// <summary>
        /// Executes a function generator command
        /// </summary>
        /// <param name="command">commad enum value <see cref="Models.FuncGen.FuncGenModel.FuncGenCommand"/></param>
        /// <returns>bool</returns>
        bool ExecuteCommand(FuncGenCommand command);

        /// <summary>
        /// Checks if a function generator command can be executed in the current state
        /// </summary>
        /// <param name="command">commad enum value <see cref="Models.FuncGen.FuncGenModel.FuncGenCommand"/></param>
        /// <returns>bool</returns>
        bool CanExecuteCommand(FuncGenCommand command);

        /// <summary>
        /// Gets the function generator control mode from topcon
        /// </summary>
        /// <returns>tuple with success and the received control mode <see cref="Models.FuncGen.FuncGenModel.FuncGenControlModeType"/></returns>
        (bool Success, FuncGenControlModeType Type) GetFuncGenControlMode();

        /// <summary>
        /// Sets the function genaerator control mode in topcon
        /// </summary>
        /// <param name="mode">mode <see cref="Models.FuncGen.FuncGenModel.FuncGenControlModeType"/></param>
        /// <returns>bool</returns>
        bool SetFuncGenControlMode(FuncGenControlModeType mode);

        //Methods for the standard values
        /// <summary>
        /// Gets the cycle time from topcon
        /// </summary>
        /// <returns>tuple with success and the cycle time in seconds</returns>
        (bool Success, float Seconds) GetCycleTime();

        /// <summary>
        /// Gets the defined base function type <see cref="Models.FuncGen.FuncGenModel.BaseFunctionType"/> from topcon
        /// </summary>
        /// <returns>tuple with success and the base function <see cref="Models.FuncGen.FuncGenModel.BaseFunctionType"/></returns>
        (bool Success, BaseFunctionType BaseFunction) GetBaseFunction();

        /// <summary>
        /// Sets the base function type
        /// </summary>
        /// <param name="baseFunctionType">base function type</param>
        /// <returns>bool</returns>
        bool SetBaseFunction(BaseFunctionType baseFunctionType);

        /// <summary>
        /// Read the peak value
        /// </summary>
        /// <returns>tuple with success and the peak value</returns>
        (bool Success, float PeakValue) GetPeakValue();

        /// <summary>
        /// Sets the peak value
        /// </summary>
        /// <param name="peakValue">peak value</param>
        /// <returns>bool</returns>
        bool SetPeakValue(float peakValue);

        /// <summary>
        /// Gets an indicator if the peak sweep is enabled
        /// </summary>
        /// <returns>tuple with success and an indictor if the peak sweop is enabled</returns>
        (bool Success, bool IsEnabled) IsPeakSweepEnabled();

        /// <summary>
        /// Enables or disables the peak sweep
        /// </summary>
        /// <param name="enable">enable indicator</param>
        /// <returns>bool</returns>
        bool EnablePeakSweep(bool enable);

        /// <summary>
        /// Gets the defined peak sweep parameters <see cref="Models.FuncGen.PeakSweepParameters"/>
        /// </summary>
        /// <returns>tuple with success and the defined or set peak seep parameters</returns>
        (bool Success, PeakSweepParameters Parameters) GetPeakSweepParameters();

        /// <summary>
        /// Sets the peak sweep parameters
        /// </summary>
        /// <param name="parameters">The parameters to be defined in tocpon</param>
        /// <returns>bool</returns>
        bool SetPeakSweepParameters(PeakSweepParameters parameters);

        /// <summary>
        /// Gets the defined or set frequency value
        /// </summary>
        /// <returns>tuple with success and the frequency</returns>
        (bool Success, float Frequency) GetFrequency();

        /// <summary>
        /// Sets the new function frequency
        /// </summary>
        /// <param name="frequency">the frequency</param>
        /// <returns>bool</returns>
        bool SetFrequency(float frequency);

        /// <summary>
        /// Gets an indicator if the freuency sweep is enabled 
        /// </summary>
        /// <returns>tuple with success and an indictor if the frequency sweep is enabled</returns>
        (bool Success, bool IsEnabled) IsFrequencySweepEnabled();

        /// <summary>
        /// Enable of disables the frequency sweep
        /// </summary>
        /// <param name="enable">enable indicator</param>
        /// <returns>bool</returns>
        bool EnableFrequencySweep(bool enable);

        /// <summary>
        /// Gets the defined or set freuency sweep parameters <see cref="Models.FuncGen.FrequencySweepParameters"/>
        /// </summary>
        /// <returns>tuple with success and the defined of set frequency parameters</returns>
        (bool Success, FrequencySweepParameters Parameters) GetFrequencySweepParameters();

        /// <summary>
        /// Sets the frequency sweep parameters
        /// </summary>
        /// <param name="parameters">frequency sweep parameters</param>
        /// <returns>bool</returns>
        bool SetFrequencySweepParameters(FrequencySweepParameters parameters);

        /// <summary>
        /// Gets the defined or set offset
        /// </summary>
        /// <returns>tuple with success and the actual,defined or set offset</returns>
        (bool Success, float Offset) GetOffset();

        /// <summary>
        /// Sets the new offset
        /// </summary>
        /// <param name="offset">the offset</param>
        /// <returns>bool</returns>
        bool SetOffset(float offset);

        /// <summary>
        /// Gets the defined or set symmetry
        /// </summary>
        /// <returns>tuple with success and the defined or set symmetry</returns>
        (bool Success, float Symmetry) GetSymmetry();

        /// <summary>
        /// Sets the symmetry
        /// </summary>
        /// <param name="symmetry">The symmetry</param>
        /// <returns>bool</returns>
        bool SetSymmetry(float symmetry);

        /// <summary>
        /// Gets the number of base function repetitions
        /// </summary>
        /// <returns>tuple with success and the number of base function repetitions</returns>
        (bool Success, uint Repetitions) GetBaseFunctionRepetition();

        /// <summary>
        /// Sets the base function repetitions
        /// <param name="repeatCount"> number of repetition</param>
        /// </summary>
        /// <returns>bool</returns>
        bool SetBaseFunctionRepetition(uint repeatCount);

        // Methods for the ramping/exponential stimulus value
        /// <summary>
        /// Gets the ramp time
        /// </summary>
        /// <returns>tuple with success and the ramp time</returns>
        (bool Success, float Time) GetRampTime();

        /// <summary>
        /// Sets ramp time
        /// </summary>
        /// <param name="time">time in seconds</param>
        /// <returns>bool</returns>
        bool SetRampTime(float time);

        /// <summary>
        /// Gets the exponential envelope time constant
        /// </summary>
        /// <returns>tuple with success and the exponential envelope time constant</returns>
        (bool Success, float TimeConstant) GetExponentialEnvelopeTimeConstant();

        /// <summary>
        /// Sets the exponential envelope time constant
        /// </summary>
        /// <param name="timeConstant">the time constant in seconds</param>
        /// <returns>bool</returns>
        bool SetExponentialEnvelopeTimeConstant(float timeConstant);

        /// <summary>
        /// Gets an indicator if the exponential envelope is enabled
        /// </summary>
        /// <returns>tuple with success and indicator if the exponential envelope is enabled</returns>
        (bool Success, bool IsEnabled) IsExponentialEnvelopeEnabled();

        /// <summary>
        /// Enables or disables the exponential envelope
        /// </summary>
        /// <param name="enable">enable indicator</param>
        /// <returns>bool</returns>
        bool EnableExponentialEnvelope(bool enable);

        // Method for the AAP input value...
        /// <summary>
        /// Gets the set or defined AAP filter cut off frequency for the anlog/latched-bit sensors
        /// </summary>
        /// <returns>The AAP cutoff frequency</returns>
        (bool Success, float CutOffFrequency) GetAapInputFilterCutOffFrequency();

        /// <summary>
        /// Sets the AAP filter cut off frequency of the analog and latched-bit sensors
        /// </summary>
        /// <param name="cutOffFrequency">the cutoff frequency</param>
        /// <returns>bool</returns>
        bool SetAapInputFilterCutOffFrequency(float cutOffFrequency);

        /// <summary>
        /// Gets the set or defined input scaling factor
        /// </summary>
        /// <returns>tuple with success and the input scaling factor</returns>
        (bool Success, float ScaleFactor) GetAapInputScale();

        /// <summary>
        /// Sets the input scaling factor
        /// </summary>
        /// <param name="scaleFactor">scaling factor</param>
        /// <returns>bool</returns>
        bool SetAapInputScale(float scaleFactor);

        /// <summary>
        /// Gets the defined or set AAP physical quantity imput
        /// </summary>
        /// <returns>tuple with success and the type if the physical quantity input, see <see cref="Models.FuncGen.FuncGenModel.AapPhysicalQuantityInputType"/></returns>
        (bool Success, AapPhysicalQuantityInputType Type) GetAapPhysicalQuantityInput();

        /// <summary>
        /// Gets an indicator if the AAP input filter is enabled
        /// </summary>
        /// <returns>tuple with success and an indicator if the filter is enabled </returns>
        (bool Success, bool IsEnabled) IsAapInputFilterEnabled();

        /// <summary>
        /// Enables or disables the AAP input filter
        /// </summary>
        /// <param name="enable">enable indicator</param>
        /// <returns>bool</returns>
        bool EnableAapInputFilter(bool enable);

        /// <summary>
        /// Sets the AAP physical quantity imput
        /// </summary>
        /// <param name="physicalQuantityInputType">the AAP physical quantity input</param>
        /// <returns>bool</returns>
        bool SetAapPhysicalQuantityInput(AapPhysicalQuantityInputType physicalQuantityInputType);

        /// <summary>
        /// Gets an indicator if manual scaling is enabled
        /// </summary>
        /// <returns>tuple with success and an indicator if manual scaling is enabled</returns>
        (bool Success, bool IsEnabled) IsManualScalingEnabled();

        /// <summary>
        /// Enables or disables manual scaling
        /// </summary>
        /// <param name="enable">enable indicator</param>
        bool EnableManualScaling(bool enable);

        /// <summary>
        /// Reads  the defined or set function point list <see cref="Models.FuncGen.FunctionPointList"/>
        /// </summary>
        /// <returns>The defined of set function point list</returns>
        FunctionPointList ReadFunctionPointList();

        /// <summary>
        /// Gets the max number of function points 
        /// </summary>
        /// <returns>tuple with success and the max number of function points <see cref="Models.FuncGen.FunctionPointList"/></returns>
        (bool Success, uint MaxFunctionNo) GetMaxFunctionPoints();

        /// <summary>
        /// Deletes all defined function points
        /// </summary>
        /// <returns>bool</returns>
        bool DeleteFunctionPoints();

        /// <summary>
        /// Replaces the function point list
        /// </summary>
        /// <param name="newFunction">The function point list <see cref="Models.FuncGen.FunctionPointList"/></param>
        bool ReplaceFunctionPointList(FunctionPointList newFunction);

        /// <summary>
        /// Gets the sequence generator specitific parameters
        /// Gets the number of sequence block repitiotions
        /// </summary>
        /// <returns>tuple with success and the number of block repetions</returns>
        (bool Success, uint Repetitions) GetBlockRepetitions();

        /// <summary>
        /// Sets the number of block repitiotion
        /// </summary>
        /// <param name="repetitions">number of block repetitiions</param>
        /// <returns>bool</returns>
        bool SetBlockRepetitions(uint repetitions);

        /// <summary>
        /// Gets the set or defined delay between block repetition
        /// </summary>
        /// <returns>tuple with success and the delay between block repetitionsh</returns>
        (bool Success, float Delay) GetDelayBetweenBlockRepetitions();

        /// <summary>
        /// Sets the delay between block repetions
        /// </summary>
        /// <param name="delay">the delay between block repetitions</param>
        /// <returns>bool</returns>
        bool SetDelayBetweenBlockRepetitions(float delay);

        /// <summary>
        /// Gets the actual, set or defined value of the trigger mode <see cref="Models.FuncGen.FuncGenModel.FuncGenTrigger"/>
        /// </summary>
        /// <returns>tuple with success and the trigger mode</returns>
        (bool Success, FuncGenTrigger Mode) GetTriggerMode();

        /// <summary>
        /// Sets the trigger mode
        /// </summary>
        /// <param name="mode">the trigger mode</param>
        /// <returns>bool</returns>
        bool SetTriggerMode(FuncGenTrigger mode);

        /// <summary>
        /// Gets the set or defined behaviour of the function generator <see cref="Models.FuncGen.FuncGenModel.FuncGenBehaviour"/>
        /// </summary>
        /// <returns>tuple with success and the behaviour</returns>
        (bool Success, FuncGenBehaviour Behaviour) GetSequenceFinishedBehaviour();

        /// <summary>
        /// Sets the behaviour of the function generator <see cref="Models.FuncGen.FuncGenModel.FuncGenBehaviour"/>
        /// </summary>
        /// <param name="behaviour">the behaviour</param>
        /// <returns>bool</returns>
        bool SetSequenceFinishedBehaviour(FuncGenBehaviour behaviour);

        /// <summary>
        /// Reads the defined or set sequence information <see cref="Models.FuncGen.SequenceInfoItemDict"/>
        /// </summary>
        /// <returns>the defined or set sequence information</returns>
        SequenceInfoItemDict ReadSequenceInfoDict();

        /// <summary>
        /// Deletes the sequence information of the sequence generator
        /// </summary>
        /// <param name="number">sequence number</param>
        /// <returns>bool</returns>
        bool DeleteSequenceInfo(uint number);

        /// <summary>
        /// Stores the sequence in topcon
        /// </summary>
        /// <param name="newSequence">the sequence</param>
        /// <returns>bool</returns>
        bool StoreSequence(SequenceNumberNameItem newSequence);

        /// <summary>
        /// Gets the number of the sequence auto load number
        /// </summary>
        /// <returns>tuple with success and the number of the auto load number</returns>
        (bool Success, int Number) GetSequenceAutoLoadNumber();

        /// <summary>
        /// Sets the number of the sequence auto load number
        /// </summary>
        /// <param name="number">The number of the sequence auto load number</param>
        bool SetSequenceAutoLoadNumber(int number);

        /// <summary>
        /// Loads the function generator sequence
        /// </summary>
        /// <param name="number">sequence number</param>
        /// <returns>bool</returns>
        bool LoadSequence(uint number);

        /// <summary>
        /// Gets the number of pixel of the display
        /// </summary>
        /// <returns>tuple with success and the number of pixels</returns>
        (bool Success, uint NofPixels) GetAvailablePixel();

        /// <summary>
        /// Sets the number of pixels 
        /// </summary>
        /// <param name="nOfPixel">the available number of pixels</param>
        /// <returns>bool</returns>
        bool SetAvailablePixel(uint nOfPixel);

        /// <summary>
        /// Sets the preview parameters
        /// </summary>
        /// <param name="value">The preview parameters</param>
        /// <returns>bool</returns>
        bool SetPreviewTime(PreviewTime value);

        /// <summary>
        /// Gets the preview paramenter
        /// </summary>
        /// <returns>tuple with success and the preview parameters</returns>
        (bool Success, PreviewTime Time) GetPreviewTime();

        /// <summary>
        /// Determines the preview or simulation type that can be displayed
        /// on the actual screen
        /// </summary>
        /// <returns>tuple with success and the recommended curve type</returns>
        (bool Success, RecommendedPreviewType Type) DetermineOptimalPreviewType();

        /// <summary>
        /// Calculates the duration needed for given number of periods of the 
        /// configured curve.
        /// If the number of periods is 0, then 1 period is used.
        /// </summary>
        /// <param name="numberOfPeriods">number of periods</param>
        /// <returns>tuple with success and the duration needed for the given periods</returns>
        (bool Success, float Duration) GetDurationForPeriods(float numberOfPeriods);

        /// <summary>
        /// Calculates the function generator curve
        /// </summary>
        /// <returns>the curve values <see cref="System.Collections.Generic.List{T}"/></returns>
        List<float> CalculateCurve();

        /// <summary>
        /// Calculates the function generator envelope
        /// </summary>
        /// <returns>the envelope values <see cref="Models.FuncGen.EnvelopeValue"/></returns>
        List<EnvelopeValue> CalculateEnvelope();

        /// <summary>
        /// Calculate the function generator curve optimized to be displayed on the available 
        /// pixel size
        /// </summary>
        /// <returns>the preview values <see cref="Models.FuncGen.PreviewValue"/></returns>
        List<PreviewValue> CalculateOptimizedCurve();

        /// <summary>
        /// Calculate the function generator curve
        /// </summary>
        /// <returns>the preview values <see cref="Models.FuncGen.PreviewValue"/></returns>
        List<PreviewValue> CalculateCurveFull();

        /// <summary>
        /// Gets invalid time ranges where the function generator cannot be started at
        /// </summary>
        /// <returns>List of invalid ranges</returns>
        List<(float start, float end)> GetInvalidRanges();
    }
}
