namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides load protect error setting definitions (streaming)
    /// </summary>
    public interface IConfigLoadProtectErrorsValueBroker : IValueProvider {
        
        /// <summary>
        /// Gets the voltage upper trip limit.
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimit) GetVoltageUpperTripLimit();
        /// <summary>
        /// Sets the voltage upper trip limit.
        /// </summary>
        /// <param name="upperTripLimit"></param>
        /// <returns></returns>
        bool SetVoltageUpperTripLimit(float upperTripLimit);

        /// <summary>
        /// Gets lower voltage trip limit.
        /// </summary>
        /// <returns></returns>
        (bool ok, float voltageLowerTripLimit) GetVoltageLowerTripLimit();
        /// <summary>
        /// Sets the lower voltage trip limit.
        /// </summary>
        /// <param name="voltageLowerTripLimit"></param>
        /// <returns></returns>
        bool SetVoltageLowerTripLimit(float voltageLowerTripLimit);

        /// <summary>
        /// Returns the delay time in ms, until an voltage upper trip limit error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimitDelayMs) GetVoltageUpperTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an voltage upper trip limit error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetVoltageUpperTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Returns the delay time in ms, until an voltage lower trip limit error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float voltageLowerTripLimitDelayMs) GetVoltageLowerTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an voltage lower trip limit error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetVoltageLowerTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overvoltage and undervoltage protection is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetVoltageLimitsActive();
        /// <summary>
        /// Activates or deactivates the load protect for over and undervoltage.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetVoltageLimitsActive(bool enable);

        /// <summary>
        /// Gets the current upper trip limit, at which an overcurrent warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimit) GetCurrentUpperTripLimit();
        /// <summary>
        /// Sets the current upper trip limit, at which an overcurrent warning will be triggered
        /// </summary>
        /// <param name="upperTripLimit"></param>
        /// <returns></returns>
        bool SetCurrentUpperTripLimit(float upperTripLimit);

        /// <summary>
        /// Gets the current lower trip limit, at which an undercurrent warning will be triggered.
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerTripLimit) GetCurrentLowerTripLimit();
        /// <summary>
        /// Sets the current lower trip limit, at which an undercurrent warning will be triggered.
        /// </summary>
        /// <param name="lowerTripLimit"></param>
        /// <returns></returns>
        bool SetCurrentLowerTripLimit(float lowerTripLimit);

        /// <summary>
        /// Returns the delay time in ms, until an overcurrent error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimitDelayMs) GetCurrentUpperTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an overcurrent error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetCurrentUpperTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Returns the delay time in ms, until an undercurrent error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerTripLimitDelayMs) GetCurrentLowerTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an undercurrent error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetCurrentLowerTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overcurrent and undercurrent protection is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetCurrentLimitsActive();
        /// <summary>
        /// Activates or deactivates the load protect for overcurrent and undercurrent.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetCurrentLimitsActive(bool enable);

        /// <summary>
        /// Gets the power upper trip limit, at which an overpower warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimit) GetPowerUpperTripLimit();
        /// <summary>
        /// Sets the power upper trip limit, at which an overpower warning will be triggered
        /// </summary>
        /// <param name="upperTripLimit"></param>
        /// <returns></returns>
        bool SetPowerUpperTripLimit(float upperTripLimit);

        /// <summary>
        /// Gets the power lower trip limit, at which an underpower warning will be triggered.
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerTripLimit) GetPowerLowerTripLimit();
        /// <summary>
        /// Sets the power lower trip limit, at which an underpower warning will be triggered.
        /// </summary>
        /// <param name="lowerTripLimit"></param>
        /// <returns></returns>
        bool SetPowerLowerTripLimit(float lowerTripLimit);

        /// <summary>
        /// Returns the delay time in ms, until an overpower error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperTripLimitDelayMs) GetPowerUpperTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an overpower error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetPowerUpperTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Returns the delay time in ms, until an underpower error will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerTripLimitDelayMs) GetPowerLowerTripLimitErrorDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an underpower error will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetPowerLowerTripLimitErrorDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overpower and underpower protection is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetPowerLimitsActive();
        /// <summary>
        /// Activates or deactivates the load protect for overpower and underpower.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetPowerLimitsActive(bool enable);
    }
}
