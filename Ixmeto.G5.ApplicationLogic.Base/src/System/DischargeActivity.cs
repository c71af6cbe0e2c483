using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Class DischargeActivity for Gen5 control.
    /// </summary>
    public sealed class DischargeActivity : DataMonitoring, IDischargeActivity, IDischargeActivityMonitoring
    {
        #region Private Fields

        /// <summary>
        /// Object item of ready for discharge
        /// </summary>
        private IDeviceObjectItem _readyForDischargeObjectItem;

        /// <summary>
        /// Object item of high capacity voltage stop discharge level
        /// </summary>
        private IDeviceObjectItem _highCapVoltageStopDischargeLevelObjectItem;

        /// <summary>
        /// Object item of rpp discharge time
        /// </summary>
        private IDeviceObjectItem _rppDischargeTimeObjectItem;

        /// <summary>
        /// Object item of is high capacity discharged
        /// </summary>
        private IDeviceObjectItem _isHighCapDischargedObjectItem;

        /// <summary>
        /// Object item of discharge enable
        /// </summary>
        private IDeviceObjectItem _dischargeEnableObjectItem;

        /// <summary>
        /// Object item of discharge state
        /// </summary>
        private IDeviceObjectItem _dischargeStateObjectItem;

        /// <summary>
        /// Object item of module discharge voltage
        /// </summary>
        private IDeviceObjectItem _moduleDischargeVoltageObjectItem;

        /// <summary>
        /// Object item of module discharge current
        /// </summary>
        private IDeviceObjectItem _moduleDischargeCurrentObjectItem;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueItemFactory">Valueitem factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">TopCon5Io of device.</param>
        /// <param name="deviceType">Device type.</param>
        /// <param name="deviceId">Device ID.</param>
        /// <param name="boardId">Board ID.</param>
        private DischargeActivity(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Init result is ignored; on failure every object item stays null.
            InitObjectItems();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="valueItemFactory">Valueitem factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">TopConIo of device.</param>
        /// <param name="system">Parent system.</param>
        public DischargeActivity(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }
        #endregion

        #region IDischargeActivity  implementation

        /// <summary>
        /// Check wheather it is ready for discharge
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>ready for discharge or not.</returns>
        public bool ReadyForDischarge(byte callerId)
        {
            // Device flag: any nonzero value counts as ready, and zero, including the default when
            // nothing is read, means not ready.
            ushort discharge = 0;
            ReadValue(_readyForDischargeObjectItem, ref discharge, callerId);

            return (discharge != 0 ? true : false);
        }

        /// <summary>
        /// Get high capacity voltage stop discharge level
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Voltage stop discharge level.</returns>
        public float GetHighCapacityVoltageStopDischargeLevel(byte callerId)
        {
            float voltageLevel = 0;
            ReadValue(_highCapVoltageStopDischargeLevelObjectItem, ref voltageLevel, callerId);

            return voltageLevel;
        }

        /// <summary>
        /// Set high capacity voltage stop discharge level
        /// </summary>
        /// <param name="level">High cap stop voltage discharge level.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Setting sucess.</returns>
        public bool SetHighCapacityVoltageStopDischargeLevel(float level, byte callerId)
        {
            WriteValue(_highCapVoltageStopDischargeLevelObjectItem, level, callerId);
            return true;
        }

        /// <summary>
        /// Is high cap discharged
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is high cap discharged.</returns>
        public bool IsHighCapacityDischarged(byte callerId)
        {
            // Any nonzero value means the high capacity stage is discharged.
            ushort discharge = 0;
            ReadValue(_isHighCapDischargedObjectItem, ref discharge, callerId);

            return (discharge != 0 ? true : false);
        }

        /// <summary>
        /// Get rpp discharge time.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Rpp discharge time.</returns>
        public uint GetRppDischargeTime(byte callerId)
        {
            // Zero is returned unchanged if the read does not assign a value.
            uint time = 0;
            ReadValue(_rppDischargeTimeObjectItem, ref time, callerId);

            return time;
        }

        /// <summary>
        /// Set the rpp downstream discharge time.
        /// </summary>
        /// <param name="time">Discharge time[s].</param> 
        /// <param name="callerId">Caller id.</param>
        /// <returns>Setting sucess.</returns>
        public bool SetRppDischargeTime(uint time, byte callerId)
        {
            // Units are seconds per the doc comment; the value is written unchecked and the result
            // is always true.
            WriteValue(_rppDischargeTimeObjectItem, time, callerId);

            return true;
        }

        /// <summary>
        /// Enable the discharge.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Activation sucess.</returns>
        public bool EnableDischarge(byte callerId)
        {
            return EnableDischarge(true, callerId);
        }

        /// <summary>
        /// Disable the discharge.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Activation sucess.</returns>
        public bool DisableDischarge(byte callerId)
        {
            return EnableDischarge(false, callerId);
        }

        /// <summary>
        /// Returns true if the discharge is enabled. Reports false if the discharge
        /// is not enabled. This line does not report the discharge state directly.
        /// (The discharge might be inactive, then this status is false, for example,
        /// if high cap is already discharged below the target level.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is discharge enabled.</returns>
        public bool IsDischargeEnabled(byte callerId)
        {
            // Reports only the enable flag that EnableDischarge writes, not whether discharge is
            // running; IsDischarging reads the state item for that.
            ushort discharge = 0;
            ReadValue(_dischargeEnableObjectItem, ref discharge, callerId);

            return (discharge != 0 ? true : false);
        }

        /// <summary>
        /// Returns true if the discharge is running (actively discharging any of the caps).
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Is discharging.</returns>
        public bool IsDischarging(byte callerId)
        {
            // Reads the state item, which is separate from the enable item, so enabled and
            // discharging can differ.
            ushort discharge = 0;
            ReadValue(_dischargeStateObjectItem, ref discharge, callerId);

            return (discharge != 0 ? true : false);
        }

        /// <summary>
        /// Get discharge voltage of module.
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Voltage[V].</returns>
        public float GetModuleDischargeVoltage(byte callerId)
        {
            float voltage = 0;
            ReadValue(_moduleDischargeVoltageObjectItem, ref voltage, callerId);

            return voltage;
        }

        /// <summary>
        /// Set module discharge voltage.
        /// </summary>
        /// <param name="voltage">Module discharge voltage.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>True if success.</returns>
        public bool SetModuleDischargeVoltage(float voltage, byte callerId)
        {
            // Always returns true; WriteValue's outcome is not checked.
            WriteValue(_moduleDischargeVoltageObjectItem, voltage, callerId);

            return true;
        }

        /// <summary>
        /// Get module discharge current. 
        /// </summary>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Current[A].</returns>
        public float GetModuleDischargeCurrent(byte callerId)
        {
            float current = 0;
            ReadValue(_moduleDischargeCurrentObjectItem, ref current, callerId);

            return current;
        }

        /// <summary>
        /// Set module discharge current.
        /// </summary>
        /// <param name="current">Module discharge current.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>True if success.</returns>
        public bool SetModuleDischargeCurrent(float current, byte callerId)
        {
            // Always returns true; WriteValue's outcome is not checked.
            WriteValue(_moduleDischargeCurrentObjectItem, current, callerId);

            return true;
        }
        #endregion

        #region IDischargeActivityMonitoring implementation

        /// <summary>
        /// Gets value item of ready for discharge
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item ready for discharge.</returns>
        public ValueItem GetReadyForDischargeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_readyForDischargeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of high capacity voltage stop discharge level
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item voltage stop discharge level.</returns>
        public ValueItem GetHighCapacityVoltageStopDischargeLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_highCapVoltageStopDischargeLevelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of is high capacity discharged
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item high cap discharged.</returns>
        public ValueItem GetIsHighCapacityDischargedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_isHighCapDischargedObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of rpp discharge time
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of rpp discharge time </returns>
        public ValueItem GetRppDischargeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rppDischargeTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of discharge enable
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of discharge enable.</returns>
        public ValueItem GetEnableDischargeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dischargeEnableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of is discharging
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of is discharging.</returns>
        public ValueItem GetIsDischargingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_dischargeStateObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of module discharge voltage
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of module discharge voltage.</returns>
        public ValueItem GetModuleDischargeVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_moduleDischargeVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets value item of module discharge current
        /// </summary>
        /// <param name="updateFrequency">Updatefrequency.</param>
        /// <param name="callerId">Caller id.</param>
        /// <returns>Value item of module discharge current.</returns>
        public ValueItem GetModuleDischargeCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_moduleDischargeCurrentObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region IDataMonitoring implementation

        /// <summary>
        /// Resolves all discharge items from the discharge functions group on an all or nothing
        /// basis, returning false and leaving every field null if any lookup fails.
        /// </summary>
        public override bool InitObjectItems()
        {
            var functionsGroup = EFunctionsGroups.Discharge;

            var repository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // Clearing first means a repeated init never keeps items from an earlier
                // successful run if this one fails part way.
                ResetObjectItems();
                _readyForDischargeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischReadyForDisch);
                _highCapVoltageStopDischargeLevelObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischStopVoltHighCap);
                _rppDischargeTimeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischTime);
                _isHighCapDischargedObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischIstHighCap);
                _dischargeEnableObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischEnable);
                _dischargeStateObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischState);
                _moduleDischargeVoltageObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischModuleTargetVolt);
                _moduleDischargeCurrentObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DischModuleTargetCurr);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// This must list every object item field so that a failed init leaves none behind.
        /// </summary>
        public override void ResetObjectItems()
        {
            _readyForDischargeObjectItem = null;
            _highCapVoltageStopDischargeLevelObjectItem = null;
            _rppDischargeTimeObjectItem = null;
            _isHighCapDischargedObjectItem = null;
            _dischargeEnableObjectItem = null;
            _dischargeStateObjectItem = null;
            _moduleDischargeVoltageObjectItem = null;
            _moduleDischargeCurrentObjectItem = null;
        }
        #endregion

        #region Private method

        private bool EnableDischarge(bool enable, byte callerId)
        {
            // The enable item is written as 1 or 0, matching the nonzero test used when it is read
            // back.
            ushort discharge = (ushort)(enable ? 1 : 0);
            WriteValue(_dischargeEnableObjectItem, discharge, callerId);

            return true;
        }
        #endregion
    }
}
