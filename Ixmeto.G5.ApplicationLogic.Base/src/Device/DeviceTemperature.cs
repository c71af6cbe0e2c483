/*
 * Reads a device's temperature sensors for callers, either as a single float or as a ValueItem
 * with a chosen update frequency, and lets one of them, the HMI temperature, be written. On
 * construction, all twelve object items are looked up from DeviceObjectItemRepository, using this
 * device type and the FG_D2_TEMPERATURE_SENSORS function group, and kept in fields. Each getter
 * then passes its field and the caller id to the base class ReadValue, WriteValue or GetValueItem.
 * If a lookup throws a handled exception, ResetObjectItems clears every field, so no items stay
 * set from before the failure.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device;

using global::System;
using global::Ixmeto.Common.DeviceControl.ValueItems;
using global::Ixmeto.Common.ObjectDirectory;
using global::Ixmeto.G5.DeviceControl;
using global::Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using global::Ixmeto.G5.DeviceControl.ValueItems;

/// <summary>
/// Sealed, and only the public constructor is reachable from outside; it takes the device and board
/// ids from an IDevice.
/// </summary>
public sealed class DeviceTemperature : DataMonitoring, IDeviceTemperature, IDeviceTemperatureMonitoring
{
    #region members

    /// <summary>
    /// These are handles to the object items, looked up once in InitObjectItems. Each is null until
    /// then and goes back to null after ResetObjectItems or a failed lookup.
    /// </summary>
    private IDeviceObjectItem? _caseTemperatureObjectItem;
    private IDeviceObjectItem? _pcbTemperatureObjectItem;
    private IDeviceObjectItem? _processorMpuTemperatureObjectItem;
    private IDeviceObjectItem? _processorGpuTemperatureObjectItem;
    private IDeviceObjectItem? _processorIvaTemperatureObjectItem;
    private IDeviceObjectItem? _processorDspTemperatureObjectItem;
    private IDeviceObjectItem? _processorCoreTemperatureObjectItem;
    private IDeviceObjectItem? _thermocoupleTemperatureObjectItem;
    private IDeviceObjectItem? _thermocoupleTemperatureRawValueObjectItem;
    private IDeviceObjectItem? _dcOutputCurrentShuntTemperatureObjectItem;
    private IDeviceObjectItem? _dcOutputCurrentNtcTemperatureObjectItem;
    private IDeviceObjectItem? _hmiTemperatureObjectItem;

    #endregion

    #region constructor/destructor
    /// <summary>
    /// InitObjectItems runs only after the base constructor has finished, so what the base stored
    /// from these arguments is in place for the lookups. Its bool result is dropped. When a handled
    /// lookup exception occurs, construction still succeeds and leaves every object item null.
    /// </summary>
    private DeviceTemperature(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId) => 
        this.InitObjectItems();

    /// <summary>
    /// Device type and device id come straight from the device. The board id comes from the
    /// controller board when GetControllerBoard returns one; on null, the ?. yields null and ??
    /// falls back to TopCon5Io.LocalBoardId. So a device with no controller board is addressed
    /// through the local board id.
    /// </summary>
    public DeviceTemperature(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : 
        this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId) { }
    #endregion

    #region Implementation of IDeviceTemperature (getter)
    /// <summary>
    /// The result starts at 0f and is passed by ref, so the value returned is whatever ReadValue
    /// leaves in it. If ReadValue does not assign it, the caller gets 0. The float getters below
    /// follow the same pattern, each with its own object item.
    /// </summary>
    public float GetCaseTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._caseTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetPcbTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._pcbTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetProcessorMpuTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._processorMpuTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetProcessorGpuTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._processorGpuTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetProcessorIvaTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._processorIvaTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetProcessorDspTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._processorDspTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetProcessorCoreTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._processorCoreTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetThermocoupleTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._thermocoupleTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    /// <summary>
    /// Reads through its own object item, separate from the one GetThermocoupleTemperature uses,
    /// but returns it the same way as a float.
    /// </summary>
    public float GetThermocoupleTemperatureRawValue(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._thermocoupleTemperatureRawValueObjectItem, ref temperature, callerId);

        return temperature;
    }


    public float GetDcOutputCurrentShuntTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._dcOutputCurrentShuntTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetDcOutputCurrentNtcTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._dcOutputCurrentNtcTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    public float GetHmiTemperature(byte callerId)
    {
        float temperature = 0f;
        this.ReadValue(this._hmiTemperatureObjectItem, ref temperature, callerId);

        return temperature;
    }

    /// <summary>
    /// Writes through the same object item that GetHmiTemperature reads, the only one of the twelve
    /// that this class writes. The return is a constant true and does not depend on WriteValue.
    /// </summary>
    public bool SetHmiTemperature(float temperature, byte callerId)
    {
        this.WriteValue(this._hmiTemperatureObjectItem, temperature, callerId);

        return true;
    }
    #endregion

    #region Implementation of IDeviceTemperatureMonitoring (getter)

    /// <summary>
    /// Each of these passes its object item, the requested update frequency and the caller id to
    /// the base GetValueItem and returns that result unchanged, which may be null.
    /// </summary>
    public ValueItem? GetCaseTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._caseTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetPcbTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._pcbTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetProcessorMpuTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._processorMpuTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetProcessorGpuTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._processorGpuTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetProcessorIvaTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._processorIvaTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetProcessorDspTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._processorDspTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetProcessorCoreTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._processorCoreTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetThermocoupleTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._thermocoupleTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetThermocoupleTemperatureRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._thermocoupleTemperatureRawValueObjectItem, updateFrequency, callerId);

    public ValueItem? GetDcOutputCurrentShuntTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._dcOutputCurrentShuntTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetDcOutputCurrentNtcTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._dcOutputCurrentNtcTemperatureObjectItem, updateFrequency, callerId);

    public ValueItem? GetHmiTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) => GetValueItem(this._hmiTemperatureObjectItem, updateFrequency, callerId);

    #endregion

    #region overrides
    /// <summary>
    /// Public, so it can be called again to look the items up anew. Returns true only if no
    /// ArgumentException or ValueItemException was thrown.
    /// </summary>
    public override bool InitObjectItems()
    {
        DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
        // Every lookup below uses the same function group and this device's type; only the
        // function object changes from one line to the next.
        EFunctionsGroups functions = EFunctionsGroups.FG_D2_TEMPERATURE_SENSORS;
        // Holds the caught exception so that both catch blocks share one cleanup path after the
        // try.
        Exception? exception = null;

        try
        {
            //"Temperature", "Case_Temperature"
            this._caseTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_CASE_TEMPERATURE);    //243;

            //"Temperature", "PCBTemperature"
            this._pcbTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PCB_TEMPERATURE);  //242;

            //"Temperature", "Processor_MPU_Temperature"
            this._processorMpuTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PROCESSOR_MPU_TEMPERATURE); //244;

            //"Temperature", "Processor_GPU_Temperature"
            this._processorGpuTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PROCESSOR_GPU_TEMPERATURE); //245;

            //"Temperature", "Processor_IVA_Temperature"
            this._processorIvaTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PROCESSOR_IVA_TEMPERATURE); //246;

            //"Temperature", "Processor_DSP_Temperature"
            this._processorDspTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PROCESSOR_DSP_TEMPERATURE); //247;

            //"Temperature", "Processor_Core_Temperature"
            this._processorCoreTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_PROCESSOR_CORE_TEMPERATURE); //248;

            //"Temperature", "Thermocouple_TemperatureValue"
            this._thermocoupleTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_THERMOCOUPLE_TEMPERATURE_VALUE); //249;

            //"Temperature", "Thermocouple_TemperatureRawValue"
            this._thermocoupleTemperatureRawValueObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_THERMOCOUPLE_TEMPERATURE_RAW_VALUE); //250;

            //"Temperature", "DCOutput_Current_ShuntTemperature"
            this._dcOutputCurrentShuntTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_DC_OUTPUT_CURRENT_SHUNT_TEMPERATURE); //251;

            //"Temperature", "DCOutput_Current_NtcTemperature"
            this._dcOutputCurrentNtcTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_DC_OUTPUT_CURRENT_NTC_TEMPERATURE); //252;

            //"Temperature", "HMI_Temperature"
            this._hmiTemperatureObjectItem = repository.GetDeviceObjectItem(this.DeviceType, functions, EFunctionObject.FO_HMI_TEMPERATURE); //253;
        }
        catch (ArgumentException ex)
        {
            // A lookup can throw partway through the list, and the items assigned before it would
            // otherwise stay set; the reset below clears them. Exception types other than these
            // two are not caught and leave the method with those earlier items still assigned.
            exception = ex;
        }
        catch (ValueItemException ex)
        {
            // Handled exactly like ArgumentException.
            exception = ex;
        }

        //in case of an exception
        if (exception != null)
        {
            //clear object items to ensure consistency
            this.ResetObjectItems();
            // False tells the caller that every object item is now null. The exception itself is
            // neither rethrown nor logged here.
            return false;
        }

        // Reached when all twelve lookups returned without throwing. A lookup that returned null
        // still counts as success, since nothing here checks the results.
        return true;
    }

    /// <summary>
    /// Called when initialisation fails, and it overrides the base member. Afterwards every getter
    /// passes a null object item to the base read, write and value-item calls until InitObjectItems
    /// succeeds again.
    /// </summary>
    public override void ResetObjectItems()
    {
        //clear object items
        this._caseTemperatureObjectItem = null;
        this._pcbTemperatureObjectItem = null;
        this._processorMpuTemperatureObjectItem = null;
        this._processorGpuTemperatureObjectItem = null;
        this._processorIvaTemperatureObjectItem = null;
        this._processorDspTemperatureObjectItem = null;
        this._processorCoreTemperatureObjectItem = null;
        this._thermocoupleTemperatureObjectItem = null;
        this._thermocoupleTemperatureRawValueObjectItem = null;
        this._dcOutputCurrentShuntTemperatureObjectItem = null;
        this._dcOutputCurrentNtcTemperatureObjectItem = null;
        this._hmiTemperatureObjectItem = null;
    }
    #endregion
}
