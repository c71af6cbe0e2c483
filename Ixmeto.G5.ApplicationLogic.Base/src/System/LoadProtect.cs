/*
 * Gives application code read and write access to the load protection settings of the local
 * device. These cover enable flags, error and warning levels and delays for maximum and minimum
 * voltage, current and power, a minimum-voltage activation delay, and a group of I2T parameters.
 * Each setting is reached through an IDeviceObjectItem handle that InitObjectItems looks up in the
 * DeviceObjectItemRepository singleton, keyed by device type, the MALoadProtection function group
 * and an EFunctionObject value. The public accessors pass that handle and the caller's id to the
 * inherited ReadValue, WriteValue or GetValueItem, so every device access goes through the
 * DataMonitoring base. Enable flags travel as ushort 1 or 0, and levels, delays, limits and times
 * travel as float. When InitObjectItems returns, the handles are either all resolved (true) or all
 * null (false).
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;


namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// The same handle fields serve both the plain accessors and the ValueItem getters, so a value
    /// written through a setter and one watched through the matching ValueItem getter refer to the
    /// same device object item.
    /// </summary>
    public sealed class LoadProtect : DataMonitoring, ILoadProtect, ILoadProtectMonitoring
    {
        #region Private Fields
        /// <summary>
        /// Handle for the maximum voltage enable flag, read and written as a ushort where 0 means
        /// off and any other value on. Like every handle here it starts null and is only assigned
        /// by InitObjectItems.
        /// </summary>
        private IDeviceObjectItem _enableMaximumVoltageObservationObjectItem = null;
        /// <summary>
        /// Error threshold and error delay for maximum voltage, both carried as float. They are
        /// resolved from LoadProtectionMaxVoltageLimit and LoadProtectionMaxVoltageTimeout, so
        /// "level" here pairs with Limit and "delay" with Timeout in the object directory.
        /// </summary>
        private IDeviceObjectItem _maximumVoltageErrorLevelObjectItem = null;
        private IDeviceObjectItem _maximumVoltageErrorDelayObjectItem = null;

        /// <summary>
        /// Same triple for minimum voltage: a ushort enable flag plus float error level and delay,
        /// resolved from the MinVoltage Enable, Limit and Timeout objects.
        /// </summary>
        private IDeviceObjectItem _enableMinimumVoltageObservationObjectItem = null;
        private IDeviceObjectItem _minimumVoltageErrorLevelObjectItem = null;
        private IDeviceObjectItem _minimumVoltageErrorDelayObjectItem = null;

        /// <summary>
        /// Same triple for maximum current, resolved from the MaxCurrent Enable, Limit and Timeout
        /// objects.
        /// </summary>
        private IDeviceObjectItem _enableMaximumCurrentObservationObjectItem = null;
        private IDeviceObjectItem _maximumCurrentErrorLevelObjectItem = null;
        private IDeviceObjectItem _maximumCurrentErrorDelayObjectItem = null;

        /// <summary>
        /// Same triple for minimum current, resolved from the MinCurrent Enable, Limit and Timeout
        /// objects.
        /// </summary>
        private IDeviceObjectItem _enableMinimumCurrentObservationObjectItem = null;
        private IDeviceObjectItem _minimumCurrentErrorLevelObjectItem = null;
        private IDeviceObjectItem _minimumCurrentErrorDelayObjectItem = null;

        /// <summary>
        /// Same triple for maximum power, resolved from the MaxPower Enable, Limit and Timeout
        /// objects.
        /// </summary>
        private IDeviceObjectItem _enableMaximumPowerObservationObjectItem = null;
        private IDeviceObjectItem _maximumPowerErrorLevelObjectItem = null;
        private IDeviceObjectItem _maximumPowerErrorDelayObjectItem = null;

        /// <summary>
        /// Same triple for minimum power, resolved from the MinPower Enable, Limit and Timeout
        /// objects.
        /// </summary>
        private IDeviceObjectItem _enableMinimumPowerObservationObjectItem = null;
        private IDeviceObjectItem _minimumPowerErrorLevelObjectItem = null;
        private IDeviceObjectItem _minimumPowerErrorDelayObjectItem = null;

        /// <summary>
        /// Warning thresholds come in level/delay pairs of float values with no separate enable
        /// handle in this class. Each pair is resolved from the matching WarningLimit and
        /// WarningTimeout objects, for example LoadProtectionMaxVoltageWarningLimit for this level.
        /// </summary>
        private IDeviceObjectItem _maximumVoltageWarningLevelObjectItem = null;
        private IDeviceObjectItem _maximumVoltageWarningDelayObjectItem = null;

        /// <summary>
        /// The remaining warning pairs repeat that pattern for minimum voltage, maximum and minimum
        /// current, and maximum and minimum power.
        /// </summary>
        private IDeviceObjectItem _minimumVoltageWarningLevelObjectItem = null;
        private IDeviceObjectItem _minimumVoltageWarningDelayObjectItem = null;

        private IDeviceObjectItem _maximumCurrentWarningLevelObjectItem = null;
        private IDeviceObjectItem _maximumCurrentWarningDelayObjectItem = null;

        private IDeviceObjectItem _minimumCurrentWarningLevelObjectItem = null;
        private IDeviceObjectItem _minimumCurrentWarningDelayObjectItem = null;

        private IDeviceObjectItem _maximumPowerWarningLevelObjectItem = null;
        private IDeviceObjectItem _maximumPowerWarningDelayObjectItem = null;

        private IDeviceObjectItem _minimumPowerWarningLevelObjectItem = null;
        private IDeviceObjectItem _minimumPowerWarningDelayObjectItem = null;

        /// <summary>
        /// Float activation delay for minimum voltage, resolved from
        /// LoadProtectionMinVoltageActiveTime. It is a handle of its own, separate from the minimum
        /// voltage error and warning delays.
        /// </summary>
        private IDeviceObjectItem _minimumVoltageActivationDelayObjectItem = null;

        /// <summary>
        /// I2T handles: a ushort enable flag plus float continuous current, error limit and time,
        /// and warning limit and time, all resolved from LoadProtectionI2T objects.
        /// </summary>
        private IDeviceObjectItem _enableI2TObjectItem = null;
        private IDeviceObjectItem _i2TContinuousCurrentObjectItem = null;
        private IDeviceObjectItem _i2TErrorLimitObjectItem = null;
        private IDeviceObjectItem _i2TErrorTimeObjectItem = null;
        private IDeviceObjectItem _i2TWarningLimitObjectItem = null;
        private IDeviceObjectItem _i2TWarningTimeObjectItem = null;
        #endregion

        #region Private ctor
        /// <summary>
        /// Does the actual construction: the base constructor receives the device type and the
        /// device and board ids first. Only after it has finished does InitObjectItems run, because
        /// the lookups read the inherited DeviceType.
        /// </summary>
        private LoadProtect(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
            base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The boolean result is not acted on here. After a lookup failure of one of the two
            // caught kinds, the instance is still created, with every handle null.
            InitObjectItems();
        }
        #endregion

        #region Public ctor
        /// <summary>
        /// Always addresses the local device. The device type comes from topConIo, and the device
        /// and board ids come from TopCon5Io.LocalDeviceId and TopCon5Io.LocalBoardId; construction
        /// then continues in the private constructor.
        /// </summary>
        public LoadProtect(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            this(valueItemFactory, valueItemHelper, topConIo,
                 topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }
        #endregion


        #region Maximum Voltage Observation
        /// <summary>
        /// Reads the flag into a ushort preset to 0 and turns it into bool by a nonzero test. A
        /// stored 1 gives true, 0 gives false, and any other value, say 2, also gives true. If
        /// ReadValue leaves the local untouched, the answer is false.
        /// </summary>
        public bool IsMaximumVoltageObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMaximumVoltageObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Enable and Disable share the private EnableMaximumVoltageObservation(bool, byte)
        /// overload, which writes 1 or 0. Both return that overload's result, which is always true.
        /// </summary>
        public bool EnableMaximumVoltageObservation(byte callerId)
        {
            return EnableMaximumVoltageObservation(true, callerId);
        }
        public bool DisableMaximumVoltageObservation(byte callerId)
        {
            return EnableMaximumVoltageObservation(false, callerId);
        }
        /// <summary>
        /// Reads the float error level through the inherited ReadValue, passing callerId through
        /// unchanged. The local starts at 0, so 0 comes back if ReadValue does not assign it.
        /// </summary>
        public float GetMaximumVoltageErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumVoltageErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// Writes the value as given, with no range check and no comparison against the warning
        /// level. Returns true whatever WriteValue does, so the result does not show whether the
        /// write reached the device.
        /// </summary>
        public bool SetMaximumVoltageErrorLevel(float value, byte callerId)
        {
            WriteValue(_maximumVoltageErrorLevelObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Same read pattern as the error level, applied to the handle resolved from
        /// LoadProtectionMaxVoltageTimeout.
        /// </summary>
        public float GetMaximumVoltageErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumVoltageErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        /// <summary>
        /// Writes the delay unchanged and always returns true.
        /// </summary>
        public bool SetMaximumVoltageErrorDelay(float value, byte callerId)
        {
            WriteValue(_maximumVoltageErrorDelayObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Read without consulting the enable flag, so the warning level can be fetched while
        /// maximum voltage observation is off.
        /// </summary>
        public float GetMaximumVoltageWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumVoltageWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// As with the error level, nothing checks that the warning level sits on the near side of
        /// the error level before the write.
        /// </summary>
        public bool SetMaximumVoltageWarningLevel(float value, byte callerId)
        {
            WriteValue(_maximumVoltageWarningLevelObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Warning delay, read as float with 0 as the preset result.
        /// </summary>
        public float GetMaximumVoltageWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumVoltageWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMaximumVoltageWarningDelay(float value, byte callerId)
        {
            WriteValue(_maximumVoltageWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Minimum Voltage Observation
        /// <summary>
        /// Uses the same nonzero test as the maximum voltage flag: only a stored 0 reads as
        /// disabled.
        /// </summary>
        public bool IsMinimumVoltageObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMinimumVoltageObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Routed through the private minimum voltage overload, which writes 1 to its own enable
        /// handle and leaves the maximum voltage flag alone.
        /// </summary>
        public bool EnableMinimumVoltageObservation(byte callerId)
        {
            return EnableMinimumVoltageObservation(true, callerId);
        }
        public bool DisableMinimumVoltageObservation(byte callerId)
        {
            return EnableMinimumVoltageObservation(false, callerId);
        }
        /// <summary>
        /// Float read of the minimum voltage error level, preset to 0.
        /// </summary>
        public float GetMinimumVoltageErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumVoltageErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// No check against the minimum voltage warning level is made. The result is always true.
        /// </summary>
        public bool SetMinimumVoltageErrorLevel(float value, byte callerId)
        {
            WriteValue(_minimumVoltageErrorLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumVoltageErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumVoltageErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumVoltageErrorDelay(float value, byte callerId)
        {
            WriteValue(_minimumVoltageErrorDelayObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Minimum voltage warning level, read independently of the enable flag.
        /// </summary>
        public float GetMinimumVoltageWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumVoltageWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        public bool SetMinimumVoltageWarningLevel(float value, byte callerId)
        {
            WriteValue(_minimumVoltageWarningLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumVoltageWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumVoltageWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumVoltageWarningDelay(float value, byte callerId)
        {
            WriteValue(_minimumVoltageWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Maximum Current Observation
        /// <summary>
        /// Maximum current flag, with the same preset to 0 and nonzero test as the voltage flags.
        /// </summary>
        public bool IsMaximumCurrentObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMaximumCurrentObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Writes 1 through the private maximum current overload. Disable below writes 0 the same
        /// way.
        /// </summary>
        public bool EnableMaximumCurrentObservation(byte callerId)
        {
            return EnableMaximumCurrentObservation(true, callerId);
        }
        public bool DisableMaximumCurrentObservation(byte callerId)
        {
            return EnableMaximumCurrentObservation(false, callerId);
        }
        /// <summary>
        /// Float read of the maximum current error level, resolved from
        /// LoadProtectionMaxCurrentLimit.
        /// </summary>
        public float GetMaximumCurrentErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumCurrentErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// Unvalidated write. It returns true regardless of the outcome.
        /// </summary>
        public bool SetMaximumCurrentErrorLevel(float value, byte callerId)
        {
            WriteValue(_maximumCurrentErrorLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMaximumCurrentErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumCurrentErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMaximumCurrentErrorDelay(float value, byte callerId)
        {
            WriteValue(_maximumCurrentErrorDelayObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Maximum current warning level, resolved from LoadProtectionMaxCurrentWarningLimit.
        /// </summary>
        public float GetMaximumCurrentWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumCurrentWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        public bool SetMaximumCurrentWarningLevel(float value, byte callerId)
        {
            WriteValue(_maximumCurrentWarningLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMaximumCurrentWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumCurrentWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMaximumCurrentWarningDelay(float value, byte callerId)
        {
            WriteValue(_maximumCurrentWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Minimum Current Observation
        /// <summary>
        /// Minimum current flag: only a stored 0 reads as false.
        /// </summary>
        public bool IsMinimumCurrentObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMinimumCurrentObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Writes 1 through the private minimum current overload.
        /// </summary>
        public bool EnableMinimumCurrentObservation(byte callerId)
        {
            return EnableMinimumCurrentObservation(true, callerId);
        }
        public bool DisableMinimumCurrentObservation(byte callerId)
        {
            return EnableMinimumCurrentObservation(false, callerId);
        }
        /// <summary>
        /// Float read of the minimum current error level, preset to 0.
        /// </summary>
        public float GetMinimumCurrentErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumCurrentErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// Unvalidated write that always returns true.
        /// </summary>
        public bool SetMinimumCurrentErrorLevel(float value, byte callerId)
        {
            WriteValue(_minimumCurrentErrorLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumCurrentErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumCurrentErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumCurrentErrorDelay(float value, byte callerId)
        {
            WriteValue(_minimumCurrentErrorDelayObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumCurrentWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumCurrentWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        public bool SetMinimumCurrentWarningLevel(float value, byte callerId)
        {
            WriteValue(_minimumCurrentWarningLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumCurrentWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumCurrentWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumCurrentWarningDelay(float value, byte callerId)
        {
            WriteValue(_minimumCurrentWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Maximum Power Observation
        /// <summary>
        /// Maximum power flag, read and tested as in the other regions.
        /// </summary>
        public bool IsMaximumPowerObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMaximumPowerObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Writes 1 through the private maximum power overload.
        /// </summary>
        public bool EnableMaximumPowerObservation(byte callerId)
        {
            return EnableMaximumPowerObservation(true, callerId);
        }
        public bool DisableMaximumPowerObservation(byte callerId)
        {
            return EnableMaximumPowerObservation(false, callerId);
        }
        /// <summary>
        /// Float read of the maximum power error level, resolved from LoadProtectionMaxPowerLimit.
        /// </summary>
        public float GetMaximumPowerErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumPowerErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// Unvalidated write that always returns true.
        /// </summary>
        public bool SetMaximumPowerErrorLevel(float value, byte callerId)
        {
            WriteValue(_maximumPowerErrorLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMaximumPowerErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumPowerErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMaximumPowerErrorDelay(float value, byte callerId)
        {
            WriteValue(_maximumPowerErrorDelayObjectItem, value, callerId);
            return true;
        }
        public float GetMaximumPowerWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_maximumPowerWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        public bool SetMaximumPowerWarningLevel(float value, byte callerId)
        {
            WriteValue(_maximumPowerWarningLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMaximumPowerWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_maximumPowerWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMaximumPowerWarningDelay(float value, byte callerId)
        {
            WriteValue(_maximumPowerWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Minimum Power Observation
        /// <summary>
        /// Minimum power flag: only a stored 0 reads as false.
        /// </summary>
        public bool IsMinimumPowerObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableMinimumPowerObservationObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Writes 1 through the private minimum power overload.
        /// </summary>
        public bool EnableMinimumPowerObservation(byte callerId)
        {
            return EnableMinimumPowerObservation(true, callerId);
        }
        public bool DisableMinimumPowerObservation(byte callerId)
        {
            return EnableMinimumPowerObservation(false, callerId);
        }
        /// <summary>
        /// Float read of the minimum power error level, preset to 0.
        /// </summary>
        public float GetMinimumPowerErrorLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumPowerErrorLevelObjectItem, ref level, callerId);
            return level;
        }
        /// <summary>
        /// Unvalidated write that always returns true.
        /// </summary>
        public bool SetMinimumPowerErrorLevel(float value, byte callerId)
        {
            WriteValue(_minimumPowerErrorLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumPowerErrorDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumPowerErrorDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumPowerErrorDelay(float value, byte callerId)
        {
            WriteValue(_minimumPowerErrorDelayObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumPowerWarningLevel(byte callerId)
        {
            float level = 0;
            ReadValue(_minimumPowerWarningLevelObjectItem, ref level, callerId);
            return level;
        }
        public bool SetMinimumPowerWarningLevel(float value, byte callerId)
        {
            WriteValue(_minimumPowerWarningLevelObjectItem, value, callerId);
            return true;
        }
        public float GetMinimumPowerWarningDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumPowerWarningDelayObjectItem, ref delay, callerId);
            return delay;
        }
        public bool SetMinimumPowerWarningDelay(float value, byte callerId)
        {
            WriteValue(_minimumPowerWarningDelayObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Other Observations
        /// <summary>
        /// Reads the minimum voltage activation delay, which has its own handle apart from the
        /// minimum voltage error and warning delays. The local is preset to 0 as in the other
        /// getters.
        /// </summary>
        public float GetMinimumVoltageActivationDelay(byte callerId)
        {
            float delay = 0;
            ReadValue(_minimumVoltageActivationDelayObjectItem, ref delay, callerId);
            return delay;
        }
        /// <summary>
        /// Writes the activation delay unchanged and always returns true.
        /// </summary>
        public bool SetMinimumVoltageActivationDelay(float value, byte callerId)
        {
            WriteValue(_minimumVoltageActivationDelayObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Writes 1 through the private EnableI2TObservation overload to the handle resolved from
        /// LoadProtectionI2TEnable. Disable below writes 0 to the same handle.
        /// </summary>
        public bool EnableI2TObservation(byte callerId)
        {
            return EnableI2TObservation(true, callerId);
        }
        public bool DisableI2TObservation(byte callerId)
        {
            return EnableI2TObservation(false, callerId);
        }
        /// <summary>
        /// I2T flag, preset to 0 and tested for nonzero like the other enable flags.
        /// </summary>
        public bool IsI2TObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableI2TObjectItem, ref enabled, callerId);
            return enabled != 0;
        }
        /// <summary>
        /// Float read of the I2T continuous current.
        /// </summary>
        public float GetI2TContinuousCurrent(byte callerId)
        {
            float current = 0;
            ReadValue(_i2TContinuousCurrentObjectItem, ref current, callerId);
            return current;
        }
        /// <summary>
        /// Writes the continuous current unchanged and always returns true.
        /// </summary>
        public bool SetI2TContinuousCurrent(float value, byte callerId)
        {
            WriteValue(_i2TContinuousCurrentObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Float read of the I2T error limit, resolved from LoadProtectionI2TLimit.
        /// </summary>
        public float GetI2TErrorLimit(byte callerId)
        {
            float value = 0;
            ReadValue(_i2TErrorLimitObjectItem, ref value, callerId);
            return value;
        }
        /// <summary>
        /// Unvalidated write. No ordering against the I2T warning limit is enforced.
        /// </summary>
        public bool SetI2TErrorLimit(float value, byte callerId)
        {
            WriteValue(_i2TErrorLimitObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Float read of the I2T error time, resolved from LoadProtectionI2TTimeout.
        /// </summary>
        public float GetI2TErrorTime(byte callerId)
        {
            float value = 0;
            ReadValue(_i2TErrorTimeObjectItem, ref value, callerId);
            return value;
        }
        public bool SetI2TErrorTime(float value, byte callerId)
        {
            WriteValue(_i2TErrorTimeObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Float read of the I2T warning limit.
        /// </summary>
        public float GetI2TWarningLimit(byte callerId)
        {
            float value = 0;
            ReadValue(_i2TWarningLimitObjectItem, ref value, callerId);
            return value;
        }
        public bool SetI2TWarningLimit(float value, byte callerId)
        {
            WriteValue(_i2TWarningLimitObjectItem, value, callerId);
            return true;
        }
        /// <summary>
        /// Float read of the I2T warning time, resolved from LoadProtectionI2TWarningTimeout.
        /// </summary>
        public float GetI2TWarningTime(byte callerId)
        {
            float value = 0;
            ReadValue(_i2TWarningTimeObjectItem, ref value, callerId);
            return value;
        }
        /// <summary>
        /// Writes the warning time unchanged and always returns true.
        /// </summary>
        public bool SetI2TWarningTime(float value, byte callerId)
        {
            WriteValue(_i2TWarningTimeObjectItem, value, callerId);
            return true;
        }
        #endregion

        #region Value Items
        /// <summary>
        /// Does no read itself. It hands the enable flag handle, the requested update frequency and
        /// callerId to the inherited GetValueItem and returns whatever ValueItem the base builds.
        /// </summary>
        public ValueItem GetEnableMaximumVoltageObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMaximumVoltageObservationObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Same delegation for the maximum voltage error level handle. The other maximum voltage
        /// getters below differ only in the handle they pass.
        /// </summary>
        public ValueItem GetMaximumVoltageErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumVoltageErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumVoltageErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumVoltageErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumVoltageWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumVoltageWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumVoltageWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumVoltageWarningDelayObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Minimum voltage ValueItem getters, each forwarding its own handle and the update
        /// frequency to GetValueItem.
        /// </summary>
        public ValueItem GetEnableMinimumVoltageObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMinimumVoltageObservationObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumVoltageErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumVoltageErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumVoltageErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumVoltageErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumVoltageWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumVoltageWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumVoltageWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumVoltageWarningDelayObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Maximum current ValueItem getters, each forwarding its own handle and the update
        /// frequency to GetValueItem.
        /// </summary>
        public ValueItem GetEnableMaximumCurrentObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMaximumCurrentObservationObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumCurrentErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumCurrentErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumCurrentErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumCurrentErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumCurrentWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumCurrentWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumCurrentWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumCurrentWarningDelayObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Minimum current ValueItem getters, following the same forwarding pattern.
        /// </summary>
        public ValueItem GetEnableMinimumCurrentObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMinimumCurrentObservationObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumCurrentErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumCurrentErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumCurrentErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumCurrentErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumCurrentWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumCurrentWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumCurrentWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumCurrentWarningDelayObjectItem, updateFrequency, callerId);
        }
        
        /// <summary>
        /// Maximum power ValueItem getters, following the same forwarding pattern.
        /// </summary>
        public ValueItem GetEnableMaximumPowerObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMaximumPowerObservationObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumPowerErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumPowerErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumPowerErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumPowerErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumPowerWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumPowerWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMaximumPowerWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumPowerWarningDelayObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Minimum power ValueItem getters, following the same forwarding pattern.
        /// </summary>
        public ValueItem GetEnableMinimumPowerObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableMinimumPowerObservationObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumPowerErrorLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumPowerErrorLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumPowerErrorDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumPowerErrorDelayObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumPowerWarningLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumPowerWarningLevelObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetMinimumPowerWarningDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumPowerWarningDelayObjectItem, updateFrequency, callerId);
        }
        
        /// <summary>
        /// ValueItem for the minimum voltage activation delay handle.
        /// </summary>
        public ValueItem GetMinimumVoltageActivationDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_minimumVoltageActivationDelayObjectItem, updateFrequency, callerId);
        }
        
        /// <summary>
        /// I2T ValueItem getters. Each forwards one of the six I2T handles, starting with the
        /// enable flag.
        /// </summary>
        public ValueItem GetEnableI2TObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableI2TObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetI2TContinuousCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_i2TContinuousCurrentObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetI2TErrorLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_i2TErrorLimitObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetI2TErrorTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_i2TErrorTimeObjectItem, updateFrequency, callerId);
        }
        public ValueItem GetI2TWarningLimitValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_i2TWarningLimitObjectItem, updateFrequency, callerId);
        }
        /// <summary>
        /// Last I2T getter. It forwards the warning time handle.
        /// </summary>
        public ValueItem GetI2TWarningTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_i2TWarningTimeObjectItem, updateFrequency, callerId);
        }
        #endregion

        #region Object Items
        /// <summary>
        /// Resolves every handle from the repository singleton, each keyed by the inherited
        /// DeviceType, the MALoadProtection function group and one EFunctionObject value.
        /// Assignments run one after another, so a throw part way through leaves the earlier
        /// handles set. That is why a caught failure is followed by ResetObjectItems, which makes
        /// the outcome all or nothing and reports it as false.
        /// </summary>
        public override bool InitObjectItems()
        {
            var itemRepository = DeviceObjectItemRepository.Instance;
            var functionGroup = EFunctionsGroups.MALoadProtection;
            // Holds whichever of the two caught exceptions occurred. Only its nullness is used
            // afterwards; the exception is not rethrown.
            Exception exception = null;

            try
            {
                // Maximum voltage error block: the Enable, Limit and Timeout objects fill the
                // enable flag, error level and error delay handles.
                _enableMaximumVoltageObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxVoltageEnable);
                _maximumVoltageErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxVoltageLimit);
                _maximumVoltageErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxVoltageTimeout);

                // Maximum voltage warning pair: WarningLimit fills the level and WarningTimeout
                // fills the delay.
                _maximumVoltageWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxVoltageWarningLimit);
                _maximumVoltageWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxVoltageWarningTimeout);

                // Minimum voltage error block, mapped the same way as the maximum voltage block.
                _enableMinimumVoltageObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageEnable);
                _minimumVoltageErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageLimit);
                _minimumVoltageErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageTimeout);

                _minimumVoltageWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageWarningLimit);
                _minimumVoltageWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageWarningTimeout);

                // Current and power blocks follow in the same order: Enable, Limit and Timeout,
                // then WarningLimit and WarningTimeout.
                _enableMaximumCurrentObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxCurrentEnable);
                _maximumCurrentErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxCurrentLimit);
                _maximumCurrentErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxCurrentTimeout);

                _maximumCurrentWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxCurrentWarningLimit);
                _maximumCurrentWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxCurrentWarningTimeout);

                _enableMinimumCurrentObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinCurrentEnable);
                _minimumCurrentErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinCurrentLimit);
                _minimumCurrentErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinCurrentTimeout);

                _minimumCurrentWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinCurrentWarningLimit);
                _minimumCurrentWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinCurrentWarningTimeout);

                _enableMaximumPowerObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxPowerEnable);
                _maximumPowerErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxPowerLimit);
                _maximumPowerErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxPowerTimeout);

                _maximumPowerWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxPowerWarningLimit);
                _maximumPowerWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMaxPowerWarningTimeout);

                _enableMinimumPowerObservationObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinPowerEnable);
                _minimumPowerErrorLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinPowerLimit);
                _minimumPowerErrorDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinPowerTimeout);

                _minimumPowerWarningLevelObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinPowerWarningLimit);
                _minimumPowerWarningDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinPowerWarningTimeout);

                
                // The activation delay comes from the MinVoltageActiveTime object in the same
                // function group.
                _minimumVoltageActivationDelayObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionMinVoltageActiveTime);
                
                // I2T block: the Limit and Timeout objects fill the error limit and time, and
                // WarningLimit and WarningTimeout fill the warning limit and time.
                _enableI2TObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TEnable);
                _i2TContinuousCurrentObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TContinousCurrent);
                _i2TErrorLimitObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TLimit);
                _i2TErrorTimeObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TTimeout);
                _i2TWarningLimitObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TWarningLimit);
                _i2TWarningTimeObjectItem =
                    itemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.LoadProtectionI2TWarningTimeout);
            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException and ValueItemException are caught. Any other exception
                // leaves this method and propagates to the caller.
                exception = ae;
            }
            catch (ValueItemException vie)
            {
                exception = vie;
            }

            // Example: if the lookup for LoadProtectionMaxCurrentLimit throws an
            // ArgumentException, the eleven handles assigned before it are already set. The reset
            // clears them and the method returns false.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            // Reached only when every lookup returned without throwing.
            return true;
        }
        /// <summary>
        /// Nulls every handle field. InitObjectItems calls it after a caught lookup failure, and as
        /// an override it can also be called through the base. Afterwards the accessors pass null
        /// handles to the base methods until InitObjectItems is run again and succeeds.
        /// </summary>
        public override void ResetObjectItems()
        {
            _enableMaximumVoltageObservationObjectItem = null;
            _maximumVoltageErrorLevelObjectItem = null;
            _maximumVoltageErrorDelayObjectItem = null;

            _enableMinimumVoltageObservationObjectItem = null;
            _minimumVoltageErrorLevelObjectItem = null;
            _minimumVoltageErrorDelayObjectItem = null;

            _enableMaximumCurrentObservationObjectItem = null;
            _maximumCurrentErrorLevelObjectItem = null;
            _maximumCurrentErrorDelayObjectItem = null;

            _enableMinimumCurrentObservationObjectItem = null;
            _minimumCurrentErrorLevelObjectItem = null;
            _minimumCurrentErrorDelayObjectItem = null;

            _enableMaximumPowerObservationObjectItem = null;
            _maximumPowerErrorLevelObjectItem = null;
            _maximumPowerErrorDelayObjectItem = null;

            _enableMinimumPowerObservationObjectItem = null;
            _minimumPowerErrorLevelObjectItem = null;
            _minimumPowerErrorDelayObjectItem = null;

            _maximumVoltageWarningLevelObjectItem = null;
            _maximumVoltageWarningDelayObjectItem = null;

            _minimumVoltageWarningLevelObjectItem = null;
            _minimumVoltageWarningDelayObjectItem = null;

            _maximumCurrentWarningLevelObjectItem = null;
            _maximumCurrentWarningDelayObjectItem = null;

            _minimumCurrentWarningLevelObjectItem = null;
            _minimumCurrentWarningDelayObjectItem = null;

            _maximumPowerWarningLevelObjectItem = null;
            _maximumPowerWarningDelayObjectItem = null;

            _minimumPowerWarningLevelObjectItem = null;
            _minimumPowerWarningDelayObjectItem = null;

            _minimumVoltageActivationDelayObjectItem = null;

            _enableI2TObjectItem = null;
            _i2TContinuousCurrentObjectItem = null;
            _i2TErrorLimitObjectItem = null;
            _i2TErrorTimeObjectItem = null;
            _i2TWarningLimitObjectItem = null;
            _i2TWarningTimeObjectItem = null;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Backs both EnableMaximumVoltageObservation and DisableMaximumVoltageObservation: true
        /// becomes ushort 1 and false becomes ushort 0. The ushort width matches the ushort that
        /// IsMaximumVoltageObservationEnabled reads back. It always returns true.
        /// </summary>
        private bool EnableMaximumVoltageObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMaximumVoltageObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the minimum voltage enable handle.
        /// </summary>
        private bool EnableMinimumVoltageObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMinimumVoltageObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the maximum current enable handle.
        /// </summary>
        private bool EnableMaximumCurrentObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMaximumCurrentObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the minimum current enable handle.
        /// </summary>
        private bool EnableMinimumCurrentObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMinimumCurrentObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the maximum power enable handle.
        /// </summary>
        private bool EnableMaximumPowerObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMaximumPowerObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the minimum power enable handle.
        /// </summary>
        private bool EnableMinimumPowerObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableMinimumPowerObservationObjectItem, enabled, callerId);
            return true;
        }
        /// <summary>
        /// Same 1/0 mapping, written to the I2T enable handle that IsI2TObservationEnabled reads.
        /// </summary>
        private bool EnableI2TObservation(bool enable, byte callerId)
        {
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableI2TObjectItem, enabled, callerId);
            return true;
        }
        #endregion
    }
}
