using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Class <c>ReferenceValues</c> gives access to the reference values of the device.
    /// </summary>
    public sealed class ReferenceValues : DataMonitoring, IReferenceValues, IReferenceValuesMonitoring
    {
        #region Members

        #region ObjectItems
        IDeviceObjectItem _voltageMinObjectItem = null;
        IDeviceObjectItem _voltageSetObjectItem = null;
        IDeviceObjectItem _voltageMaxObjectItem = null;

        IDeviceObjectItem _currentMinObjectItem = null;
        IDeviceObjectItem _currentSetObjectItem = null;
        IDeviceObjectItem _currentMaxObjectItem = null;

        IDeviceObjectItem _powerMinObjectItem = null;
        IDeviceObjectItem _powerSetObjectItem = null;
        IDeviceObjectItem _powerMaxObjectItem = null;

        IDeviceObjectItem _internalResistanceMinObjectItem = null;
        IDeviceObjectItem _internalResistanceSetObjectItem = null;
        IDeviceObjectItem _internalResistanceMaxObjectItem = null;

        IDeviceObjectItem _controllerModeObjectItem = null;

        IDeviceObjectItem _voltageSlopeObjectItem = null;
        IDeviceObjectItem _currentSlopeObjectItem = null;
        IDeviceObjectItem _powerSlopeObjectItem = null;
        IDeviceObjectItem _quadrantModeObjectItem = null;
        IDeviceObjectItem _voltageSlopeEnableObjectItem = null;
        IDeviceObjectItem _currentSlopeEnableObjectItem = null;
        IDeviceObjectItem _powerSlopeEnableObjectItem = null;

        IDeviceObjectItem _equipmentUnderTestControlModeObjectItem = null;

        IDeviceObjectItem _loadResistanceMinObjectItem = null;
        IDeviceObjectItem _loadResistanceSetObjectItem = null;
        IDeviceObjectItem _loadResistanceMaxObjectItem = null;

        IDeviceObjectItem _internalConductanceMinObjectItem = null;
        IDeviceObjectItem _internalConductanceSetObjectItem = null;
        IDeviceObjectItem _internalConductanceMaxObjectItem = null;

        IDeviceObjectItem _standardControllerModeObjectItem = null;

        IDeviceObjectItem _standardVoltageObjectItem = null;
        IDeviceObjectItem _standardCurrentObjectItem = null;
        IDeviceObjectItem _standardPowerObjectItem = null;
        IDeviceObjectItem _standardLoadResistanceObjectItem = null;
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// The private constructor takes explicit device and board identifiers; the public one
        /// always passes the local device and board, so instances built through it address only the
        /// local board.
        /// </summary>
        private ReferenceValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Object items are resolved once at construction; the boolean result of
            // InitObjectItems is ignored here, so a failed lookup leaves all items null rather
            // than stopping construction.
            InitObjectItems();
        }

        /// <summary>
        /// Constructor for class <c>ReferenceValues</c>.
        /// </summary>
        public ReferenceValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }
        #endregion

        #region Methods

        #region Get & Set
        /// <summary>
        /// Gets the minimal voltage.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Minimal voltage.
        /// </returns>
        public float GetVoltageMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer, so 0 cannot be
            // told apart from a real minimum of 0.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_voltageMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal voltage.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Minimal value of the voltage.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetVoltageMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_voltageMinObjectItem, value, callerId);

            // Always true; a failed write is not reported through this result.
            return true;
        }


        /// <summary>
        /// Gets the voltage value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Voltage value.
        /// </returns>
        public float GetVoltage(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_voltageSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the voltage value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Value of the voltage.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetVoltage(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_voltageSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the voltage maximum value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Voltage maximum value.
        /// </returns>
        public float GetVoltageMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_voltageMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the voltage maximum value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">The voltage maximum value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetVoltageMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_voltageMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the minimal current.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Minimal current.
        /// </returns>
        public float GetCurrentMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_currentMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal current.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Minimal value of the current.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetCurrentMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_currentMinObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the current value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Current value.
        /// </returns>
        public float GetCurrent(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_currentSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the current value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Current value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetCurrent(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_currentSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the current maximum value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Current maximum value.
        /// </returns>
        public float GetCurrentMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_currentMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the current maximum value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">The Current maximum value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetCurrentMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_currentMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the minimal power.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Minimal power.
        /// </returns>
        public float GetPowerMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_powerMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal power.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Minimal value of the power.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetPowerMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_powerMinObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the power value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Power value.
        /// </returns>
        public float GetPower(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_powerSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the power value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Power value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetPower(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_powerSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the power maximum value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Power maximum value.
        /// </returns>
        public float GetPowerMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_powerMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the power maximum value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">The Power maximum value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetPowerMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_powerMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the minimal internal resistance.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Minimal internal resistance.
        /// </returns>
        public float GetInternalResistanceMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_internalResistanceMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal internal resistance.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Minimal value of the internal resistance.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetInternalResistanceMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalResistanceMinObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the internal resistance value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Internal resistance value.
        /// </returns>
        public float GetInternalResistance(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_internalResistanceSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the internal resistance value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Internal resistance value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetInternalResistance(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalResistanceSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the internal resistance maximum value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Internal resistance maximum value.
        /// </returns>
        public float GetInternalResistanceMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_internalResistanceMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the internal resistance maximum value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">The internal resistance maximum value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetInternalResistanceMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalResistanceMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the controller mode.
        /// This farction returns C# type Ixmeto.G5.Common.ControllerMode.
        /// </summary>
        /// <returns>
        /// Controller mode.
        /// </returns>
        public Ixmeto.G5.Common.ControllerMode GetControllerMode(byte callerId)
        {
            // The initial value is the fallback if the read leaves the buffer untouched; it
            // matches the default passed to ParseEnum below.
            ushort value = (ushort)Ixmeto.G5.Common.ControllerMode.CurrentControlled;

            //Reads to buffer from DSP
            ReadValue(_controllerModeObjectItem, ref value, callerId);

            // A raw value read from the device that is not a defined ControllerMode is mapped to
            // CurrentControlled instead of producing an undefined enum value.
            return EnumParser.ParseEnum((int)value, Ixmeto.G5.Common.ControllerMode.CurrentControlled);
        }

        /// <summary>
        /// Sets the controller mode.
        /// This farction sets C# type Ixmeto.G5.Common.ControllerMode.
        /// </summary>
        /// <param name="controllerMode">The controller mode.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetControllerMode(Ixmeto.G5.Common.ControllerMode controllerMode, byte callerId)
        {
            //function parameters validation
            if (!Enum.IsDefined(typeof(Ixmeto.G5.Common.ControllerMode), controllerMode))
            {
                // Undefined values are rejected before the cast to ushort, so only defined
                // ControllerMode values are ever written to the device.
                throw new ArgumentException("Invalid enumeration value.", nameof(controllerMode));
            }

            //Implement writing to DSP.
            WriteValue(_controllerModeObjectItem, (ushort)controllerMode, callerId);

            // Always true once validation passes; an invalid mode throws instead of returning
            // false.
            return true;
        }


        /// <summary>
        /// Gets the voltage slope value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Voltage slope value.
        /// </returns>
        public float GetVoltageSlope(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_voltageSlopeObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the voltage slope value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Voltage slope value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetVoltageSlope(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_voltageSlopeObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the current slope value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Current slope value.
        /// </returns>
        public float GetCurrentSlope(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_currentSlopeObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the current slope value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Current slope value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetCurrentSlope(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_currentSlopeObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the power slope value.
        /// This farction returns C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <returns>
        /// Power slope value.
        /// </returns>
        public float GetPowerSlope(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_powerSlopeObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the power slope value.
        /// This farction sets C# type float, which has the equivalent Visual C++ type REAL32.
        /// </summary>
        /// <param name="value">Power slope value.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetPowerSlope(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_powerSlopeObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the quadrant mode.
        /// This farction returns C# type Ixmeto.G5.Common.QuadrantMode.
        /// </summary>
        /// <returns>
        /// Quadrant mode.
        /// </returns>
        public Ixmeto.G5.Common.QuadrantMode GetQuadrantMode(byte callerId)
        {
            // The fallback must match the default passed to ParseEnum so an unread buffer and an
            // unknown value give the same result.
            ushort value = (ushort)Ixmeto.G5.Common.QuadrantMode.Bidirectional;

            //Reads to buffer from DSP
            ReadValue(_quadrantModeObjectItem, ref value, callerId);

            // An undefined raw value read from the device is returned as Bidirectional.
            return EnumParser.ParseEnum((int)value, Ixmeto.G5.Common.QuadrantMode.Bidirectional);
        }

        /// <summary>
        /// Sets the Quadrant mode.
        /// This farction sets C# type Ixmeto.G5.Common.QuadrantMode.
        /// </summary>
        /// <param name="quadrantMode">The Quadrant mode.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetQuadrantMode(Ixmeto.G5.Common.QuadrantMode quadrantMode, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_quadrantModeObjectItem, (ushort)quadrantMode, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Enables the voltage slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool EnableVoltageSlope(byte callerId)
        {
            // Writes 1 to the voltage slope enable item.
            return EnableSlope(_voltageSlopeEnableObjectItem, enable: true, callerId);
        }

        /// <summary>
        /// Disables the voltage slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool DisableVoltageSlope(byte callerId)
        {
            // Writes 0 to the voltage slope enable item.
            return EnableSlope(_voltageSlopeEnableObjectItem, enable: false, callerId);
        }

        /// <summary>
        /// Determines whether voltage slope is enabled or not.
        /// </summary>
        /// <returns><c>true</c> if voltage slope is enabled; otherwise, <c>false</c>.</returns>
        public bool IsVoltageSlopeEnabled(byte callerId)
        {
            // Starts at 0 so that a read which does not fill the buffer reports the slope as
            // disabled.
            ushort isEnabled = 0;

            //Reads to buffer from DSP
            ReadValue(_voltageSlopeEnableObjectItem, ref isEnabled, callerId);

            // Only a raw value of exactly 1 counts as enabled; 0 and any other value, for example
            // 2, read as disabled.
            return isEnabled == 1;
        }

        /// <summary>
        /// Enables the current slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool EnableCurrentSlope(byte callerId)
        {
            // Writes 1 to the current slope enable item.
            return EnableSlope(_currentSlopeEnableObjectItem, enable: true, callerId);
        }

        /// <summary>
        /// Disables the current slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool DisableCurrentSlope(byte callerId)
        {
            // Writes 0 to the current slope enable item.
            return EnableSlope(_currentSlopeEnableObjectItem, enable: false, callerId);
        }

        /// <summary>
        /// Determines whether current slope is enabled or not.
        /// </summary>
        /// <returns><c>true</c> if current slope is enabled; otherwise, <c>false</c>.</returns>
        public bool IsCurrentSlopeEnabled(byte callerId)
        {
            // Starts at 0 so that an unfilled read reports the slope as disabled.
            ushort isEnabled = 0;

            //Reads to buffer from DSP
            ReadValue(_currentSlopeEnableObjectItem, ref isEnabled, callerId);

            // Only a raw value of exactly 1 counts as enabled; any other value reads as disabled.
            return isEnabled == 1;
        }

        /// <summary>
        /// Enables the power slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool EnablePowerSlope(byte callerId)
        {
            // Writes 1 to the power slope enable item.
            return EnableSlope(_powerSlopeEnableObjectItem, enable: true, callerId);
        }

        /// <summary>
        /// Disables the power slope.
        /// </summary>
        /// <returns>true on success.</returns>
        public bool DisablePowerSlope(byte callerId)
        {
            // Writes 0 to the power slope enable item.
            return EnableSlope(_powerSlopeEnableObjectItem, enable: false, callerId);
        }

        /// <summary>
        /// Determines whether power slope is enabled or not.
        /// </summary>
        /// <returns><c>true</c> if power slope is enabled; otherwise, <c>false</c>.</returns>
        public bool IsPowerSlopeEnabled(byte callerId)
        {
            // Starts at 0 so that an unfilled read reports the slope as disabled.
            ushort isEnabled = 0;

            //Reads to buffer from DSP
            ReadValue(_powerSlopeEnableObjectItem, ref isEnabled, callerId);

            // Only a raw value of exactly 1 counts as enabled; any other value reads as disabled.
            return isEnabled == 1;
        }

        /// <summary>
        /// Gets the equipment under test control mode.
        /// </summary>
        /// <returns>
        /// Equipment under test controlt mode.
        /// </returns>
        public Ixmeto.G5.Common.EquipmentUnderTestControlMode GetEquipmentUnderTestControlMode(byte callerId)
        {
            // The fallback matches the ParseEnum default, so an unread buffer yields Undefined.
            ushort value = (ushort)Ixmeto.G5.Common.EquipmentUnderTestControlMode.Undefined;

            //Reads to buffer from DSP
            ReadValue(_equipmentUnderTestControlModeObjectItem, ref value, callerId);

            // An undefined raw value read from the device is returned as Undefined.
            return EnumParser.ParseEnum((int)value, Ixmeto.G5.Common.EquipmentUnderTestControlMode.Undefined);
        }

        /// <summary>
        /// Sets the equipment under test control mode.
        /// </summary>
        /// <param name="controlMode">The Equipment under test control mode.</param>
        /// <returns>
        /// Returns true on success, false otherwise.
        /// </returns>
        public bool SetEquipmentUnderTestControlMode(Ixmeto.G5.Common.EquipmentUnderTestControlMode controlMode, byte callerId)
        {
            //function parameters validation
            if (!Enum.IsDefined(typeof(Ixmeto.G5.Common.EquipmentUnderTestControlMode), controlMode))
            {
                // Undefined values are rejected before the ushort cast, so only defined control
                // modes reach the device.
                throw new ArgumentException("Invalid enumeration value.", nameof(controlMode));
            }

            //Implement writing to DSP.
            WriteValue(_equipmentUnderTestControlModeObjectItem, (ushort)controlMode, callerId);

            // Always true once validation passes; an invalid mode throws instead.
            return true;
        }


        /// <summary>
        /// Gets the minimal LOAD resistance.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal LOAD resistance.</returns>
        public float GetLoadResistanceMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_loadResistanceMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal LOAD resistance.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">Minimal value of the LOAD resistance.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetLoadResistanceMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_loadResistanceMinObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the LOAD resistance.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance.</returns>
        public float GetLoadResistance(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_loadResistanceSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the LOAD resistance.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">LOAD resistance value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetLoadResistance(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_loadResistanceSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the LOAD resistance maximum.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance maximum value.</returns>
        public float GetLoadResistanceMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0;

            //Reads to buffer from DSP
            ReadValue(_loadResistanceMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the LOAD resistance maximum.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">The LOAD resistance maximum value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetLoadResistanceMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_loadResistanceMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the minimal internal conductance.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal internal conductance.</returns>
        public float GetInternalConductanceMinimum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0f;

            //Reads to buffer from DSP
            ReadValue(_internalConductanceMinObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the minimal internal conductance.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">Minimal value of the internal conductance.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetInternalConductanceMinimum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalConductanceMinObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }


        /// <summary>
        /// Gets the internal conductance.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal conductance.</returns>
        public float GetInternalConductance(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0f;

            //Reads to buffer from DSP
            ReadValue(_internalConductanceSetObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the internal conductance.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">Internal conductance value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetInternalConductance(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalConductanceSetObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets the internal conductance maximum.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal conductance maximum value.</returns>
        public float GetInternalConductanceMaximum(byte callerId)
        {
            // The zero is returned unchanged if the read does not fill the buffer.
            float value = 0f;

            //Reads to buffer from DSP
            ReadValue(_internalConductanceMaxObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Sets the internal conductance maximum.
        /// </summary>
        /// <remarks>This function sets C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="value">The internal conductance maximum value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Returns <c>true</c> on success, <c>false</c> otherwise.</returns>
        public bool SetInternalConductanceMaximum(float value, byte callerId)
        {
            //Implement writing to DSP.
            WriteValue(_internalConductanceMaxObjectItem, value, callerId);

            // Always true regardless of the write outcome.
            return true;
        }

        /// <summary>
        /// Gets standard control mode.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Standard control mode.</returns>
        public Ixmeto.G5.Common.ControllerMode GetStandardControllerMode(byte callerId = 0)
        {
            // Same fallback as GetControllerMode; the standard controller mode shares the
            // ControllerMode enum.
            var value = (ushort)Ixmeto.G5.Common.ControllerMode.CurrentControlled;

            //Reads to buffer from DSP
            ReadValue(_standardControllerModeObjectItem, ref value, callerId);

            // An undefined raw value is returned as CurrentControlled.
            return EnumParser.ParseEnum((int)value, Ixmeto.G5.Common.ControllerMode.CurrentControlled);
        }


        /// <summary>
        /// Gets the voltage standard value.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage standard value.</returns>
        public float GetStandardVoltage(byte callerId = 0)
        {
            // Standard values are read only; there is no setter for them in this class. The zero
            // is returned if the read leaves the buffer untouched.
            var value = 0f;

            //Reads to buffer from DSP
            ReadValue(_standardVoltageObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the current standard value.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current standard value.</returns>
        public float GetStandardCurrent(byte callerId = 0)
        {
            // Read only; the zero is returned if the read leaves the buffer untouched.
            var value = 0f;

            //Reads to buffer from DSP
            ReadValue(_standardCurrentObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the power standard value.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power standard value.</returns>
        public float GetStandardPower(byte callerId = 0)
        {
            // Read only; the zero is returned if the read leaves the buffer untouched.
            var value = 0f;

            //Reads to buffer from DSP
            ReadValue(_standardPowerObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the LOAD resistance standard value.
        /// </summary>
        /// <remarks>This function returns C# type float, which has the equivalent Visual C++ type REAL32.</remarks>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance standard value.</returns>
        public float GetStandardLoadResistance(byte callerId = 0)
        {
            // Read only; the zero is returned if the read leaves the buffer untouched.
            var value = 0f;

            //Reads to buffer from DSP
            ReadValue(_standardLoadResistanceObjectItem, ref value, callerId);

            return value;
        }
        #endregion

        #region ValueItems
        /// <summary>
        /// Gets the minimal voltage value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal voltage value item.</returns>
        public ValueItem GetVoltageMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Each value item getter hands its field straight to GetValueItem, so it receives null
            // if InitObjectItems has not succeeded.
            return GetValueItem(_voltageMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage value item.</returns>
        public ValueItem GetVoltageSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage maximum value item.</returns>
        public ValueItem GetVoltageMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the minimal current value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal current value item.</returns>
        public ValueItem GetCurrentMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current value item.</returns>
        public ValueItem GetCurrentSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current maximum value item.</returns>
        public ValueItem GetCurrentMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the minimal power value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal power value item.</returns>
        public ValueItem GetPowerMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the power value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power value item.</returns>
        public ValueItem GetPowerSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the power maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power maximum value item.</returns>
        public ValueItem GetPowerMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the minimal internal resistance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal internal resistance value item.</returns>
        public ValueItem GetInternalResistanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalResistanceMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the internal resistance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal resistance value item.</returns>
        public ValueItem GetInternalResistanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalResistanceSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the internal resistance maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal resistance maximum value item.</returns>
        public ValueItem GetInternalResistanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalResistanceMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the controller mode value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Controller mode value item.</returns>
        public ValueItem GetControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The controller mode item carries the raw ushort, not the parsed enum, so monitors
            // see undefined values that GetControllerMode would map to CurrentControlled.
            return GetValueItem(_controllerModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage slope value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage slope value item.</returns>
        public ValueItem GetVoltageSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_voltageSlopeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current slope value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current slope value item.</returns>
        public ValueItem GetCurrentSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_currentSlopeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the power slope value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power slope value item.</returns>
        public ValueItem GetPowerSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_powerSlopeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the quadrant mode value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Quadrant mode value item.</returns>
        public ValueItem GetQuadrantModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw ushort is exposed without the fallback to Bidirectional that
            // GetQuadrantMode applies.
            return GetValueItem(_quadrantModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage slope enable value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage slope enable value item.</returns>
        public ValueItem GetVoltageSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw enable value is exposed, so a monitor must apply the same equals-1 rule as
            // IsVoltageSlopeEnabled.
            return GetValueItem(_voltageSlopeEnableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current slope enable value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current slope enable value item.</returns>
        public ValueItem GetCurrentSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw enable value is exposed; only 1 means enabled under IsCurrentSlopeEnabled.
            return GetValueItem(_currentSlopeEnableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the power slope enable value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power slope enable value item.</returns>
        public ValueItem GetPowerSlopeEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw enable value is exposed; only 1 means enabled under IsPowerSlopeEnabled.
            return GetValueItem(_powerSlopeEnableObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the Equipment under test control mode value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Equipment under test control mode value item.</returns>
        public ValueItem GetEquipmentUnderTestControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw ushort is exposed without the fallback to Undefined.
            return GetValueItem(_equipmentUnderTestControlModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the minimal LOAD resistance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal LOAD resistance value item.</returns>
        public ValueItem GetLoadResistanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_loadResistanceMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the LOAD resistance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance value item.</returns>
        public ValueItem GetLoadResistanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_loadResistanceSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the LOAD resistance maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance maximum value item.</returns>
        public ValueItem GetLoadResistanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_loadResistanceMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the minimal internal conductance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Minimal internal conductance value item.</returns>
        public ValueItem GetInternalConductanceMinValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalConductanceMinObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the internal conductance value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal conductance value item.</returns>
        public ValueItem GetInternalConductanceSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalConductanceSetObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the internal conductance maximum value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Internal conductance maximum value item.</returns>
        public ValueItem GetInternalConductanceMaxValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_internalConductanceMaxObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets standard control mode value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Standard control mode value item.</returns>
        public ValueItem GetStandardControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The raw ushort is exposed without the fallback to CurrentControlled.
            return GetValueItem(_standardControllerModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the voltage standard value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Voltage standard value item.</returns>
        public ValueItem GetStandardVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_standardVoltageObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the current standard value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Current standard value item.</returns>
        public ValueItem GetStandardCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_standardCurrentObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the power standard value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>Power standard value item.</returns>
        public ValueItem GetStandardPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_standardPowerObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the LOAD resistance standard value item.
        /// </summary>
        /// <param name="updateFrequency">The data item update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>LOAD resistance standard value item.</returns>
        public ValueItem GetStandardLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_standardLoadResistanceObjectItem, updateFrequency, callerId);
        }
        #endregion

        /// <summary>
        /// Gets the objects used for data monitoring and stores them to memory.
        /// </summary>
        /// <returns>
        /// True unless something strange happened.
        /// </returns>
        public override bool InitObjectItems()
        {
            // All object items of this class are looked up in the MSC function group for the
            // device type given at construction; a lookup that throws an ArgumentException or
            // ValueItemException aborts the whole set, not just the one item.
            const EFunctionsGroups functionGroup = EFunctionsGroups.MSC;

            // The repository is a shared singleton, so the same device type and function object
            // always resolve through one common lookup table.
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            // Only ArgumentException and ValueItemException are caught; any other exception type
            // from the repository propagates to the caller, and the fields may then hold a partial
            // set.
            Exception exception = null;

            try
            {
                // Clearing first means a re-initialisation never mixes items from an earlier
                // successful run with items from this one if a later lookup fails part way
                // through.
                ResetObjectItems();

                #region Get MSC object items
                _voltageMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscVminReference);
                _voltageSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscVoltageReference);
                _voltageMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscVmaxReference);

                _currentMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscIminReference);
                _currentSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscCurrentReference);
                _currentMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscImaxReference);

                _powerMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscPminReference);
                _powerSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscPowerReference);
                _powerMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscPmaxReference);

                _internalResistanceMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscRiminReference);
                _internalResistanceSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscResistorReference);
                _internalResistanceMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscRimaxReference);

                _controllerModeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscControllerMode);

                _voltageSlopeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscVoltageSlope);
                _currentSlopeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscCurrentSlope);
                _powerSlopeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscPowerSlope);
                _quadrantModeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscQuadrantMode);
                _voltageSlopeEnableObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscEnVoltageSlope);
                _currentSlopeEnableObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscEnCurrentSlope);
                _powerSlopeEnableObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscEnPowerSlope);

                // The equipment under test control mode is stored in the MscModeResist object.
                _equipmentUnderTestControlModeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscModeResist);

                _loadResistanceMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscRloadMin);
                _loadResistanceSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscRloadRef);
                _loadResistanceMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscRloadMax);

                _internalConductanceMinObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscGIMin);
                _internalConductanceSetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscGIRef);
                _internalConductanceMaxObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscGIMax);

                _standardControllerModeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscStdCtrlMode);

                _standardVoltageObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscStdVoltRef);
                _standardCurrentObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscStdCurrRef);
                _standardPowerObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscStdPowerRef);
                _standardLoadResistanceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.MscStdRloadRef);
                #endregion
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
                // On failure every field is cleared again, so the class holds either the complete
                // set of object items or none of them; the get and set methods then receive null
                // object items until a later call succeeds.
                ResetObjectItems();
                // The caught exception is only used as a flag here; it is neither logged nor
                // rethrown, so the caller learns of the failure only from this false result.
                return false;
            }

            // Reaching here means every one of the lookups returned without throwing.
            return true;
        }

        /// <summary>
        /// Resets the object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Every field set in InitObjectItems is cleared here; a new object item needs a line
            // in both methods to keep the all-or-none rule.
            _voltageMinObjectItem = null;
            _voltageSetObjectItem = null;
            _voltageMaxObjectItem = null;

            _currentMinObjectItem = null;
            _currentSetObjectItem = null;
            _currentMaxObjectItem = null;

            _powerMinObjectItem = null;
            _powerSetObjectItem = null;
            _powerMaxObjectItem = null;

            _internalResistanceMinObjectItem = null;
            _internalResistanceSetObjectItem = null;
            _internalResistanceMaxObjectItem = null;

            _controllerModeObjectItem = null;

            _voltageSlopeObjectItem = null;
            _currentSlopeObjectItem = null;
            _powerSlopeObjectItem = null;
            _quadrantModeObjectItem = null;
            _voltageSlopeEnableObjectItem = null;
            _currentSlopeEnableObjectItem = null;
            _powerSlopeEnableObjectItem = null;

            _equipmentUnderTestControlModeObjectItem = null;

            _loadResistanceMinObjectItem = null;
            _loadResistanceSetObjectItem = null;
            _loadResistanceMaxObjectItem = null;

            _internalConductanceMinObjectItem = null;
            _internalConductanceSetObjectItem = null;
            _internalConductanceMaxObjectItem = null;

            _standardControllerModeObjectItem = null;

            _standardVoltageObjectItem = null;
            _standardCurrentObjectItem = null;
            _standardPowerObjectItem = null;
            _standardLoadResistanceObjectItem = null;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Enables/disables the slope.
        /// </summary>
        /// <param name="objectItem">The slope enabling object item.</param>
        /// <param name="enable">If set to <c>true</c>to enable the slope, otherwise <c>false</c>.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>true on success.</returns>
        private bool EnableSlope(IDeviceObjectItem objectItem, bool enable, byte callerId)
        {
            // The enable flag is written as a ushort, 1 for enabled and 0 for disabled, the same
            // encoding the IsXxxSlopeEnabled methods compare against.
            var value = (ushort)(enable ? 1 : 0);

            //Implement writing to DSP.
            WriteValue(objectItem, value, callerId);

            // The result is always true; WriteValue returns nothing here, so a failed write
            // surfaces only if it throws.
            return true;
        }
        #endregion
    }
}
