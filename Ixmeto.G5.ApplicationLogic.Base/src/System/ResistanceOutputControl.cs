using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>Application Logic of Resistance Output, base class of ResistanceControl and VirtualResistanceControl: class ResistanceOutputControl</summary>
public abstract class ResistanceOutputControl : DataMonitoring, IResistanceOutputControl, IResistanceOutputControlMonitoring
{
    #region Public
    #region Generic get/set system device parameter
    /// <summary>get 'filter frequency': 10000-120000, \return value [Hz]</summary>
    public float GetFilterFrequency(byte callerId)
    {
        // If ReadValue does not fill the value, 0 is returned, which lies outside the documented
        // 10000-120000 Hz range and can be told apart from a real reading.
        float value = 0;
        ReadValue(_filterFrequencyObjectItem, ref value, callerId);
        return value;
    }
    /// <summary>set 'filter frequency': 10000-120000, value [Hz]</summary>
    public bool SetFilterFrequency(float value, byte callerId) { WriteValue(_filterFrequencyObjectItem, value, callerId); return true; }
    #endregion

    #region Specific Resistance access
    /// <summary>Enables the adaptive filter when USE_ADAPTIVE_FILTER_DETECTION_ROUTINE is defined</summary>
    public bool EnableAdaptiveFilter(byte callerId) { return EnableAdaptiveFilter(true, callerId); }
    /// <summary>Disables the adaptive filter when USE_ADAPTIVE_FILTER_DETECTION_ROUTINE is defined</summary>
    public bool DisableAdaptiveFilter(byte callerId) { return EnableAdaptiveFilter(false, callerId); }
    /// <summary>Checks whether the adaptive filter when USE_ADAPTIVE_FILTER_DETECTION_ROUTINE is enabled</summary>
    /// \return true if enabled, false otherwise
    public bool IsAdaptiveFilterEnabled(byte callerId)
    {
        // Read as an unsigned 16-bit value; any non-zero reading counts as enabled, so a raw 2 is
        // reported as true just like 1.
        ushort data = 0;
        ReadValue(_adaptiveFilterEnableObjectItem, ref data, callerId);
        // If the read leaves data untouched, the initial 0 makes this report disabled.
        return data != 0;
    }
    /// <summary>get minimum frequency which will be detected by the adaptive filter, \return value [Hz]</summary>
    public float GetAdaptiveFilterMinimumFrequency(byte callerId)
    {
        // Starts at 0 so a read that does not fill the value returns 0 Hz rather than an
        // unassigned value.
        float value = 0.0f;
        ReadValue(_adaptiveFilterMinFrequencyObjectItem, ref value, callerId);
        return value;
    }
    /// <summary>set minimum frequency which will be detected by the adaptive filter, value [Hz]</summary>
    public bool SetAdaptiveFilterMinimumFrequency(float frequency, byte callerId) { WriteValue(_adaptiveFilterMinFrequencyObjectItem, frequency, callerId); return true; }
    /// <summary>Gets maximum frequency which will be detected by the adaptive filter</summary>
    /// \return value [Hz]
    public float GetAdaptiveFilterMaximumFrequency(byte callerId)
    {
        // Starts at 0 so a read that does not fill the value returns 0 Hz rather than an
        // unassigned value.
        float value = 0.0f;
        ReadValue(_adaptiveFilterMaxFrequencyObjectItem, ref value, callerId);
        return value;
    }
    /// <summary>set maximum frequency which will be detected by the adaptive filter, value [Hz]</summary>
    public bool SetAdaptiveFilterMaximumFrequency(float frequency, byte callerId) { WriteValue(_adaptiveFilterMaxFrequencyObjectItem, frequency, callerId); return true; }
    /// <summary>get adaptive filter adjust factor, \return factor in percent</summary>
    public float GetAdaptiveFilterAdjustFactor(byte callerId)
    {
        // The factor is a percentage; for example 5 means 5 %, not 0.05.
        float factor = 0.0f;
        ReadValue(_adaptiveFilterAdjustFactorDeviceObjectItem, ref factor, callerId);
        return factor;
    }
    /// <summary>set adaptive filter adjust factor, factor in percent</summary>
    public bool SetAdaptiveFilterAdjustFactor(float factor, byte callerId) { WriteValue(_adaptiveFilterAdjustFactorDeviceObjectItem, factor, callerId); return true; }
    /// <summary>Get minimum error value to check if device shall wait for 5 ms before start sweeep routines to prohibit damage when used
    /// \return value [%]</summary>
    public float GetAdaptiveFilterStabilityCheckMinimumError(byte callerId)
    {
        // The error limit is in percent; this getter only reads the stored limit and does not
        // compare it with the maximum limit.
        float value = 0.0f;
        ReadValue(_adaptiveFilterStabilityCheckMinErrorObjectItem, ref value, callerId);
        return value;
    }
    /// <summary>set adaptive filter stability check minimum error limit, value [%]</summary>
    public bool SetAdaptiveFilterStabilityCheckMinimumError(float error, byte callerId) { WriteValue(_adaptiveFilterStabilityCheckMinErrorObjectItem, error, callerId); return true; }
    /// <summary>Get maximum error value to check if device shall wait for 5 ms before start sweeep routines to prohibit damage when used
    /// \return value [%]</summary>
    public float GetAdaptiveFilterStabilityCheckMaximumError(byte callerId)
    {
        // No ordering against the minimum error limit is enforced here, on read or on write.
        float value = 0.0f;
        ReadValue(_adaptiveFilterStabilityCheckMaxItemErrorObjectItem, ref value, callerId);
        return value;
    }
    /// <summary>set adaptive filter stability check maximum error limit, value [%]</summary>
    public bool SetAdaptiveFilterStabilityCheckMaximumError(float error, byte callerId) { WriteValue(_adaptiveFilterStabilityCheckMaxItemErrorObjectItem, error, callerId); return true; }
    /// <summary>Gets the adaptive filter delay factor for stability check which defines, how long the stability check routine shall suppress after a sweep when in range between checker min and max value to prohibit damage when used
    /// \return gets factor [-]</summary>
    public float GetAdaptiveFilterStabilityCheckDelayFactor(byte callerId)
    {
        // The delay factor has no unit; 0 is returned if the read does not fill the value.
        float factor = 0.0f;
        ReadValue(_adaptiveFilterStabilityCheckDelayFactorObjectItem, ref factor, callerId);
        return factor;
    }
    /// <summary>set adaptive filter stability check delay factor, factor [-]</summary>
    public bool SetAdaptiveFilterStabilityCheckDelayFactor(float factor, byte callerId) { WriteValue(_adaptiveFilterStabilityCheckDelayFactorObjectItem, factor, callerId); return true; }
    #endregion

    #region Monitoring
    /// <summary>get value item of 'filter frequency': 10000-120000, units: [Hz], \return value item</summary>
    public ValueItem GetFilterFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_filterFrequencyObjectItem, updateFrequency, callerId); }

    /// <summary>get the value item of the adaptive filter, value as selection (1 => yes / 0 => no), \return value item</summary>
    public ValueItem GetAdaptiveFilterEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterEnableObjectItem, updateFrequency, callerId); }
    /// <summary>get value item of the min frequency of the adaptive filter algorithm, unit: [Hz], \return value item</summary>
    public ValueItem GetAdaptiveFilterMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterMinFrequencyObjectItem, updateFrequency, callerId); }
    /// <summary>get the max frequency of the adaptive filter algorithm, unit: [Hz], \return value item</summary>
    public ValueItem GetAdaptiveFilterMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterMaxFrequencyObjectItem, updateFrequency, callerId); }
    /// <summary>get value item of adaptive filter adjust factor, unit: [%], \return value item</summary>
    public ValueItem GetAdaptiveFilterAdjustFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterAdjustFactorDeviceObjectItem, updateFrequency, callerId); }
    /// <summary>get value item of the checker min value of the adaptive filter algorithm, unit: [%], \return value item</summary>
    public ValueItem GetAdaptiveFilterStabilityCheckMinimumErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterStabilityCheckMinErrorObjectItem, updateFrequency, callerId); }
    /// <summary>get value item of the checker max value of the adaptive filter algorithm, unit: [%], \return value item</summary>
    public ValueItem GetAdaptiveFilterStabilityCheckMaximumErrorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterStabilityCheckMaxItemErrorObjectItem, updateFrequency, callerId); }
    /// <summary>Gets the adaptive filter delay factor, \return value item</summary>
    public ValueItem GetAdaptiveFilterStabilityCheckDelayFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId) { return GetValueItem(_adaptiveFilterStabilityCheckDelayFactorObjectItem, updateFrequency, callerId); }
    #endregion
    #endregion

    #region Overrides
    /// <summary>Initialization of device object items, \return true on success, false on failure</summary>
    public abstract override bool InitObjectItems();

    /// <summary>Reset device object items</summary>
    public override void ResetObjectItems()
    {
        // invalidate member variables
        _filterFrequencyObjectItem = null;
        // Every field assigned in InitObjectItems must be cleared here too, or a failed
        // initialization would leave a stale item bound to the previous functions group.
        _adaptiveFilterEnableObjectItem = null;
        _adaptiveFilterMinFrequencyObjectItem = null;
        _adaptiveFilterMaxFrequencyObjectItem = null;
        _adaptiveFilterAdjustFactorDeviceObjectItem = null;
        _adaptiveFilterStabilityCheckMinErrorObjectItem = null;
        _adaptiveFilterStabilityCheckMaxItemErrorObjectItem = null;
        _adaptiveFilterStabilityCheckDelayFactorObjectItem = null;
    }
    #endregion

    #region Protected
    /// <summary>Initialization of device object items: \param functionsGroup Functions group to be accessed, \return true on success, false on failure</summary>
    protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        // The repository is a shared singleton; items are looked up per device type and are not
        // created by this class.
        DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        // Only argument and value item failures are caught and turned into a false return; any
        // other exception from the repository propagates to the caller.
        Exception? exception = null;
        try
        {
            // Every item is looked up with the same device type and functions group, so a subclass
            // chooses the group and this method resolves the same eight function objects for it.
            _filterFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._FilterFrequency);
            _adaptiveFilterEnableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterEnable);
            _adaptiveFilterMinFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterMinFrequency);
            _adaptiveFilterMaxFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterMaxFrequency);
            _adaptiveFilterAdjustFactorDeviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterAdjustFactor);
            _adaptiveFilterStabilityCheckMinErrorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterStabilityCheckMinError);
            _adaptiveFilterStabilityCheckMaxItemErrorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterStabilityCheckMaxError);
            _adaptiveFilterStabilityCheckDelayFactorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject._AdaptiveFilterStabilityCheckDelayFactor);
        }
        catch (ArgumentException ex) { exception = ex; }
        catch (ValueItemException ex) { exception = ex; }
        // One missing item discards all of them, so the fields are either all bound to this
        // functions group or all null, never a mix.
        if (exception != null) { ResetObjectItems(); return false; }
        return true;
    }
    #endregion

    #region Public helpers
    /// <summary>
    /// Shared by EnableAdaptiveFilter and DisableAdaptiveFilter so both write the enable item the
    /// same way.
    /// </summary>
    public bool EnableAdaptiveFilter(bool enable, byte callerId)
    {
        // The enable item is written as an unsigned 16-bit value, 1 for on and 0 for off, matching
        // the width that IsAdaptiveFilterEnabled reads back.
        ushort enableValue = (ushort)(enable ? 1 : 0);
        // The result of WriteValue is not checked, so this and all the setters return true whether
        // or not the device accepted the value.
        WriteValue(_adaptiveFilterEnableObjectItem, enableValue, callerId);
        return true;
    }
    #endregion

    #region Private variables
    // system
    private IDeviceObjectItem? _filterFrequencyObjectItem;
    // output
    private IDeviceObjectItem? _adaptiveFilterEnableObjectItem;
    /// <summary>
    /// These items, together with the enable item, all belong to the adaptive filter and are bound
    /// and cleared as one set.
    /// </summary>
    private IDeviceObjectItem? _adaptiveFilterMinFrequencyObjectItem;
    private IDeviceObjectItem? _adaptiveFilterMaxFrequencyObjectItem;
    private IDeviceObjectItem? _adaptiveFilterAdjustFactorDeviceObjectItem;
    private IDeviceObjectItem? _adaptiveFilterStabilityCheckMinErrorObjectItem;
    private IDeviceObjectItem? _adaptiveFilterStabilityCheckMaxItemErrorObjectItem;
    private IDeviceObjectItem? _adaptiveFilterStabilityCheckDelayFactorObjectItem;
    #endregion

    #region Constructor
    /// <summary>Class constructor: \param valueItemFactory value item factory to be used for creation of value item objects</summary>
    protected ResistanceOutputControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
        : base(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
    {
    }
    #endregion
}
