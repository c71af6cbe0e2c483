namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep;

using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using System.Threading;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;

/// <summary>
/// The FrequencySweepSettings class implements the abstract properties SweepEndBehavior and SweepEndBehaviorDefault
/// of the BaseSweepSetting class for frequency sweeps.
/// </summary>
[CheckAboutMissingPublicDocumentation]
public class FrequencySweepSettings : BaseSweepSettings<FrequencySweepEndBehavior>
{

    #region Constants and Variables

    /// <summary>
    /// Controller board firmware from this version on supports dwell periods per point; compared by
    /// IsDwellPeriodsPerPointSupported.
    /// </summary>
    private readonly Version _dwellPeriodsPerPointSupportedVersion = new Version(1, 13, 0, 6);

    #endregion

    #region Properties

    /// <inheritdoc cref="BaseSweepSettings{T}.SweepEndBehavior"/>    
    public override FrequencySweepEndBehavior SweepEndBehavior
    {
        get => _sweepEndBehavior;
        internal set
        {
            // Only this internal Setter method is allowed to access the variables directly.
            using (var guard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                // The value item is written and pushed only when it differs from the requested
                // value, so an unchanged setting causes no device update; a null item skips the
                // device side and still updates the local field.
                if (_sweepEndBehaviorValueItem16Bit != null && _sweepEndBehaviorValueItem16Bit.UnsignedValue !=
                    (ushort)value)
                {
                    // Must be synchron, because of the call of SweepEndBehavior which is not only called independently!
                    _sweepEndBehaviorValueItem16Bit.UnsignedValue = (ushort)value;
                    // The update runs without a change notification and passes
                    // SweepEndBehaviorChangedHandler, so writing the device does not feed back
                    // into this setter as a change.
                    _sweepEndBehaviorValueItem16Bit.UpdateWithoutChangeNotification(SweepEndBehaviorChangedHandler);
                }

                // PropertySetterFinish runs only on a real change of the local field, so
                // re-setting the same value raises no property notification.
                if (_sweepEndBehavior != value)
                {
                    _sweepEndBehavior = value;
                    PropertySetterFinish(nameof(SweepEndBehavior));
                }
            }
        }
    }

    private FrequencySweepEndBehavior _sweepEndBehavior;

    /// <inheritdoc cref="BaseSweepSettings{T}.SweepEndBehaviorDefault" /> 
    protected override FrequencySweepEndBehavior SweepEndBehaviorDefault => FrequencySweepEndBehavior.Stay;

    #endregion

    #region Constructors

    /// <summary> 
    /// Constructor of the FrequencySweepSetting class.
    /// </summary>    
    /// <param name="system">The ISystem interface is a dependency injection interface to the system given by the Ixmeto.G5.ApplicationLogic.Base.System namespace.</param>
    /// <param name="systemConstraints">The ISystemConstraints interface is a dependency injection interface to the system constraints and is used for the calls of
    /// GetMinimalSystemFrequency and GetMaximalSystemFrequency</param>
    /// <param name="updateFrequency">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="lockObject">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="logger">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="valueItemUpdateDiscriminator">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    /// <param name="isSweepEnablePossibleDelegate">For details see <see cref="BaseSweepSettings{TSweepEndBehavior}.BaseSweepSettings"/></param>
    public FrequencySweepSettings(ISystem system,
        ISystemConstraints systemConstraints,
        IoItemUpdateFrequencyT updateFrequency,
        ReaderWriterLockSlim lockObject, ILogging logger, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator, IsSweepEnablePossibleDelegate isSweepEnablePossibleDelegate)
        : base(nameof(FrequencySweepSettings), system,
            systemConstraints,
           updateFrequency, lockObject, logger, valueItemUpdateDiscriminator, null, isSweepEnablePossibleDelegate)
    { }

    #endregion

    #region Methods

    /// <inheritdoc cref="BaseSweepSettings{T}.InitValueItems" />
    protected override void InitValueItems()
    {
        var monitoring = FunctionGeneratorBlockConfigurationMonitoring;
        var updateFrequency = FuncGenIoItemUpdateFrequencyT;
        InitAndSubscribeValueItem(ref _sweepEnabledValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnableFrequencySweepValueItem);
        InitAndSubscribeValueItem(ref _startValueValueItem32Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepStartValueValueItem);
        InitAndSubscribeValueItem(ref _endValueValueItem32Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepEndValueValueItem);
        InitAndSubscribeValueItem(ref _sweepEndBehaviorValueItem16Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepEndBehaviorValueItem);
        InitAndSubscribeValueItem(ref _sweepModeValueItem16Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepSweepModeValueItem);
        InitAndSubscribeValueItem(ref _pointsPerSweepValueItem16Bit, updateFrequency, CallerId, monitoring.GetNumberOfFrequencySweepPointsValueItem);
        InitAndSubscribeValueItem(ref _dwellTimePerPointValueItem32Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepPointDwellTimeValueItem);
        InitAndSubscribeValueItem(ref _dwellPeriodsPerPointValueItem16Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepPointDwellPeriodsValueItem);
        InitAndSubscribeValueItem(ref _dwellModeValueItem16Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepDwellModeValueItem);
        InitAndSubscribeValueItem(ref _sweepTimeValueItem32Bit, updateFrequency, CallerId, monitoring.GetFrequencySweepTimeValueItem);
        InitAndSubscribeValueItem(ref _blockTimeValueItem32Bit, updateFrequency, CallerId, monitoring.GetSweepBlockTimeValueItem);
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.IsDwellPeriodsPerPointSupported" />
    public override bool IsDwellPeriodsPerPointSupported() =>
        GetControllerBoardFirmwareVersion() >= _dwellPeriodsPerPointSupportedVersion || !IsConnected;
    /// <inheritdoc cref="BaseSweepSettings{T}.SetSweepEndBehaviorFromValueItem" />
    protected override void SetSweepEndBehaviorFromValueItem()
    {
        // The write lock is taken here and again inside the SweepEndBehavior setter, so the lock
        // must allow recursive entry by the same thread or this call blocks until the timeout.
        using (var guard = new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
        {
            // Only a value item read without communication error is copied, so a failed read keeps
            // the last known end behaviour.
            if (_sweepEndBehaviorValueItem16Bit != null && _sweepEndBehaviorValueItem16Bit.Result == CommResultT.CommNoErr)
            {
                // The raw 16-bit value is cast without range check; an unknown number becomes an
                // undefined enum value.
                SweepEndBehavior = (FrequencySweepEndBehavior)_sweepEndBehaviorValueItem16Bit.UnsignedValue;
            }
        }
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.LimitValueToConstraints" />
    protected override float LimitValueToConstraints(float value,
        FunctionGeneratorSweepMode? sweepModeLimitation)
    {
        // Frequency limits do not depend on the sweep mode, so sweepModeLimitation is ignored
        // here.
        var (min, max) = GetSweepValueLimits();

        return LimitValueToConstraints(value, min, max);
    }

    /// <inheritdoc cref="BaseSweepSettings{T}.ValidateSweepValueAgainstConstraints" />
    protected override void ValidateSweepValueAgainstConstraints(float value, string paramName,
        FunctionGeneratorSweepMode sweepModeLimitation)
    {
        var (min, max) = GetSweepValueLimits();

        ValidateValueAgainstConstraints(value, min, max, paramName);
    }

    /// <summary>
    /// Returns the current system frequency values.
    /// </summary>
    /// <returns>A valueTuple containing the min and max system frequency values.
    /// </returns>
    private (float minFrequency, float maxFrequency) GetSweepValueLimits() =>
    (
        SystemConstraints.GetMinimalSystemFrequency(),
        SystemConstraints.GetMaximalSystemFrequency());

    /// <summary>
    /// Returns the value items which are needed for the querried property.
    /// </summary>
    /// <param name="nameOfProperty">The name of the property for which the value items shall be returned.</param>
    /// <returns>The list of value items.</returns>
    protected override List<ValueItem> GetValueItemsForProperty(string nameOfProperty)
    {
        var result = base.GetValueItemsForProperty(nameOfProperty);

        // Adds the end behaviour value item to those from the base class only for
        // SweepEndBehavior; other property names get the base list unchanged.
        if (nameOfProperty.Equals(nameof(SweepEndBehavior)))
        {
            result.Add(_sweepEndBehaviorValueItem16Bit);
        }

        return result;
    }

    #endregion
}
