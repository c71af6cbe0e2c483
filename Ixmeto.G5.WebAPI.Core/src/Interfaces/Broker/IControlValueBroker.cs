using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Streams actual, limit and reference values for voltage, current, power, load resistance,
    /// internal resistance and internal conductance, together with control modes and value origins.
    /// </summary>
    public interface IControlValueBroker : IValueProvider {
        #region Voltage

        /// <summary>
        /// Gets the actual voltage in V
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualVoltage();

        /// <summary>
        /// Gets the actual sense voltage in V
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualSenseVoltage();

        /// <summary>
        /// Gets the voltage upper limit in V
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetVoltageUpperLimit();
        /// <summary>
        /// Sets the voltage upper limit in V
        /// </summary>
        /// <param name="voltageUpperLimit"></param>
        /// <returns></returns>
        bool SetVoltageUpperLimit(float voltageUpperLimit);

        /// <summary>
        /// Gets the voltage lower limit in V
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetVoltageLowerLimit();
        /// <summary>
        /// Sets the voltage lower limit in V
        /// </summary>
        /// <param name="voltageLowerLimit"></param>
        /// <returns></returns>
        bool SetVoltageLowerLimit(float voltageLowerLimit);

        /// <summary>
        /// Gets the actual reference voltage in V
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualReferenceVoltage();
        /// <summary>
        /// Sets the reference voltage in V
        /// </summary>
        /// <param name="referenceVoltage"></param>
        /// <returns></returns>
        bool SetReferenceVoltage(float referenceVoltage);
        /// <summary>
        /// Gets the origin of the reference voltage
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetReferenceVoltageSource();
        /// <summary>
        /// Gets the origin of the voltage minimum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetVoltageMinimumSource();
        /// <summary>
        /// Gets the origin of the voltage maximum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetVoltageMaximumSource();

        /// <summary>
        /// Checks whether voltage modulation is enabled
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsVoltageControlModulationEnabled();

        #endregion

        #region Current

        /// <summary>
        /// Gets the actual current in A
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualCurrent();

        /// <summary>
        /// Gets the current lower limit in A
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetCurrentLowerLimit();
        /// <summary>
        /// Sets the current lower limit in A
        /// </summary>
        /// <param name="currentLowerLimit"></param>
        /// <returns></returns>
        bool SetCurrentLowerLimit(float currentLowerLimit);

        /// <summary>
        /// Gets the current upper limit in A
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetCurrentUpperLimit();
        /// <summary>
        /// Sets the maximum current in A
        /// </summary>
        /// <param name="currentUpperLimit"></param>
        /// <returns></returns>
        bool SetCurrentUpperLimit(float currentUpperLimit);

        /// <summary>
        /// Gets the reference current in A
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetReferenceCurrent();
        /// <summary>
        /// Sets the reference current in A
        /// </summary>
        /// <param name="referenceCurrent"></param>
        /// <returns></returns>
        bool SetReferenceCurrent(float referenceCurrent);
        /// <summary>
        /// Gets the origin of the reference current
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetReferenceCurrentSource();
        /// <summary>
        /// Gets the origin of the current minimum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetCurrentMinimumSource();
        /// <summary>
        /// Gets the origin of the current maximum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetCurrentMaximumSource();

        /// <summary>
        /// Checks whether current modulation is enabled
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsCurrentControlModulationEnabled();
        #endregion

        #region Power

        /// <summary>
        /// Gets the actual power in W
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualPower();

        /// <summary>
        /// Gets the actual sense power in W
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualSensePower();

        /// <summary>
        /// Gets the power lower limit in W
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetPowerLowerLimit();
        /// <summary>
        /// Sets the power lower limit in W
        /// </summary>
        /// <param name="powerLowerLimit"></param>
        /// <returns></returns>
        bool SetPowerLowerLimit(float powerLowerLimit);

        /// <summary>
        /// Gets the power upper limit in W
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetPowerUpperLimit();
        /// <summary>
        /// Sets the power upper limit in W
        /// </summary>
        /// <param name="powerUpperLimit"></param>
        /// <returns></returns>
        bool SetPowerUpperLimit(float powerUpperLimit);

        /// <summary>
        /// Gets the reference power in W
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetReferencePower();
        /// <summary>
        /// Sets the reference power in W
        /// </summary>
        /// <param name="referencePower"></param>
        /// <returns></returns>
        bool SetReferencePower(float referencePower);
        /// <summary>
        /// Gets the origin of the reference power
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetReferencePowerSource();
        /// <summary>
        /// Gets the origin of the power minimum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetPowerMinimumSource();
        /// <summary>
        /// Gets the origin of the power maximum
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetPowerMaximumSource();

        /// <summary>
        /// Checks whether power modulation is enabled
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsPowerControlModulationEnabled();
        #endregion

        #region LoadResistance

        /// <summary>
        /// Gets the actual load resistance in Ohm
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetActualLoadResistance();

        /// <summary>
        /// Gets the upper limit of the load resistance in Ohm
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetLoadResistanceUpperLimit();

        /// <summary>
        /// Gets the lower limit of the load resistance in Ohm
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetLoadResistanceLowerLimit();

        /// <summary>
        /// Gets the reference load resistance in Ohm
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetReferenceLoadResistance();
        /// <summary>
        /// Sets the reference load resistance in Ohm
        /// </summary>
        /// <param name="referenceResistance"></param>
        /// <returns></returns>
        bool SetReferenceLoadResistance(float referenceResistance);
        /// <summary>
        /// Gets the origin of the reference load resistance
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetReferenceLoadResistanceSource();

        /// <summary>
        /// Checks whether load resistance modulation is enabled
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsLoadResistanceControlModulationEnabled();
        #endregion

        #region InternalResistance

        /// <summary>
        /// Gets the internal resistance in Ohm
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetInternalResistance();
        /// <summary>
        /// Sets the internal resistance in Ohm
        /// </summary>
        /// <param name="internalResistance"></param>
        /// <returns></returns>
        bool SetInternalResistance(float internalResistance);
        /// <summary>
        /// Gets the origin of the internal resistance
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin) GetInternalResistanceSource();
        #endregion

        #region InternalConductance

        /// <summary>
        /// Gets the internal conductance in Siemens
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetInternalConductance();
        /// <summary>
        /// Sets the internal conductance in Siemens
        /// </summary>
        /// <param name="internalConductance"></param>
        /// <returns></returns>
        bool SetInternalConductance(float internalConductance);

        /// <summary>
        /// Gets the upper limit of the internal conductance in Siemens
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetInternalConductanceUpperLimit();

        /// <summary>
        /// Gets the lower limit of the internal conductance in Siemens
        /// </summary>
        /// <returns></returns>
        (bool successful, float data) GetInternalConductanceLowerLimit();

        /// <summary>
        /// Gets the origin of the internal conductance
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin) GetInternalConductanceSource();

        /// <summary>
        /// Get EUT control mode
        /// </summary>
        /// <returns>eutControlMode. In case of invalid call false, otherwise true, and current mode value.</returns>
        (bool successful, ControlModel.EutControlMode data) GetActualEutControlMode();

        /// <summary>
        /// Sets EUT control mode 
        /// </summary>
        /// <param name="newMode"></param>
        /// <returns>true if setting was successful. in case of error false</returns>
        bool SetNewEutControlMode(ControlModel.EutControlMode newMode);
        #endregion


        /// <summary>
        /// Gets the currently active control mode
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ControlMode data) GetActualControlMode();
        /// <summary>
        /// Sets the new control mode
        /// </summary>
        /// <param name="newMode"></param>
        /// <returns></returns>
        bool SetNewControlMode(ControlModel.ControlMode newMode);
        /// <summary>
        /// Gets the origin of the control mode
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetControlModeSource();

        /// <summary>
        /// Gets the controller status
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ControllerStatus data) GetActControllerStatus();

        /// <summary>
        /// Checks whether the sense voltage is servoed or not(voltage drop on sense cable is compensated)
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsSenseVoltageLimitActive();

        /// <summary>
        /// Checks whether the sense power is servoed or not(voltage drop on sense cable is compensated)
        /// </summary>
        /// <returns></returns>
        (bool successful, bool data) IsSensePowerLimitActive();

        /// <summary>
        /// Gets the origin of the eut control mode
        /// </summary>
        /// <returns></returns>
        (bool successful, ControlModel.ReferenceValueOrigin data) GetEquipmentUnderTestControlModeSource();
    }
}
