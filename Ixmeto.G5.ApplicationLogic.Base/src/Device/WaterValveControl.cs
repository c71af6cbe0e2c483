using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Implementation of the <see cref="IWaterValveControlMonitoring"/>.
/// </summary>
public sealed class WaterValveControl : DataMonitoring, IWaterValveControlMonitoring
{
    /// <summary>
    /// Object directory items of the water valve function group; null until InitObjectItems
    /// succeeds and after ResetObjectItems.
    /// </summary>
    private IDeviceObjectItem? _waterValveEnable;
    private IDeviceObjectItem? _waterValvePullStrength;
    private IDeviceObjectItem? _waterValveOnVoltageOnTemperature;
    private IDeviceObjectItem? _waterValveOffVoltageOnTemperature;
    private IDeviceObjectItem? _waterValveOnVoltageOffTemperature;
    private IDeviceObjectItem? _waterValveOffVoltageOffTemperature;
    private IDeviceObjectItem? _waterValveMinimumOnTime;
    private IDeviceObjectItem? _waterValveAvailable;

    private WaterValveControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Falls back to the local board id when the device has no controller board.
    /// </summary>
    public WaterValveControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, IDevice device)
        : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    /// <summary>
    /// Gets the enable value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The enable value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_waterValveEnable!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the pull strength value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The pull strength value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetPullStrengthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_waterValvePullStrength!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the temperature voltage on value item. 
    /// The value decides the current voltage applied when the temperature given by
    /// <see cref="GetTemperatureVoltageOnValueItem"/> is reached.
    /// </summary>
    /// <param name="waterValveState">The current water valve state.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The current value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetTemperatureVoltageOnValueItem(WaterValveState waterValveState, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        // The valve state selects one of two entries; any state other than On, including undefined
        // values, falls back to the Off entry.
        IDeviceObjectItem voltageValueItem = waterValveState switch
        {
            WaterValveState.Off => _waterValveOffVoltageOnTemperature!,
            WaterValveState.On => _waterValveOnVoltageOnTemperature!,
            _ => _waterValveOffVoltageOnTemperature!,
        };

        return GetValueItem(voltageValueItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the temperature voltage off value item.
    /// The value decides the current voltage applied when the temperature given by
    /// <see cref="GetTemperatureVoltageOnValueItem"/> is exceeded.
    /// </summary>
    /// <param name="waterValveState">The current water valve state.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The current value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetTemperatureVoltageOffValueItem(WaterValveState waterValveState, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        // Same selection as the on-temperature method: On picks the On entry, everything else the
        // Off entry.
        IDeviceObjectItem voltageValueItem = waterValveState switch
        {
            WaterValveState.Off => _waterValveOffVoltageOffTemperature!,
            WaterValveState.On => _waterValveOnVoltageOffTemperature!,
            _ => _waterValveOffVoltageOffTemperature!,
        };

        return GetValueItem(voltageValueItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the minimum on time value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The minimum on time value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetMinimumOnTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_waterValveMinimumOnTime!, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the is water valve available value item.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller arbitration level.</param>
    /// <returns>
    /// The is water valve available value item.
    /// </returns>
    /// <exception cref="Ixmeto.Common.DeviceControl.ValueItems.ValueItemException">
    /// Thrown in case of any value item errors.
    /// </exception>
    public ValueItem GetIsWaterValveAvailableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
        return GetValueItem(_waterValveAvailable!, updateFrequency, callerId);
    }

    /// <summary>
    /// Initializes the object items.
    /// </summary>
    /// <returns>
    /// true if the object items has been initialized successfully; false otherwise.
    /// </returns>
    public override bool InitObjectItems()
    {
        // Each lookup can throw if this device type has no water valve entry; the exceptions
        // caught below turn that into a false result.
        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        var functionsGroup = EFunctionsGroups.eFg_WaterValveControl;
        Exception? ex = null;

        try
        {
            // Assignments happen in sequence, so a failure part way leaves earlier fields set
            // until the reset below clears them.
            _waterValveEnable = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveEnable_V0_U16);
            _waterValvePullStrength = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValvePullStrength_V0_U8);
            _waterValveOnVoltageOnTemperature = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveOnVoltageOnTemperature_V0_I16);
            _waterValveOffVoltageOnTemperature = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveOffVoltageOnTemperature_V0_I16);
            _waterValveOnVoltageOffTemperature = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveOnVoltageOffTemperature_V0_I16);
            _waterValveOffVoltageOffTemperature = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveOffVoltageOffTemperature_V0_I16);
            _waterValveMinimumOnTime = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveMinimumOnTime_V0_U16);
            _waterValveAvailable = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.eFo_WaterValveAvailable_V0_U8);
        }
        catch (ArgumentException e)
        {
            ex = e;
        }
        catch (ValueItemException e)
        {
            ex = e;
        }

        if (ex != null)
        {
            // Clearing every item on failure keeps the all-or-nothing state that the accessors
            // depend on.
            ResetObjectItems();

            return false;
        }

        return true;
    }

    /// <summary>
    /// Resets the object items.
    /// </summary>
    public override void ResetObjectItems()
    {
        // After this, every accessor passes null to the base class until InitObjectItems succeeds
        // again.
        _waterValveEnable = null;
        _waterValvePullStrength = null;
        _waterValveOnVoltageOnTemperature = null;
        _waterValveOffVoltageOnTemperature = null;
        _waterValveOnVoltageOffTemperature = null;
        _waterValveOffVoltageOffTemperature = null;
        _waterValveMinimumOnTime = null;
        _waterValveAvailable = null;
    }
}
