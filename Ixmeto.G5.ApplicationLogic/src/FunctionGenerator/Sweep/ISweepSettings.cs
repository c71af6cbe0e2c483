using Ixmeto.Common.DeepCloneable;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep;

/// <summary>
/// Describes a method that gets called prior to enabling sweep.
/// </summary>
/// <returns>True if sweep can be enabled, otherwise false.</returns>
public delegate bool IsSweepEnablePossibleDelegate();

/// <summary>
/// Represents an interface to set all function generator sweep settings.
/// </summary>
/// <typeparam name="SweepEndBehaviorType"></typeparam>
public interface ISweepSettings<SweepEndBehaviorType> where SweepEndBehaviorType : Enum
{
    /// <summary>
    /// Will be invoked if the sweep feature has been changed
    /// </summary>
    event EventHandler SweepEnabledChanged;

    /// <summary>
    /// Will be invoked if the sweep value has been changed
    /// </summary>
    event EventHandler SweepValueChanged;

    /// <summary>
    /// Will be invoked if the sweep time has been changed
    /// </summary>
    event EventHandler SweepTimeChanged;

    /// <summary>
    /// Will be invoked if the block time has been changed
    /// </summary>
    event EventHandler<ValueChangedEventArgs> BlockTimeChanged;

    /// <summary>
    /// Represents the constraints of the system the function generator sweep waveform is applied to.
    /// </summary>
    ISystemConstraints SystemConstraints { get; }

    /// <summary>
    /// Represents the flag that function generator sweep waveform is enabled/disabled.
    /// </summary>
    bool SweepEnabled { get; set; }

    /// <summary>
    /// Represents the start value of the sweep waveform.
    /// </summary>
    float StartValue { get; }

    /// <summary>
    /// Represents the end value of the sweep waveform.
    /// </summary>
    float EndValue { get; }

    /// <summary>
    /// Represents the <typeparamref name="SweepEndBehaviorType"/> chosen to overwrite the settings of the sweep end behavior.
    /// </summary>
    SweepEndBehaviorType SweepEndBehavior { get; }

    /// <summary>
    /// Represents the <see cref="FunctionGeneratorSweepMode"/> chosen to overwrite the settings of the sweep mode.
    /// </summary>
    FunctionGeneratorSweepMode SweepMode { get; }

    /// <summary>
    /// Represents the points per sweep chosen to overwrite the settings of the points per sweep.
    /// </summary>
    ushort PointsPerSweep { get; }

    /// <summary>
    /// Represents the points per decade chosen to be able to increment/decrement the points per sweep with <see cref="PointsPerSweep"/> instead of using the settable <see cref="PointsPerSweep"/>.
    /// </summary>
    ushort PointsPerDecade { get; }

    /// <summary>
    /// Represents the dwell time per point chosen to overwrite the settings of the dwell time per point.
    /// </summary>
    float DwellTimePerPoint { get; }

    /// <summary>
    /// Represents the dwell periods per point chosen to overwrite the settings of the dwell periods per point. This is changeable if <see cref="DwellMode"/> is set to <see cref="FunctionGeneratorSweepDwellMode.PeriodsPerPoint"/>
    /// </summary>
    ushort DwellPeriodsPerPoint { get; }

    /// <summary>
    /// Represents the dwell mode chosen to decide how the calculation of <see cref="DwellTimePerPoint"/> will be done. Choose between <see cref="FunctionGeneratorSweepDwellMode.TimePerPoint"/> or <see cref="FunctionGeneratorSweepDwellMode.PeriodsPerPoint"/>.
    /// </summary>
    FunctionGeneratorSweepDwellMode DwellMode { get; }

    /// <summary>
    /// Represents the period of one sweep cycle in seconds.
    /// </summary>
    float SweepTime { get; }

    /// <summary>
    /// Represents the time of the entire block (including zero) in seconds.
    /// </summary>
    float BlockTime { get; }

    /// <summary>
    /// Checks whether dwell periods per point are supported.
    /// </summary>
    /// <returns>True if dwell periods per point are supported, otherwise false.</returns>
    bool IsDwellPeriodsPerPointSupported();

    /// <summary>
    /// Configures the current default settings on the <see cref="SweepSettings"/>.
    /// </summary>
    /// <param name="sweepEnabled">Sweep is enabled.</param>
    /// <param name="startValue">The start value.</param>
    /// <param name="endValue">The end value.</param>
    /// <param name="sweepEndBehavior">Sweep end behavior.</param>
    /// <param name="sweepMode">Sweep mode.</param>
    /// <param name="pointsPerSweep">Points per sweep.</param>
    /// <param name="dwellTimePerPoint">Dwell time per point.</param>
    /// <param name="sweepTime">Sweep time.</param>
    /// <param name="blockTime">Block time.</param>
    /// <param name="dwellPeriodsPerPoint">Number of dwell periods per point.</param>
    /// <param name="dwellMode">Dwell mode.</param>
    /// <param name="pointsPerDecade">Points per decade.</param>
    void SaveSweepSettings(bool sweepEnabled,
        float startValue,
        float endValue,
        SweepEndBehaviorType sweepEndBehavior,
        FunctionGeneratorSweepMode sweepMode,
        ushort pointsPerSweep, float dwellTimePerPoint,
        float sweepTime,
        float blockTime,
        ushort dwellPeriodsPerPoint = 1,
        FunctionGeneratorSweepDwellMode dwellMode = FunctionGeneratorSweepDwellMode.TimePerPoint,
        ushort pointsPerDecade = 1);

    /// <summary>
    /// Calculate sweep time.
    /// </summary>
    /// <param name="dwellMode">Dwell mode that is selected (sweep mode).</param>
    /// <param name="sweepMode">Sweep mode that is selected (sweep mode).</param>
    /// <param name="startValue">Configured start value.</param>
    /// <param name="endValue">Configured end value.</param>
    /// <param name="dwellTimePerPoint">Configured dwell time per point.</param>
    /// <param name="dwellPeriodsPerPoint">Configured dwell periods per point.</param>
    /// <param name="pointsPerSweep">Configured points per sweep.</param>
    /// <returns>The calculated sweep time.</returns>
    float CalculateSweepTime(FunctionGeneratorSweepDwellMode dwellMode,
        FunctionGeneratorSweepMode sweepMode,
        float startValue,
        float endValue,
        float dwellTimePerPoint,
        ushort dwellPeriodsPerPoint,
        ushort pointsPerSweep);

    /// <summary>
    /// Calculates the points per sweep.
    /// </summary>
    /// <param name="pointsPerDecade">Points per decade.</param>
    /// <param name="decadeCount">Number of decades.</param>
    /// <returns>Points per sweep</returns>
    int CalculatePointsPerSweep(int pointsPerDecade, int decadeCount);

    /// <summary>
    /// Calculates the points per decade.
    /// </summary>
    /// <param name="pointsPerSweep">Points per sweep.</param>
    /// <param name="decadeCount">Number of decades.</param>
    /// <returns>Points per decade</returns>
    float CalculatePointsPerDecade(int pointsPerSweep, float decadeCount);

    /// <summary>
    /// Limits <see cref="PointsPerDecade"/> according to the available settings on <see cref="SweepSettings"/> independent from what has been chosen in the gui.
    /// </summary>
    /// <param name="pointsPerDecade">The desired value that should be limited.</param>
    /// <returns>Value after limitation, according to available settings on <see cref="SweepSettings"/>.</returns>
    int LimitPointsPerDecade(float pointsPerDecade);

    /// <summary>
    /// Calculates decade count.
    /// </summary>
    /// <param name="startValue">Configured start value.</param>
    /// <param name="endValue">Configured end value.</param>
    /// <returns>The decade count</returns>
    float CalculateDecadeCount(float startValue, float endValue);

    /// <summary>
    /// Limits <see cref="DwellTimePerPoint"/> according to the available settings on <see cref="SweepSettings"/> independent from what has been chosen in the gui.
    /// </summary>
    /// <param name="dwellMode">Dwell mode.</param>
    /// <param name="sweepMode">Sweep mode.</param>
    /// <param name="startValue">Start value.</param>
    /// <param name="endValue">End value</param>
    /// <param name="dwellTimePerPoint">Dwell time per point.</param>
    /// <param name="dwellPeriodsPerPoint">Dwell periods per point.</param>
    /// <param name="pointsPerSweep">Points per sweep.</param>
    /// <returns>Value after limitation, according to available settings on <see cref="SweepSettings"/>.</returns>
    float LimitDwellTimePerPoint(FunctionGeneratorSweepDwellMode dwellMode,
        FunctionGeneratorSweepMode sweepMode,
        float startValue,
        float endValue,
        float dwellTimePerPoint,
        ushort dwellPeriodsPerPoint,
        ushort pointsPerSweep);

    /// <summary>
    /// Limits <see cref="PointsPerSweep"/> according to the available settings on <see cref="SweepSettings"/> independent from what has been chosen in the gui.
    /// </summary>
    /// <param name="desiredPointsPerSweep">The desired value that should be limited.</param>
    /// <param name="dwellMode">Dwell mode.</param>
    /// <param name="sweepMode">Sweep mode.</param>
    /// <param name="startValue">Start value.</param>
    /// <param name="endValue">End value</param>
    /// <param name="dwellTimePerPoint">Dwell time per point.</param>
    /// <param name="dwellPeriodsPerPoint">Dwell periods per point.</param>
    /// <returns>Value after limitation, according to available settings on <see cref="SweepSettings"/>.</returns>
    int LimitPointsPerSweep(int desiredPointsPerSweep,
        FunctionGeneratorSweepDwellMode dwellMode,
        FunctionGeneratorSweepMode sweepMode,
        float startValue,
        float endValue,
        float dwellTimePerPoint,
        ushort dwellPeriodsPerPoint);

    /// <summary>
    /// Limits <see cref="DwellPeriodsPerPoint"/> according to the available settings on <see cref="SweepSettings"/> independent from what has been chosen in the gui.
    /// </summary>
    /// <param name="desiredDwellPeriodsPerPoint">The desired value that should be limited</param>
    /// <param name="dwellMode">Dwell mode.</param>
    /// <param name="sweepMode">Sweep mode.</param>
    /// <param name="startValue">Start value.</param>
    /// <param name="endValue">End value.</param>
    /// <param name="dwellTimePerPoint">Dwell time per point.</param>
    /// <param name="pointsPerSweep">Points per sweep.</param>
    /// <returns>Value after limitation, according to available settings on <see cref="SweepSettings"/>.</returns>
    int LimitDwellPeriodsPerPoint(int desiredDwellPeriodsPerPoint,
        FunctionGeneratorSweepDwellMode dwellMode,
        FunctionGeneratorSweepMode sweepMode,
        float startValue,
        float endValue,
        float dwellTimePerPoint,
        ushort pointsPerSweep);
}
