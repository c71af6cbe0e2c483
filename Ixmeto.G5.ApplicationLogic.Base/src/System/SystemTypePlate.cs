/*
 * Exposes a device's type plate limits as plain float reads or as ValueItems. These limits are
 * nominal voltage, internal resistance, internal conductance, load resistance, and maximum current
 * and nominal power for each quadrant. InitObjectItems runs from the constructor and looks up one
 * device object item per limit in the shared repository, keyed by device type. Each getter then
 * hands its stored item, together with the caller id, to ReadValue or GetValueItem. The ten item
 * fields are the only shared state here. ResetObjectItems empties them, and InitObjectItems
 * refills them from scratch, so it can be called again after construction.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>
/// Implements both the type plate and the type plate monitoring interfaces. Each limit is therefore
/// available as a one-off read and as a ValueItem with an update frequency.
/// </summary>
public sealed class SystemTypePlate : DataMonitoring, ISystemTypePlate, ISystemTypePlateMonitoring
{
    /// <summary>
    /// These eight scalar items hold null until InitObjectItems succeeds. They return to null
    /// whenever ResetObjectItems runs.
    /// </summary>
    private IDeviceObjectItem _maximumNominalVoltageObjectItem;
    private IDeviceObjectItem _minimumNominalVoltageObjectItem;
    private IDeviceObjectItem _maximumInternalResistanceObjectItem;
    private IDeviceObjectItem _minimumInternalResistanceObjectItem;
    private IDeviceObjectItem _maximumInternalConductanceObjectItem;
    private IDeviceObjectItem _minimumInternalConductanceObjectItem;
    private IDeviceObjectItem _maximumLoadResistanceObjectItem;
    private IDeviceObjectItem _minimumLoadResistanceObjectItem;
    /// <summary>
    /// Keyed by quadrant, these dictionaries only ever get entries for Q1 and Q4. The quadrant
    /// getters test for the key before indexing.
    /// </summary>
    private readonly Dictionary<Quadrant, IDeviceObjectItem> _maximumCurrentObjectItems;
    private readonly Dictionary<Quadrant, IDeviceObjectItem> _nominalPowerObjectItems;

    /// <summary>
    /// The dictionaries must exist before InitObjectItems runs, because it clears them first and
    /// then adds to them. The bool that InitObjectItems returns is not checked here, so
    /// construction succeeds even when the lookups fail.
    /// </summary>
    private SystemTypePlate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
        base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        _maximumCurrentObjectItems = new Dictionary<Quadrant, IDeviceObjectItem>();
        _nominalPowerObjectItems = new Dictionary<Quadrant, IDeviceObjectItem>();
        InitObjectItems();
    }

    /// <summary>
    /// Binds to the local device and board ids. The device type is taken from the given TopCon I/O,
    /// and InitObjectItems later uses it as the repository key.
    /// </summary>
    public SystemTypePlate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo)
        : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
    { }

    /// <summary>
    /// The result starts at 0f and is passed by reference so that ReadValue can fill it. The scalar
    /// float getters below all follow this same pattern.
    /// </summary>
    public float GetMaximumNominalVoltage(byte callerId)
    {
        var result = 0f;
        ReadValue(_maximumNominalVoltageObjectItem, ref result, callerId);
        return result;
    }

    public float GetMinimumNominalVoltage(byte callerId)
    {
        var result = 0f;
        ReadValue(_minimumNominalVoltageObjectItem, ref result, callerId);
        return result;
    }

    public float GetMaximumCurrent(Quadrant quadrant, byte callerId)
    {
        // Only quadrants Q1 and Q4 are registered, so any other quadrant fails here with
        // EAcsObjectNotExist rather than a KeyNotFoundException from the indexer.
        if (!_maximumCurrentObjectItems.ContainsKey(quadrant))
        {
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
        }

        var result = 0f;
        ReadValue(_maximumCurrentObjectItems[quadrant], ref result, callerId);
        return result;
    }

    public float GetNominalPower(Quadrant quadrant, byte callerId)
    {
        // Same rule as for maximum current: only quadrants Q1 and Q4 have a power entry.
        if (!_nominalPowerObjectItems.ContainsKey(quadrant))
        {
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
        }

        var result = 0f;
        ReadValue(_nominalPowerObjectItems[quadrant], ref result, callerId);
        return result;
    }

    public float GetMaximumInternalResistance(byte callerId)
    {
        var result = 0f;
        ReadValue(_maximumInternalResistanceObjectItem, ref result, callerId);
        return result;
    }

    public float GetMinimumInternalResistance(byte callerId)
    {
        var result = 0f;
        ReadValue(_minimumInternalResistanceObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// Unlike the voltage and internal resistance getters, the conductance and load resistance
    /// getters let callerId default to 0.
    /// </summary>
    public float GetMaximumInternalConductance(byte callerId = 0)
    {
        var result = 0f;
        ReadValue(_maximumInternalConductanceObjectItem, ref result, callerId);
        return result;
    }

    public float GetMinimumInternalConductance(byte callerId = 0)
    {
        var result = 0f;
        ReadValue(_minimumInternalConductanceObjectItem, ref result, callerId);
        return result;
    }

    public float GetMaximumLoadResistance(byte callerId = 0)
    {
        var result = 0f;
        ReadValue(_maximumLoadResistanceObjectItem, ref result, callerId);
        return result;
    }

    public float GetMinimumLoadResistance(byte callerId = 0)
    {
        var result = 0f;
        ReadValue(_minimumLoadResistanceObjectItem, ref result, callerId);
        return result;
    }

    /// <summary>
    /// Each ValueItem getter passes its stored object item, the requested update frequency and the
    /// caller id to GetValueItem, and returns the result unchanged.
    /// </summary>
    public ValueItem GetMaximumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_maximumNominalVoltageObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMinimumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_minimumNominalVoltageObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMaximumCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        // Checked up front so an unsupported quadrant fails with EAcsObjectNotExist before any value item
        // is created.
        if (!_maximumCurrentObjectItems.ContainsKey(quadrant))
        {
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
        }

        return GetValueItem(_maximumCurrentObjectItems[quadrant], updateFrequency, callerId);
    }

    /// <summary>
    /// This uses the same up-front key check as GetMaximumCurrentValueItem, so an unsupported
    /// quadrant creates no ValueItem.
    /// </summary>
    public ValueItem GetNominalPowerValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        if (!_nominalPowerObjectItems.ContainsKey(quadrant))
        {
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
        }

        return GetValueItem(_nominalPowerObjectItems[quadrant], updateFrequency, callerId);
    }

    public ValueItem GetMaximumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_maximumInternalResistanceObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMinimumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_minimumInternalResistanceObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMaximumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_maximumInternalConductanceObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMinimumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_minimumInternalConductanceObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMaximumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_maximumLoadResistanceObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetMinimumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_minimumLoadResistanceObjectItem, updateFrequency, callerId);
    }

    public override bool InitObjectItems()
    {
        // All lookups use this one function group, and each enum entry cast to EFunctionObject
        // picks one limit within it.
        const DeviceObjectItemMapping.EFunctionsGroups functionGroup = DeviceObjectItemMapping.EFunctionsGroups.SystemTypePlate;

        // Every lookup goes through the repository's single shared instance.
        var objectItemRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;
        Exception exception = null;

        try
        {
            // Clearing first keeps a repeated call from adding Q1 or Q4 a second time. Without it,
            // Dictionary.Add would throw ArgumentException on the duplicate key. That exception
            // would be caught, everything would be reset, and the method would return false.
            ResetObjectItems();

            // The DeviceType used as the key comes from the constructor arguments. A device type,
            // group or entry that the repository does not know ends the remaining lookups at the
            // first failure.
            _maximumNominalVoltageObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.QNominal_max);
            _minimumNominalVoltageObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.QNominal_min);

            _maximumInternalResistanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.Rin_max);
            _minimumInternalResistanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.Rin_min);

            _maximumInternalConductanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.Gin_max);
            _minimumInternalConductanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.Gin_min);

            _maximumLoadResistanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.R_load_max);
            _minimumLoadResistanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.R_load_min);

            // Q1
            _maximumCurrentObjectItems.Add(Quadrant.Q1,
               objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.I_max_Q1));
            // Q4
            _maximumCurrentObjectItems.Add(Quadrant.Q4,
                objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.I_max_Q4));

            // Q1
            _nominalPowerObjectItems.Add(Quadrant.Q1,
               objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.P_max_Q1));
            // Q4
            _nominalPowerObjectItems.Add(Quadrant.Q4,
                objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, (DeviceObjectItemMapping.EFunctionObject)DeviceObjectItemMapping.SystemTypePlate.P_max_Q4));
        }
        catch (ArgumentException argEx)
        {
            // Only ArgumentException and ValueItemException turn into a false return. Any other
            // exception leaves the catch blocks and reaches the caller without the reset below.
            exception = argEx;
        }
        catch (ValueItemException valueItemException)
        {
            exception = valueItemException;
        }

        // Both catch paths store the exception and meet here, so one reset serves either failure.
        if (exception != null)
        {
            // Undoes the lookups that succeeded before the failure. After a false return, the
            // scalar getters pass null items to ReadValue and GetValueItem, and the quadrant
            // getters throw EAcsObjectNotExist.
            ResetObjectItems();
            return false;
        }
        return true;
    }

    /// <summary>
    /// This is public and can be called on its own. Afterwards, every quadrant getter throws
    /// EAcsObjectNotExist until InitObjectItems succeeds again.
    /// </summary>
    public override void ResetObjectItems()
    {
        _maximumCurrentObjectItems.Clear();
        _nominalPowerObjectItems.Clear();

        _maximumNominalVoltageObjectItem = null;
        _minimumNominalVoltageObjectItem = null;

        _maximumInternalResistanceObjectItem = null;
        _minimumInternalResistanceObjectItem = null;

        _maximumInternalConductanceObjectItem = null;
        _minimumInternalConductanceObjectItem = null;

        _maximumLoadResistanceObjectItem = null;
        _minimumLoadResistanceObjectItem = null;
    }
}
