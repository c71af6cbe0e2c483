using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl
{
    /// <summary>
    /// Maps each emulated battery setting to one device object item and reads or writes it on
    /// behalf of a caller id. Every accessor goes through the base class ReadValue and WriteValue,
    /// so behaviour on a failed or missing item is decided there and not in this class.
    /// </summary>
    public class BatControlBatteryConfig : DataExchange, IBatControlBatteryConfig
    {
        #region Error Code

        /// <summary>
        /// Describes provided error states
        /// These values equal the SCPI errors sent by TopCon 5 Module
        /// </summary>
        public enum ErrorCode : int
        {
            /// <summary>
            ///  No Error
            /// </summary>
            NoError = 0,

            /// <summary>
            ///  attempt to write :ASCF:BATT:CONF without :ASCF:BATT:CONF:ON first
            /// </summary>
            WriteInReadyStateNotAllowed = 1,

            /// <summary>
            /// Any Max or Min value exceeds the rated error level
            /// </summary>
            MaxOrMinValueExceedsErrorLevel = 2,

            /// <summary>
            /// Input value not provided - missing parameter in command
            /// </summary>
            InputValueMissing = 3,

            /// <summary>
            /// Value for Max or Min value out of range
            /// </summary>
            InputValueOutOfRange = 4,

            /// <summary>
            /// Although DeviceControl is running, data are not available yet or not updated recently enough (currently: received within 5s)
            /// Maybe because no communication exists to DeviceControl
            /// </summary>
            Undefined = int.MaxValue,
        };
        #endregion
        #region private member attributes

        /// <summary>
        /// These references stay null until InitObjectItems succeeds, and are set back to null
        /// together when any lookup fails, so the class never holds a partial set of items.
        /// </summary>
        private IDeviceObjectItem _batteryOperationState;
        private IDeviceObjectItem _errorCode;
        private IDeviceObjectItem _batteryName;
        private IDeviceObjectItem _nominalVoltage;
        private IDeviceObjectItem _ratedCapacity;
        private IDeviceObjectItem _voltageMax;
        private IDeviceObjectItem _voltageMin;
        private IDeviceObjectItem _currentMax;
        private IDeviceObjectItem _currentMin;
        private IDeviceObjectItem _powerMax;
        private IDeviceObjectItem _powerMin;
        private IDeviceObjectItem _maxVoltageErrorLevel;
        private IDeviceObjectItem _minVoltageErrorLevel;
        private IDeviceObjectItem _maxCurrentErrorLevel;
        private IDeviceObjectItem _minCurrentErrorLevel;
        private IDeviceObjectItem _maxPowerErrorLevel;
        private IDeviceObjectItem _minPowerErrorLevel;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BatControlBatteryConfig class.
        /// </summary>
        /// <param name="topConIo">TopCon5 IO interface.</param>
        public BatControlBatteryConfig(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
            // The result of initialization is not checked here, so an instance can exist with all
            // item references null; a later read or write then hands null to the base class.
            InitObjectItems();
        }

        #endregion Constructors

        #region Initialization and Reset

        /// <summary>
        /// Fill the internal object item references with the needed object item data
        /// </summary>
        /// <returns>True if the initialization was successful</returns>
        public override bool InitObjectItems()
        {
            // The repository is a shared singleton, so every instance for the same device type
            // resolves to the same object items.
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception initException = null;

            // Only ArgumentException and ValueItemException are caught; any other exception from a
            // lookup leaves the method with the references reset at the top but some already
            // reassigned.
            try
            {
                // Clearing first means that a second call starts from an empty state rather than
                // mixing old and new references.
                ResetObjectItems();

                // All items of this class belong to the single BatteryControl function group;
                // moving one object to another group needs its own lookup.
                EFunctionsGroups functionGroup = EFunctionsGroups.BatteryControl;

                // The operation state item is read and written as a ushort and cast to
                // BatteryConfigOperationState, so its device width must match that enum's values.
                _batteryOperationState = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigOperationState);

                // The error code item is read directly as the ErrorCode enum, so its raw value
                // must be one of the int codes declared above for the name to be meaningful.
                _errorCode = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigErrorCode);

                _batteryName = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigBatteryName);

                _nominalVoltage = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigNominalVoltage);

                _ratedCapacity = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigRatedCapacity);

                _voltageMax = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigVoltageMax);

                _voltageMin = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigVoltageMin);

                _currentMax = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigCurrentMax);

                _currentMin = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigCurrentMin);

                _powerMax = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigPowerMax);

                _powerMin = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigPowerMin);

                // Error levels are separate items from the Max/Min limits; per
                // ErrorCode.MaxOrMinValueExceedsErrorLevel the device rejects limits that exceed
                // these levels, so changing levels and limits together may depend on write order.
                _maxVoltageErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMaxVoltageErrorLevel);

                _minVoltageErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMinVoltageErrorLevel);

                _maxCurrentErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMaxCurrentErrorLevel);

                _minCurrentErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMinCurrentErrorLevel);

                _maxPowerErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMaxPowerErrorLevel);

                _minPowerErrorLevel = deviceObjectItemRepository.GetDeviceObjectItem(
                    DeviceType,
                    functionGroup,
                    EFunctionObject.BattControl_ConfigMinPowerErrorLevel);
            }
            catch (ArgumentException exception)
            {
                // Both caught exception kinds are treated alike: the cause is kept only to signal
                // failure and is not rethrown or logged here.
                initException = exception;
            }
            catch (ValueItemException exception)
            {
                initException = exception;
            }

            // Any failed lookup makes the whole set unusable: all references are cleared again so
            // none from a partial run survive, and false is returned.
            if (initException != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reset the internal object item references
        /// </summary>
        public override void ResetObjectItems()
        {
            // Sets every reference to null; callers must re-run InitObjectItems before using the
            // accessors again.
            _batteryOperationState = null;
            _errorCode = null;
            _batteryName = null;
            _nominalVoltage = null;
            _ratedCapacity = null;
            _voltageMax = null;
            _voltageMin = null;
            _currentMax = null;
            _currentMin = null;
            _powerMax = null;
            _powerMin = null;
            _maxVoltageErrorLevel = null;
            _minVoltageErrorLevel = null;
            _maxCurrentErrorLevel = null;
            _minCurrentErrorLevel = null;
            _maxPowerErrorLevel = null;
            _minPowerErrorLevel = null;
        }

        #endregion Initialization and Reset

        #region IBatControlBatteryConfig Members

        /// <summary>
        /// Get current operation state of the battery simulator battery configuration data
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>BatteryConfigOperationState enum</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public Enum.BatteryConfigOperationState GetBatteryOperationState(byte callerId)
        {
            // If the read leaves the value untouched, 0 is returned, which the inline note maps to
            // the Disabled state.
            ushort batteryOperationState = 0; /* corresponds to BatteryConfigOperationState.Disabled*/

            // The raw ushort is cast to the enum without a range check, so an unknown device value
            // yields an undeclared enum value instead of an exception.
            this.ReadValue<ushort>(_batteryOperationState, ref batteryOperationState, callerId);

            return (Enum.BatteryConfigOperationState)batteryOperationState;
        }

        /// <summary>
        /// Set new operation state of the battery simulator battery configuration data
        /// </summary>
        /// <param name="value">New BatteryConfigOperationState</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBatteryOperationState(BatteryConfigOperationState value, byte callerId)
        {
            // Per ErrorCode.WriteInReadyStateNotAllowed, configuration writes are refused unless
            // the configuration state was switched on first, so this setter is normally called
            // before the other setters.
            this.WriteValue<ushort>(_batteryOperationState, (ushort)value, callerId);
        }

        /// <summary>
        /// Get current error code of the battery configured in the battery simulator
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Current error code of the battery</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public BatControlBatteryConfig.ErrorCode GetErrorCode(byte callerId)
        {
            // Defaults to NoError, so a read that does not update the value reports no error
            // rather than Undefined.
            BatControlBatteryConfig.ErrorCode errorCode = ErrorCode.NoError;

            this.ReadValue<BatControlBatteryConfig.ErrorCode>(_errorCode, ref errorCode, callerId);

            return errorCode;
        }

        /// <summary>
        /// Get current battery name
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Name of the currently configured battery</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public string GetBatteryName(byte callerId)
        {
            // Starts as an empty string so the method does not return null when the read leaves
            // the value unchanged.
            string batteryName = String.Empty;

            this.ReadValue<string>(_batteryName, ref batteryName, callerId);

            return batteryName;
        }

        /// <summary>
        /// Set battery name
        /// </summary>
        /// <param name="value">Battery name to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetBatteryName(string value, byte callerId)
        {
            // The value is passed through unchanged; length, character set and null handling are
            // left to the base class and the device.
            this.WriteValue<string>(_batteryName, value, callerId);
        }

        /// <summary>
        /// Get nominal voltage of current battery configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Nominal voltage of current battery configuration</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetNominalVoltage(byte callerId)
        {
            // All float getters below start from 0, so a read that does not fill the value returns
            // 0 instead of signalling that no data is available.
            float nominalVoltage = 0;

            this.ReadValue<float>(_nominalVoltage, ref nominalVoltage, callerId);

            return nominalVoltage;
        }

        /// <summary>
        /// Set nominal voltage to be used for current battery configuration
        /// </summary>
        /// <param name="value">New nominal voltage to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetNominalVoltage(float value, byte callerId)
        {
            // No range check is made here; ErrorCode.InputValueOutOfRange is reported by the
            // device through GetErrorCode instead.
            this.WriteValue<float>(_nominalVoltage, value, callerId);
        }

        /// <summary>
        /// Get rated capacity of current battery configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Rated capacity of current battery configuration</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetRatedCapacity(byte callerId)
        {
            float ratedCapacity = 0;

            this.ReadValue<float>(_ratedCapacity, ref ratedCapacity, callerId);

            return ratedCapacity;
        }

        /// <summary>
        /// Set rated capacity to be used for current battery configuration
        /// </summary>
        /// <param name="value">New rated capacity to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetRatedCapacity(float value, byte callerId)
        {
            this.WriteValue<float>(_ratedCapacity, value, callerId);
        }

        /// <summary>
        /// Get upper limit of the battery voltage
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Upper limit of the battery voltage</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetVoltageMax(byte callerId)
        {
            float voltageMax = 0;

            this.ReadValue<float>(_voltageMax, ref voltageMax, callerId);

            return voltageMax;
        }

        /// <summary>
        /// Set new upper limit of the battery voltage
        /// </summary>
        /// <param name="value">Upper limit of the battery voltage to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetVoltageMax(float value, byte callerId)
        {
            // Max and Min values are written independently; this class does not check that Max
            // stays above Min or within the error level.
            this.WriteValue<float>(_voltageMax, value, callerId);
        }

        /// <summary>
        /// Get lower limit of the battery voltage
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Lower limit of the battery voltage</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetVoltageMin(byte callerId)
        {
            float voltageMin = 0;

            this.ReadValue<float>(_voltageMin, ref voltageMin, callerId);

            return voltageMin;
        }

        /// <summary>
        /// Set new lower limit of the battery voltage
        /// </summary>
        /// <param name="value">Lower limit of the battery voltage to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetVoltageMin(float value, byte callerId)
        {
            this.WriteValue<float>(_voltageMin, value, callerId);
        }

        /// <summary>
        /// Get upper limit of the battery current
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Upper limit of the battery current</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetCurrentMax(byte callerId)
        {
            float currentMax = 0;

            this.ReadValue<float>(_currentMax, ref currentMax, callerId);

            return currentMax;
        }

        /// <summary>
        /// Set new upper limit of the battery current
        /// </summary>
        /// <param name="value">Upper limit of the battery current to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetCurrentMax(float value, byte callerId)
        {
            this.WriteValue<float>(_currentMax, value, callerId);
        }

        /// <summary>
        /// Get lower limit of the battery current
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Lower limit of the battery current</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetCurrentMin(byte callerId)
        {
            float currentMin = 0;

            this.ReadValue<float>(_currentMin, ref currentMin, callerId);

            return currentMin;
        }

        /// <summary>
        /// Set new lower limit of the battery current
        /// </summary>
        /// <param name="value">Lower limit of the battery current to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetCurrentMin(float value, byte callerId)
        {
            this.WriteValue<float>(_currentMin, value, callerId);
        }

        /// <summary>
        /// Get upper limit of the battery power
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Upper limit of the battery power</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetPowerMax(byte callerId)
        {
            float powerMax = 0;

            this.ReadValue<float>(_powerMax, ref powerMax, callerId);

            return powerMax;
        }

        /// <summary>
        /// Set new upper limit of the battery power
        /// </summary>
        /// <param name="value">Upper limit of the battery power to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetPowerMax(float value, byte callerId)
        {
            this.WriteValue<float>(_powerMax, value, callerId);
        }

        /// <summary>
        /// Get lower limit of the battery power
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Lower limit of the battery power</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetPowerMin(byte callerId)
        {
            float powerMin = 0;

            this.ReadValue<float>(_powerMin, ref powerMin, callerId);

            return powerMin;
        }

        /// <summary>
        /// Set new lower limit of the battery power
        /// </summary>
        /// <param name="value">Lower limit of the battery power to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetPowerMin(float value, byte callerId)
        {
            this.WriteValue<float>(_powerMin, value, callerId);
        }

        /// <summary>
        /// Get battery configuration maximum voltage error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Maximum voltage error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMaxVoltageErrorLevel(byte callerId)
        {
            float maxVoltageErrorLevel = 0;

            this.ReadValue<float>(_maxVoltageErrorLevel, ref maxVoltageErrorLevel, callerId);

            return maxVoltageErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration maximum voltage error level
        /// </summary>
        /// <param name="value">Maximum voltage error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMaxVoltageErrorLevel(float value, byte callerId)
        {
            // Error levels are plain float writes with no local validation, like the limits.
            this.WriteValue<float>(_maxVoltageErrorLevel, value, callerId);
        }

        /// <summary>
        /// Get battery configuration minimum voltage error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Minimum voltage error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMinVoltageErrorLevel(byte callerId)
        {
            float minVoltageErrorLevel = 0;

            this.ReadValue<float>(_minVoltageErrorLevel, ref minVoltageErrorLevel, callerId);

            return minVoltageErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration minimum voltage error level
        /// </summary>
        /// <param name="value">Minimum voltage error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMinVoltageErrorLevel(float value, byte callerId)
        {
            this.WriteValue<float>(_minVoltageErrorLevel, value, callerId);
        }

        /// <summary>
        /// Get battery configuration maximum current error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Maximum current error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMaxCurrentErrorLevel(byte callerId)
        {
            float maxCurrentErrorLevel = 0;

            this.ReadValue<float>(_maxCurrentErrorLevel, ref maxCurrentErrorLevel, callerId);

            return maxCurrentErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration maximum current error level
        /// </summary>
        /// <param name="value">Maximum current error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMaxCurrentErrorLevel(float value, byte callerId)
        {
            this.WriteValue<float>(_maxCurrentErrorLevel, value, callerId);
        }

        /// <summary>
        /// Get battery configuration minimum current error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Minimum current error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMinCurrentErrorLevel(byte callerId)
        {
            float minCurrentErrorLevel = 0;

            this.ReadValue<float>(_minCurrentErrorLevel, ref minCurrentErrorLevel, callerId);

            return minCurrentErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration minimum current error level
        /// </summary>
        /// <param name="value">Minimum current error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMinCurrentErrorLevel(float value, byte callerId)
        {
            this.WriteValue<float>(_minCurrentErrorLevel, value, callerId);
        }

        /// <summary>
        /// Get battery configuration maximum power error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Maximum power error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMaxPowerErrorLevel(byte callerId)
        {
            float maxPowerErrorLevel = 0;

            this.ReadValue<float>(_maxPowerErrorLevel, ref maxPowerErrorLevel, callerId);

            return maxPowerErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration maximum power error level
        /// </summary>
        /// <param name="value">Maximum power error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMaxPowerErrorLevel(float value, byte callerId)
        {
            this.WriteValue<float>(_maxPowerErrorLevel, value, callerId);
        }

        /// <summary>
        /// Get battery configuration minimum power error level of current configuration
        /// </summary>
        /// <param name="callerId">Caller Id</param>
        /// <returns>Minimum power error level</returns>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public float GetMinPowerErrorLevel(byte callerId)
        {
            float minPowerErrorLevel = 0;

            this.ReadValue<float>(_minPowerErrorLevel, ref minPowerErrorLevel, callerId);

            return minPowerErrorLevel;
        }

        /// <summary>
        /// Set new battery configuration minimum power error level
        /// </summary>
        /// <param name="value">Minimum power error level to be set</param>
        /// <param name="callerId">Caller Id</param>
        /// <exception cref="ValueItemException">ValueItemException has to be handled</exception>
        public void SetMinPowerErrorLevel(float value, byte callerId)
        {
            this.WriteValue<float>(_minPowerErrorLevel, value, callerId);
        }

        #endregion IBatControlBatteryConfig Members
    }
}
