namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// This interface defines methods for the configuration of threshold and warning values for the load protect functionality.
    /// </summary>
    public interface ILoadProtect
    {
        /// <summary>
        /// Get the status of the maximum voltage observation function
        /// </summary>
        /// <returns>Returns true if the maximum voltage observation is enabled, otherwise the result is false.</returns>
        bool IsMaximumVoltageObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the maximum voltage observation function
        /// </summary>
        /// <returns>Returns true if the maximum voltage observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMaximumVoltageObservation(byte callerId = 0);

        /// <summary>
        /// Disable the maximum voltage observation function
        /// </summary>
        /// <returns>Returns true if the maximum voltage observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMaximumVoltageObservation(byte callerId = 0);

        /// <summary>
        /// Get the maximum voltage error level
        /// </summary>
        /// <returns>Returns the maximum voltage error level value in [V]</returns>
        float GetMaximumVoltageErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum voltage error level
        /// </summary>
        /// <param name="value">New maximum voltage error level in [V]</param>
        /// <returns>Returns true if the maximum voltage error level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumVoltageErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum voltage error delay value
        /// </summary>
        /// <returns>Returns the maximum voltage error delay value in [s]</returns>
        float GetMaximumVoltageErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum voltage error delay value
        /// </summary>
        /// <param name="value">New maximum voltage error delay value in [s]</param>
        /// <returns>Returns true if the maximum voltage error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumVoltageErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum voltage warning level
        /// </summary>
        /// <returns>Returns the maximum voltage warning level value in [V]</returns>
        float GetMaximumVoltageWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum voltage warning level
        /// </summary>
        /// <param name="value">New maximum voltage warning level in [V]</param>
        /// <returns>Returns true if the maximum voltage warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumVoltageWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum voltage warning delay value
        /// </summary>
        /// <returns>Returns the maximum voltage warning delay value in [s]</returns>
        float GetMaximumVoltageWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum voltage warning delay value
        /// </summary>
        /// <param name="value">New maximum voltage warning delay value in [s]</param>
        /// <returns>Returns true if the maximum voltage warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumVoltageWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the status of the minimum voltage observation function
        /// </summary>
        /// <returns>Returns true if the minimum voltage observation is enabled, otherwise the result is false.</returns>
        bool IsMinimumVoltageObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the minimum voltage observation function
        /// </summary>
        /// <returns>Returns true if the minimum voltage observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMinimumVoltageObservation(byte callerId = 0);

        /// <summary>
        /// Disable the minimum voltage observation function
        /// </summary>
        /// <returns>Returns true if the minimum voltage observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMinimumVoltageObservation(byte callerId = 0);

        /// <summary>
        /// Get the minimum voltage error level
        /// </summary>
        /// <returns>Returns the minimum voltage error level value in [V]</returns>
        float GetMinimumVoltageErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum voltage error level
        /// </summary>
        /// <param name="value">New minimum voltage error level in [V]</param>
        /// <returns>Returns true if the minimum voltage error level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumVoltageErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum voltage error delay value
        /// </summary>
        /// <returns>Returns the minimum voltage error delay value in [s]</returns>
        float GetMinimumVoltageErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum voltage error delay value
        /// </summary>
        /// <param name="value">New minimum voltage error delay value in [s]</param>
        /// <returns>Returns true if the minimum voltage error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumVoltageErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum voltage warning level
        /// </summary>
        /// <returns>Returns the minimum voltage warning level value in [V]</returns>
        float GetMinimumVoltageWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum voltage warning level
        /// </summary>
        /// <param name="value">New minimum voltage warning level in [V]</param>
        /// <returns>Returns true if the minimum voltage warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumVoltageWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum voltage warning delay value
        /// </summary>
        /// <returns>Returns the minimum voltage warning delay value in [s]</returns>
        float GetMinimumVoltageWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum voltage warning delay value
        /// </summary>
        /// <param name="value">New minimum voltage warning delay value in [s]</param>
        /// <returns>Returns true if the minimum voltage warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumVoltageWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the status of the maximum current observation function
        /// </summary>
        /// <returns>Returns true if the maximum current observation is enabled, otherwise the result is false.</returns>
        bool IsMaximumCurrentObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the maximum current observation function
        /// </summary>
        /// <returns>Returns true if the maximum current observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMaximumCurrentObservation(byte callerId = 0);

        /// <summary>
        /// Disable the maximum current observation function
        /// </summary>
        /// <returns>Returns true if the maximum current observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMaximumCurrentObservation(byte callerId = 0);

        /// <summary>
        /// Get the maximum current error level
        /// </summary>
        /// <returns>Returns the maximum current error level value in [A]</returns>
        float GetMaximumCurrentErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum current error level
        /// </summary>
        /// <param name="value">New maximum current error level in [A]</param>
        /// <returns>Returns true if the maximum current error level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumCurrentErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum current error delay value
        /// </summary>
        /// <returns>Returns the maximum current error delay value in [s]</returns>
        float GetMaximumCurrentErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum current error delay value
        /// </summary>
        /// <param name="value">New maximum current error delay value in [s]</param>
        /// <returns>Returns true if the maximum current error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumCurrentErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum current warning level
        /// </summary>
        /// <returns>Returns the maximum current warning level value in [A]</returns>
        float GetMaximumCurrentWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum current warning level
        /// </summary>
        /// <param name="value">New maximum current warning level in [A]</param>
        /// <returns>Returns true if the maximum current warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumCurrentWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum current warning delay value
        /// </summary>
        /// <returns>Returns the maximum current warning delay value in [s]</returns>
        float GetMaximumCurrentWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum current warning delay value
        /// </summary>
        /// <param name="value">New maximum current warning delay value in [s]</param>
        /// <returns>Returns true if the maximum current warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumCurrentWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the status of the minimum current observation function
        /// </summary>
        /// <returns>Returns true if the minimum current observation is enabled, otherwise the result is false.</returns>
        bool IsMinimumCurrentObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the minimum current observation function
        /// </summary>
        /// <returns>Returns true if the minimum current observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMinimumCurrentObservation(byte callerId = 0);

        /// <summary>
        /// Disable the minimum current observation function
        /// </summary>
        /// <returns>Returns true if the minimum current observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMinimumCurrentObservation(byte callerId = 0);

        /// <summary>
        /// Get the minimum current error level
        /// </summary>
        /// <returns>Returns the minimum current error level value in [A]</returns>
        float GetMinimumCurrentErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum current error level
        /// </summary>
        /// <param name="value">New minimum current error level in [A]</param>
        /// <returns>Returns true if the minimum current error level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumCurrentErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum current error delay value
        /// </summary>
        /// <returns>Returns the minimum current error delay value in [s]</returns>
        float GetMinimumCurrentErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum current error delay value
        /// </summary>
        /// <param name="value">New minimum current error delay value in [s]</param>
        /// <returns>Returns true if the minimum current error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumCurrentErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum current warning level
        /// </summary>
        /// <returns>Returns the minimum current warning level value in [A]</returns>
        float GetMinimumCurrentWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum current warning level
        /// </summary>
        /// <param name="value">New minimum current warning level in [A]</param>
        /// <returns>Returns true if the minimum current warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumCurrentWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum current warning delay value
        /// </summary>
        /// <returns>Returns the minimum current warning delay value in [s]</returns>
        float GetMinimumCurrentWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum current warning delay value
        /// </summary>
        /// <param name="value">New minimum current warning delay value in [s]</param>
        /// <returns>Returns true if the minimum current warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumCurrentWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the status of the maximum power observation function
        /// </summary>
        /// <returns>Returns true if the maximum power observation is enabled, otherwise the result is false.</returns>
        bool IsMaximumPowerObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the maximum power observation function
        /// </summary>
        /// <returns>Returns true if the maximum power observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMaximumPowerObservation(byte callerId = 0);

        /// <summary>
        /// Disable the maximum power observation function
        /// </summary>
        /// <returns>Returns true if the maximum power observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMaximumPowerObservation(byte callerId = 0);

        /// <summary>
        /// Get the maximum power error level
        /// </summary>
        /// <returns>Returns the maximum power error level value in [W]</returns>
        float GetMaximumPowerErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum power error level
        /// </summary>
        /// <param name="value">New maximum power error level in [W]</param>
        /// <returns>Returns true if the maximum power error level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumPowerErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum power error delay value
        /// </summary>
        /// <returns>Returns the maximum power error delay value in [s]</returns>
        float GetMaximumPowerErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum power error delay value
        /// </summary>
        /// <param name="value">New maximum power error delay value in [s]</param>
        /// <returns>Returns true if the maximum power error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumPowerErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum power warning level
        /// </summary>
        /// <returns>Returns the maximum power warning level value in [W]</returns>
        float GetMaximumPowerWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the maximum power warning level
        /// </summary>
        /// <param name="value">New maximum power warning level in [W]</param>
        /// <returns>Returns true if the maximum power warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumPowerWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the maximum power warning delay value
        /// </summary>
        /// <returns>Returns the maximum power warning delay value in [s]</returns>
        float GetMaximumPowerWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the maximum power warning delay value
        /// </summary>
        /// <param name="value">New maximum power warning delay value in [s]</param>
        /// <returns>Returns true if the maximum power warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMaximumPowerWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the status of the minimum power observation function
        /// </summary>
        /// <returns>Returns true if the minimum power observation is enabled, otherwise the result is false.</returns>
        bool IsMinimumPowerObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Enable the minimum power observation function
        /// </summary>
        /// <returns>Returns true if the minimum power observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableMinimumPowerObservation(byte callerId = 0);

        /// <summary>
        /// Disable the minimum power observation function
        /// </summary>
        /// <returns>Returns true if the minimum power observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableMinimumPowerObservation(byte callerId = 0);

        /// <summary>
        /// Get the minimum power error level
        /// </summary>
        /// <returns>Returns the minimum power error level value in [W]</returns>
        float GetMinimumPowerErrorLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum power error level
        /// </summary>
        /// <param name="value">New minimum power error level in [W]</param>
        /// <returns>Returns true if the minimum power error level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumPowerErrorLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum power error delay value
        /// </summary>
        /// <returns>Returns the minimum power error delay value in [s]</returns>
        float GetMinimumPowerErrorDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum power error delay value
        /// </summary>
        /// <param name="value">New minimum power error delay value in [s]</param>
        /// <returns>Returns true if the minimum power error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumPowerErrorDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum power warning level
        /// </summary>
        /// <returns>Returns the minimum power warning level value in [W]</returns>
        float GetMinimumPowerWarningLevel(byte callerId = 0);

        /// <summary>
        /// Set the minimum power warning level
        /// </summary>
        /// <param name="value">New minimum power warning level in [W]</param>
        /// <returns>Returns true if the minimum power warning level has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumPowerWarningLevel(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum power warning delay value
        /// </summary>
        /// <returns>Returns the minimum power warning delay value in [s]</returns>
        float GetMinimumPowerWarningDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum power warning delay value
        /// </summary>
        /// <param name="value">New minimum power warning delay value in [s]</param>
        /// <returns>Returns true if the minimum power warning delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumPowerWarningDelay(float value, byte callerId = 0);

        /// <summary>
        /// Get the minimum voltage activation delay value
        /// </summary>
        /// <returns>Returns the minimum voltage activation delay value in [s]</returns>
        float GetMinimumVoltageActivationDelay(byte callerId = 0);

        /// <summary>
        /// Set the minimum voltage activation delay value
        /// </summary>
        /// <param name="value">New minimum voltage activation delay value in [s]</param>
        /// <returns>Returns true if the minimum voltage activation delay value has been successfully set, otherwise the result is false.</returns>
        bool SetMinimumVoltageActivationDelay(float value, byte callerId = 0);

        /// <summary>
        /// Enable the I2T observation function
        /// </summary>
        /// <returns>Returns true if the I2T observation has been successfully enabled, otherwise the result is false.</returns>
        bool EnableI2TObservation(byte callerId = 0);

        /// <summary>
        /// Disable the I2T observation function
        /// </summary>
        /// <returns>Returns true if the I2T observation has been successfully disabled, otherwise the result is false.</returns>
        bool DisableI2TObservation(byte callerId = 0);

        /// <summary>
        /// Get the status of the I2T observation function
        /// </summary>
        /// <returns>Returns true if the I2T observation is enabled, otherwise the result is false.</returns>
        bool IsI2TObservationEnabled(byte callerId = 0);

        /// <summary>
        /// Get the I2T continuous current value
        /// </summary>
        /// <returns>Returns the I2T continuous current value in [A]</returns>
        float GetI2TContinuousCurrent(byte callerId = 0);

        /// <summary>
        /// Set the I2T continuous current value
        /// </summary>
        /// <param name="value">New I2T continuous current value in [A]</param>
        /// <returns>Returns true if the I2T continuous current value has been successfully set, otherwise the result is false.</returns>
        bool SetI2TContinuousCurrent(float value, byte callerId = 0);

        /// <summary>
        /// Get the I2T observation error limit value
        /// </summary>
        /// <returns>Returns the I2T observation error limit value in [A2s]</returns>
        float GetI2TErrorLimit(byte callerId = 0);

        /// <summary>
        /// Set the I2T observation error limit value
        /// </summary>
        /// <param name="value">New I2T observation error limit value in [A2s]</param>
        /// <returns>Returns true if the I2T observation error limit value has been successfully set, otherwise the result is false.</returns>
        bool SetI2TErrorLimit(float value, byte callerId = 0);

        /// <summary>
        /// Get the I2T observation error delay value
        /// </summary>
        /// <returns>Returns the I2T observation error delay value in [s]</returns>
        float GetI2TErrorTime(byte callerId = 0);

        /// <summary>
        /// Set the I2T observation error delay value
        /// </summary>
        /// <param name="value">New I2T observation error delay value in [s]</param>
        /// <returns>Returns true if the I2T observation error delay value has been successfully set, otherwise the result is false.</returns>
        bool SetI2TErrorTime(float value, byte callerId = 0);

        /// <summary>
        /// Get the I2T observation warning limit value
        /// </summary>
        /// <returns>Returns the I2T observation warning limit value in [A2s]</returns>
        float GetI2TWarningLimit(byte callerId = 0);

        /// <summary>
        /// Set the I2T observation warning limit value 
        /// </summary>
        /// <param name="value">New I2T observation warning limit value in [A2s]</param>
        /// <returns>Returns true if the I2T observation warning limit value value has been successfully set, otherwise the result is false.</returns>
        bool SetI2TWarningLimit(float value, byte callerId = 0);

        /// <summary>
        /// Get the I2T observation warning time value
        /// </summary>
        /// <returns>Returns the I2T observation warning time value in [s]</returns>
        float GetI2TWarningTime(byte callerId = 0);

        /// <summary>
        /// Set the I2T observation warning time value
        /// </summary>
        /// <param name="value">New I2T observation warning time value in [s]</param>
        /// <returns>Returns true if the I2T observation warning time value value has been successfully set, otherwise the result is false.</returns>
        bool SetI2TWarningTime(float value, byte callerId = 0);
    }
}
