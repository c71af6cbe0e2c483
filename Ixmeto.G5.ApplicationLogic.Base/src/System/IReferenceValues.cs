/*
 * Declares the reference setpoints of the output. Voltage, current, power, internal resistance,
 * load resistance and internal conductance each come as a minimum, nominal and maximum Get/Set
 * triple. Voltage, current and power also have a slope value with an Enable/Disable/Is switch.
 * Controller mode, quadrant mode and equipment-under-test control mode are set through enum-typed
 * setters, and a block of Standard getters reads values that have no setter. Setters return bool,
 * and every member takes an optional callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IReferenceValues {
        /// <summary>
        /// Minimum, nominal and maximum have separate setters, so the interface itself imposes no
        /// order on the calls and no check that the minimum lies below the maximum.
        /// </summary>
        float GetVoltageMinimum(byte callerId = 0);
        bool SetVoltageMinimum(float value, byte callerId = 0);
        float GetVoltage(byte callerId = 0);
        bool SetVoltage(float value, byte callerId = 0);
        float GetVoltageMaximum(byte callerId = 0);
        bool SetVoltageMaximum(float value, byte callerId = 0);
        float GetCurrentMinimum(byte callerId = 0);
        bool SetCurrentMinimum(float value, byte callerId = 0);
        float GetCurrent(byte callerId = 0);
        bool SetCurrent(float value, byte callerId = 0);
        float GetCurrentMaximum(byte callerId = 0);
        bool SetCurrentMaximum(float value, byte callerId = 0);
        float GetPowerMinimum(byte callerId = 0);
        bool SetPowerMinimum(float value, byte callerId = 0);
        float GetPower(byte callerId = 0);
        bool SetPower(float value, byte callerId = 0);
        float GetPowerMaximum(byte callerId = 0);
        bool SetPowerMaximum(float value, byte callerId = 0);
        float GetInternalResistanceMinimum(byte callerId = 0);
        bool SetInternalResistanceMinimum(float value, byte callerId = 0);
        float GetInternalResistance(byte callerId = 0);
        bool SetInternalResistance(float value, byte callerId = 0);
        float GetInternalResistanceMaximum(byte callerId = 0);
        bool SetInternalResistanceMaximum(float value, byte callerId = 0);
        /// <summary>
        /// Controller mode is an enum. GetStandardControllerMode further down returns the same enum
        /// type but has no setter.
        /// </summary>
        ControllerMode GetControllerMode(byte callerId = 0);
        bool SetControllerMode(ControllerMode controllerMode, byte callerId = 0);
        /// <summary>
        /// Slope values are set separately from the Enable/Disable slope switches further down. A
        /// caller that wants both a slope value and its switch changed has to call both.
        /// </summary>
        float GetVoltageSlope(byte callerId = 0);
        bool SetVoltageSlope(float value, byte callerId = 0);
        float GetCurrentSlope(byte callerId = 0);
        bool SetCurrentSlope(float value, byte callerId = 0);
        float GetPowerSlope(byte callerId = 0);
        bool SetPowerSlope(float value, byte callerId = 0);
        /// <summary>
        /// Quadrant mode is an enum with its own Get/Set pair and has no Standard counterpart.
        /// </summary>
        QuadrantMode GetQuadrantMode(byte callerId = 0);
        bool SetQuadrantMode(QuadrantMode quadrantMode, byte callerId = 0);
        bool EnableVoltageSlope(byte callerId = 0);
        bool DisableVoltageSlope(byte callerId = 0);
        bool IsVoltageSlopeEnabled(byte callerId = 0);
        bool EnableCurrentSlope(byte callerId = 0);
        bool DisableCurrentSlope(byte callerId = 0);
        bool IsCurrentSlopeEnabled(byte callerId = 0);
        bool EnablePowerSlope(byte callerId = 0);
        bool DisablePowerSlope(byte callerId = 0);
        bool IsPowerSlopeEnabled(byte callerId = 0);
        /// <summary>
        /// The equipment-under-test control mode is a third enum-typed mode, set independently of
        /// the controller and quadrant modes.
        /// </summary>
        EquipmentUnderTestControlMode GetEquipmentUnderTestControlMode(byte callerId = 0);
        bool SetEquipmentUnderTestControlMode(EquipmentUnderTestControlMode controlMode, byte callerId = 0);
        /// <summary>
        /// Load resistance and internal conductance repeat the minimum, nominal and maximum
        /// pattern. Internal conductance is a separate set of values from internal resistance, and
        /// the interface does not tie one to the other.
        /// </summary>
        float GetLoadResistanceMinimum(byte callerId = 0);
        bool SetLoadResistanceMinimum(float value, byte callerId = 0);
        float GetLoadResistance(byte callerId = 0);
        bool SetLoadResistance(float value, byte callerId = 0);
        float GetLoadResistanceMaximum(byte callerId = 0);
        bool SetLoadResistanceMaximum(float value, byte callerId = 0);
        float GetInternalConductanceMinimum(byte callerId = 0);
        bool SetInternalConductanceMinimum(float value, byte callerId = 0);
        float GetInternalConductance(byte callerId = 0);
        bool SetInternalConductance(float value, byte callerId = 0);
        float GetInternalConductanceMaximum(byte callerId = 0);
        bool SetInternalConductanceMaximum(float value, byte callerId = 0);
        /// <summary>
        /// The Standard values are read-only: controller mode, voltage, current, power and load
        /// resistance. There is no Standard counterpart for internal resistance or internal
        /// conductance.
        /// </summary>
        ControllerMode GetStandardControllerMode(byte callerId = 0);
        float GetStandardVoltage(byte callerId = 0);
        float GetStandardCurrent(byte callerId = 0);
        float GetStandardPower(byte callerId = 0);
        float GetStandardLoadResistance(byte callerId = 0);
    }
}
