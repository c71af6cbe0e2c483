/*
 * Reads and writes the buck board's manual control settings (PWM control mode, duty cycle, phase
 * shift, comparator ramp reference maximum and comparator output enable). It also hands out
 * monitorable value items for the same five device objects. The object items are looked up from
 * the constructor under the BuckManualControl functions group, after the base class has
 * initialized its own items. Getters and setters then read or write through the stored item with
 * the given caller id. A caught lookup failure resets both the base and these items and makes
 * initialization return false.
 */
using System;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

/// <summary>
/// Represents the buck board's manual control module.
/// </summary>
public sealed class BuckManualControl : ModuleManualControl, IBuckManualControl
{
    #region Fields

    /// <summary>
    /// The five object items looked up by InitObjectItems; ResetObjectItems sets each back to null.
    /// </summary>
    private IDeviceObjectItem _pwmControlModeObjectItem;
    private IDeviceObjectItem _dutyCycleObjectItem;
    private IDeviceObjectItem _phaseShiftObjectItem;
    private IDeviceObjectItem _comparatorRampReferenceMaximumObjectItem;
    private IDeviceObjectItem _comparatorOutputEnableObjectItem;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor. Initializes a new instance of the <see cref="BuckManualControl"/> class.
    /// </summary>
    public BuckManualControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, IBoard board)
        : base(valueItemFactory, valueItemHelper, topConIo, board)
    {
        // The bool result is not checked, so construction succeeds even when the lookups fail and
        // the fields stay null.
        InitObjectItems();
    }

    #endregion

    #region IConverterBuckControl Members

    /// <inheritdoc />
    public BuckPwmControlMode GetPwmControlMode(byte callerId)
    {
        // Starts at 0 so the range check below always sees a defined value.
        ushort pwmControlModeValue = 0;
        this.ReadValue(_pwmControlModeObjectItem, ref pwmControlModeValue, callerId);

        // Check value, default value is AllOff
        if ((pwmControlModeValue & 1) != pwmControlModeValue)
            return BuckPwmControlMode.AllOff;

        // Only 0 or 1 reach this cast.
        return (BuckPwmControlMode)pwmControlModeValue;
    }

    /// <inheritdoc />
    public bool SetPwmControlMode(BuckPwmControlMode pwmControlMode, byte callerId)
    {
        // The enum is written as its ushort value; no range check is made here, unlike the read
        // path.
        this.WriteValue(_pwmControlModeObjectItem, (ushort)pwmControlMode, callerId);
        return true;
    }

    /// <inheritdoc />
    public ushort GetDutyCycle(byte callerId)
    {
        ushort dutyCycleValue = 0;
        this.ReadValue(_dutyCycleObjectItem, ref dutyCycleValue, callerId);

        return dutyCycleValue;
    }

    /// <inheritdoc />
    public bool SetDutyCycle(ushort value, byte callerId)
    {
        // The setters return the constant true; the bool carries no result of the write.
        this.WriteValue(_dutyCycleObjectItem, value, callerId);
        return true;
    }

    /// <inheritdoc />
    public ushort GetPhaseShift(byte callerId)
    {
        ushort phaseShiftValue = 0;
        this.ReadValue(_phaseShiftObjectItem, ref phaseShiftValue, callerId);

        return phaseShiftValue;
    }

    /// <inheritdoc />
    public bool SetPhaseShift(ushort value, byte callerId)
    {
        this.WriteValue(_phaseShiftObjectItem, value, callerId);
        return true;
    }

    /// <inheritdoc />
    public ushort GetComparatorRampReferenceMaximum(byte callerId)
    {
        ushort comparatorRampReferenceMaximumValue = 0;
        this.ReadValue(_comparatorRampReferenceMaximumObjectItem, ref comparatorRampReferenceMaximumValue, callerId);

        return comparatorRampReferenceMaximumValue;
    }

    /// <inheritdoc />
    public bool SetComparatorRampReferenceMaximum(ushort value, byte callerId)
    {
        this.WriteValue(_comparatorRampReferenceMaximumObjectItem, value, callerId);
        return true;
    }

    /// <inheritdoc />
    public bool EnableComparatorOutput(byte callerId)
    {
        // Both public enable and disable methods route through the private helper, which writes 1
        // or 0 to the same object item.
        return EnableComparatorOutput(true, callerId);
    }

    /// <inheritdoc />
    public bool DisableComparatorOutput(byte callerId)
    {
        return EnableComparatorOutput(false, callerId);
    }

    /// <inheritdoc />
    public bool IsComparatorOutputEnabled(byte callerId)
    {
        ushort enabled = 0;
        this.ReadValue(_comparatorOutputEnableObjectItem, ref enabled, callerId);

        // Only exactly 1 counts as enabled; a read of 2 or more reports false, as does 0.
        return enabled == 1;
    }

    #endregion

    #region IConverterBuckControlMonitoring Members

    /// <inheritdoc />
    public ValueItem GetPwmControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        // These five getters share the fields used by the read and write methods, so a monitored
        // value item and a direct read refer to the same device object.
        return GetValueItem(_pwmControlModeObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public ValueItem GetDutyCycleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_dutyCycleObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public ValueItem GetPhaseShiftValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_phaseShiftObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public ValueItem GetComparatorRampReferenceMaximumValueItem(IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        return GetValueItem(_comparatorRampReferenceMaximumObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public ValueItem GetEnableComparatorOutputValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_comparatorOutputEnableObjectItem, updateFrequency, callerId);
    }

    #endregion

    #region ModuleManualControl Overrides

    private bool EnableComparatorOutput(bool enable, byte callerId)
    {
        // The device value for the enable flag is 1 for enabled and 0 for disabled, matching the
        // == 1 test in IsComparatorOutputEnabled.
        var enableValue = enable ? (ushort)1 : (ushort)0;
        this.WriteValue(_comparatorOutputEnableObjectItem, enableValue, callerId);
        return true;
    }

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
        // The public entry point only fixes the functions group; the protected overload below does
        // the lookups.
        return InitObjectItems(EFunctionsGroups.BuckManualControl);
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
        // Resets the base class's items first, so one call here clears both levels; the failure
        // path below relies on this.
        base.ResetObjectItems();

        _pwmControlModeObjectItem = null;
        _dutyCycleObjectItem = null;
        _phaseShiftObjectItem = null;
        _comparatorRampReferenceMaximumObjectItem = null;
        _comparatorOutputEnableObjectItem = null;
    }

    /// <summary>
    /// Override in derived class to support monitoring.
    /// </summary>
    protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        // If the base class cannot initialize, none of this class's lookups run and the fields
        // keep their previous values.
        if (!base.InitObjectItems(functionsGroup))
            return false;

        var repository = DeviceObjectItemRepository.Instance;

        // Only ArgumentException and ValueItemException are caught; fields assigned before the
        // failing lookup are cleared by the reset below.
        Exception exception = null;
        try
        {
            _pwmControlModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.PwmControlMode);
            _dutyCycleObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.DutyCycle);
            _phaseShiftObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.PhaseShift);
            _comparatorRampReferenceMaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.ComparatorRampReferenceMaximum);
            _comparatorOutputEnableObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.ComparatorOutputEnable);
        }
        catch (ArgumentException argumentException)
        {
            exception = argumentException;
        }
        catch (ValueItemException valueItemException)
        {
            exception = valueItemException;
        }

        if (exception != null)
        {
            // Virtual dispatch reaches this class's override, which also resets the base items
            // that succeeded above, so a partial initialization is not kept.
            ResetObjectItems();
            return false;
        }

        // True only when the base initialization and all five lookups completed.
        return true;
    }

    #endregion
}
