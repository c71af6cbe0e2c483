namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep;

using System.Threading;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl.ValueItems;

/// <summary>
/// The PeakSweepSettings implements the abstract properties SweepEndBehavior and SweepEndBehaviorDefault of the BaseSweepSetting class
/// and has further features concerning physical reference presets and non linear sweeps. 
/// </summary>
public class PeakSweepSettings : BaseSweepSettings<PeakSweepEndBehavior>
{

    #region Constants and Variables

    /// <summary>
    /// Exponential sweeps need a lower bound above zero, because an exponential curve cannot start
    /// or end at zero amplitude.
    /// </summary>
    private const float MinimalValueIfExponential = 0.001f;

    /// <summary>
    /// Linear sweeps may start or end at zero amplitude.
    /// </summary>
    private const float MinimalValueIfLinear = 0f;

    #endregion

    #region Properties

    /// <inheritdoc cref="BaseSweepSettings{T}.SweepEndBehavior"/>    
    public override PeakSweepEndBehavior SweepEndBehavior
    {
        get => _sweepEndBehavior;
        internal set
        {
            // Only this internal Setter method is allowed to access the variables directly.
            using (var guard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                // The device value item is written only when it differs, so setting the current
                // value does not trigger a device write; with no value item only the local field
                // changes.
                if (_sweepEndBehaviorValueItem16Bit != null && _sweepEndBehaviorValueItem16Bit.UnsignedValue !=
                    (ushort)value)
                {
                    // Must be synchron, because of the call of SweepEndBehavior which is not only called independently!
                    _sweepEndBehaviorValueItem16Bit.UnsignedValue = (ushort)value;
                    // Written without change notification so the handler does not loop back into
                    // this setter.
                    _sweepEndBehaviorValueItem16Bit.UpdateWithoutChangeNotification(SweepEndBehaviorChangedHandler);
                }

                // Notification is raised only when the local value actually changes.
                if (_sweepEndBehavior != value)
                {
                    _sweepEndBehavior = value;
                    PropertySetterFinish(nameof(SweepEndBehavior));
                }
            }
        }
    }

    private PeakSweepEndBehavior _sweepEndBehavior;

    /// <inheritdoc cref="BaseSweepSettings{T}.SweepEndBehaviorDefault" />
    protected override PeakSweepEndBehavior SweepEndBehaviorDefault => PeakSweepEndBehavior.Stay;

    #endregion

    #region Constructors

    /// <summary> 
    /// Constructor of the PeakSweepSettings class.
    /// </summary>    
    /// <param name="physicalReferencePresetType">A <see cref="FunctionGeneratorPhysicalQuantity" /> value that is passed-through to a base class</param>    
    /// <param name="system">The <see cref="ISystem" /> interface is a dependency injection interface to the system given by the Ixmeto.G5.ApplicationLogic.Base.System namespace.</param>
    /// <param name="systemConstraints">The <see cref="ISystemConstraints" /> interface is a dependency injection interface to the system constraints and is used for the calls of
    /// GetMaximalSystemVoltagePeakValue, GetMaximalSystemCurrentPeakValue and GetMaximalSystemPowerPeakValue</param>
    /// <param name="updateFrequency">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings" /></param>
    /// <param name="lockObject">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="logger">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="valueItemUpdateDiscriminator">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="isSweepEnablePossibleDelegate">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    public PeakSweepSettings(ISystem system, ISystemConstraints systemConstraints, IoItemUpdateFrequencyT updateFrequency,
        ReaderWriterLockSlim lockObject, ILogging logger, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator,
        FunctionGeneratorPhysicalQuantity physicalReferencePresetType, IsSweepEnablePossibleDelegate isSweepEnablePossibleDelegate)
        : base(nameof(PeakSweepSettings), system,
            systemConstraints,
            updateFrequency, lockObject, logger, valueItemUpdateDiscriminator, physicalReferencePresetType, isSweepEnablePossibleDelegate)
    { }

    #endregion

    #region Methods

    /// <inheritdoc cref="BaseSweepSettings{T}.SetSweepEndBehaviorFromValueItem" />
    protected override void SetSweepEndBehaviorFromValueItem()
    {
        // The SweepEndBehavior setter takes the same write lock again, so the lock must permit
        // recursion by the owning thread.
        using (var guard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
        {
            // A value item with a communication error is ignored and the previous end behaviour
            // stays in place.
            if (_sweepEndBehaviorValueItem16Bit != null && _sweepEndBehaviorValueItem16Bit.Result == CommResultT.CommNoErr)
            {
                SweepEndBehavior = (PeakSweepEndBehavior)_sweepEndBehaviorValueItem16Bit.UnsignedValue;
            }
        }
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.LimitValueToConstraints" />
    protected override float LimitValueToConstraints(float value,
        FunctionGeneratorSweepMode? sweepModeLimitation = null)
    {
        // Without an explicit sweep mode the current SweepMode decides the lower bound.
        var (min, max) = GetSweepValueLimits(sweepModeLimitation);

        return LimitValueToConstraints(value, min, max);
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.ValidateSweepValueAgainstConstraints" />
    protected override void ValidateSweepValueAgainstConstraints(float value, string paramName,
        FunctionGeneratorSweepMode sweepModeLimitation)
    {
        var (min, max) = GetSweepValueLimits(sweepModeLimitation);

        ValidateValueAgainstConstraints(value, min, max, paramName);
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.InitValueItems" />
    /// <remarks>A peak sweep has no dwell periods or dwell mode on the device.</remarks>
    protected override void InitValueItems()
    {
        var monitoring = FunctionGeneratorBlockConfigurationMonitoring;
        var updateFrequency = FuncGenIoItemUpdateFrequencyT;
        InitAndSubscribeValueItem(ref _sweepEnabledValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnablePeakSweepValueItem);
        InitAndSubscribeValueItem(ref _startValueValueItem32Bit, updateFrequency, CallerId, monitoring.GetPeakSweepStartValueValueItem);
        InitAndSubscribeValueItem(ref _endValueValueItem32Bit, updateFrequency, CallerId, monitoring.GetPeakSweepEndValueValueItem);
        InitAndSubscribeValueItem(ref _sweepEndBehaviorValueItem16Bit, updateFrequency, CallerId, monitoring.GetPeakSweepEndBehaviorValueItem);
        InitAndSubscribeValueItem(ref _sweepModeValueItem16Bit, updateFrequency, CallerId, monitoring.GetPeakSweepSweepModeValueItem);
        InitAndSubscribeValueItem(ref _pointsPerSweepValueItem16Bit, updateFrequency, CallerId, monitoring.GetNumberOfPeakSweepPointsValueItem);
        InitAndSubscribeValueItem(ref _dwellTimePerPointValueItem32Bit, updateFrequency, CallerId, monitoring.GetPeakSweepPointDwellTimeValueItem);
        InitAndSubscribeValueItem(ref _sweepTimeValueItem32Bit, updateFrequency, CallerId, monitoring.GetPeakSweepTimeValueItem);
        InitAndSubscribeValueItem(ref _blockTimeValueItem32Bit, updateFrequency, CallerId, monitoring.GetSweepBlockTimeValueItem);
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.IsDwellPeriodsPerPointSupported" />
    public override bool IsDwellPeriodsPerPointSupported() => false;

    /// <summary>
    /// Returns the current system voltage, current or power peak value according to the used physical sweep quantity.
    /// </summary>
    /// <returns>A valuetuple containing the min and max system values for the requested physical quantity
    /// according to <see cref="PhysicalReferencePresetType" />.</returns>
    private (float minAmplitude, float maxAmplitude) GetSweepValueLimits(FunctionGeneratorSweepMode? sweepModeLimitation)
    {
        // An explicit sweep mode wins over the current one, so a value can be checked against the
        // mode about to be set.
        var sweepMode = sweepModeLimitation ?? SweepMode;
        // Only the two exponential modes use 0.001 as minimum; every other mode uses 0.
        var minValue = sweepMode == FunctionGeneratorSweepMode.Exponential ||
                        sweepMode == FunctionGeneratorSweepMode.ExponentialStep
            ? MinimalValueIfExponential
            : MinimalValueIfLinear;

        // The upper limit comes from the system maximum for the physical quantity this sweep
        // refers to; the lower limit depends on the sweep mode only.
        switch (PhysicalReferencePresetType)
        {
            case FunctionGeneratorPhysicalQuantity.Voltage:
                return (minValue, SystemConstraints.GetMaximalSystemVoltagePeakValue());
            case FunctionGeneratorPhysicalQuantity.Current:
                return (minValue, SystemConstraints.GetMaximalSystemCurrentPeakValue());
            case FunctionGeneratorPhysicalQuantity.Power:
                return (minValue, SystemConstraints.GetMaximalSystemPowerPeakValue());
            // A preset type other than voltage, current or power has no limits and throws, so
            // every value check fails for such an instance.
            default:
                throw new InvalidOperationException(nameof(PhysicalReferencePresetType));
        }

    }

    /// <summary>
    /// Returns the value items which are needed for the querried property.
    /// </summary>
    /// <param name="nameOfProperty">The name of the property for which the value items shall be returned.</param>
    /// <returns>The list of value items.</returns>
    protected override List<ValueItem> GetValueItemsForProperty(string nameOfProperty)
    {
        var result = base.GetValueItemsForProperty(nameOfProperty);

        // Only SweepEndBehavior adds the end behaviour value item to the base list.
        if (nameOfProperty.Equals(nameof(SweepEndBehavior)))
        {
            result.Add(_sweepEndBehaviorValueItem16Bit);
        }

        return result;
    }

    #endregion

}
