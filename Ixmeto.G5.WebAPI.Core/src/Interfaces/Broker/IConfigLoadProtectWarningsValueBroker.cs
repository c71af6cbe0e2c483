namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides setting definitions for load warnings.
    /// </summary>
    public interface IConfigLoadProtectWarningsValueBroker : IValueProvider {

        /// <summary>
        /// Gets the voltage upper warning limit that sets off the warning at the configured delay time (GetVoltageUpperLimitWarningDelayMs)
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimit) GetVoltageUpperLimit();
        /// <summary>
        /// Sets the voltage upper warning limit that sets off the warning at the configured delay time (GetVoltageUpperLimitWarningDelayMs)
        /// </summary>
        /// <param name="upperLimit"></param>
        /// <returns></returns>
        bool SetVoltageUpperLimit(float upperLimit);

        /// <summary>
        /// Gets lower voltage warning limit.
        /// </summary>
        /// <returns></returns>
        (bool ok, float voltageLowerLimit) GetVoltageLowerLimit();
        /// <summary>
        /// Sets the lower voltage warning limit.
        /// </summary>
        /// <param name="voltageLowerLimit"></param>
        /// <returns></returns>
        bool SetVoltageLowerLimit(float voltageLowerLimit);

        /// <summary>
        /// Returns the delay time in ms, until an overvoltage warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimitDelayMs) GetVoltageUpperLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an overvoltage warning will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetVoltageUpperLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Returns the delay time in ms, until an undervoltage warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float voltageLowerLimitDelayMs) GetVoltageLowerLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an undervoltage warning will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetVoltageLowerLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overvoltage and undervoltage warnings are active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetVoltageWarningsActive();
        /// <summary>
        /// Activates or deactivates the load protect warnings for over and undervoltage.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetVoltageWarningsActive(bool enable);

        /// <summary>
        /// Gets the current upper warning limit that sets off the warning at the configured delay time (GetCurrentUpperLimitWarningDelayMs)
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimit) GetCurrentUpperLimit();
        /// <summary>
        /// Sets the current upper warning limit that sets off the warning at the configured delay time (GetCurrentUpperLimitWarningDelayMs)
        /// </summary>
        /// <param name="upperLimit"></param>
        /// <returns></returns>
        bool SetCurrentUpperLimit(float upperLimit);

        /// <summary>
        /// Gets the current lower warning limit that sets off the warning at the configured delay time (GetCurrentLowerLimitWarningDelayMs)
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerLimit) GetCurrentLowerLimit();
        /// <summary>
        /// Sets the current lower warning limit that sets off the warning at the configured delay time (GetCurrentLowerLimitWarningDelayMs)
        /// </summary>
        /// <param name="lowerLimit"></param>
        /// <returns></returns>
        bool SetCurrentLowerLimit(float lowerLimit);

        /// <summary>
        /// Gets the delay time in ms, until an overcurrent warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimitDelayMs) GetCurrentUpperLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an overcurrent warning will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetCurrentUpperLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Returns the delay time in ms, until an undercurrent warning will be triggered
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerLimitDelayMs) GetCurrentLowerLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an undercurrent warning will be triggered
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetCurrentLowerLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overcurrent and undercurrent warning are active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetCurrentWarningsActive();
        /// <summary>
        /// Activates or deactivates the load protect warnings for overcurrent and undercurrent.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetCurrentWarningsActive(bool enable);

        /// <summary>
        /// Gets the power upper warning limit that sets off the warning at the configured delay time (GetPowerUpperLimitWarningDelayMs).
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimit) GetPowerUpperLimit();
        /// <summary>
        /// Sets the power upper warning limit that sets off the warning at the configured delay time (GetPowerUpperLimitWarningDelayMs).
        /// </summary>
        /// <param name="upperLimit"></param>
        /// <returns></returns>
        bool SetPowerUpperLimit(float upperLimit);

        /// <summary>
        /// Gets the power lower warning limit that sets off the warning at the configured delay time (GetPowerLowerLimitWarningDelayMs).
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerLimit) GetPowerLowerLimit();
        /// <summary>
        /// Sets the power lower warning limit that sets off the warning at the configured delay time (GetPowerLowerLimitWarningDelayMs).
        /// </summary>
        /// <param name="lowerLimit"></param>
        /// <returns></returns>
        bool SetPowerLowerLimit(float lowerLimit);

        /// <summary>
        /// Gets the delay time in ms, until an overpower warning will be triggered.
        /// </summary>
        /// <returns></returns>
        (bool ok, float upperLimitDelayMs) GetPowerUpperLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an overpower warning will be triggered.
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetPowerUpperLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Gets the delay time in ms, until an underpower warning will be triggered.
        /// </summary>
        /// <returns></returns>
        (bool ok, float lowerLimitDelayMs) GetPowerLowerLimitWarningDelayMs();
        /// <summary>
        /// Sets the delay time in ms, until an underpower warning will be triggered.
        /// </summary>
        /// <param name="delayMs"></param>
        /// <returns></returns>
        bool SetPowerLowerLimitWarningDelayMs(float delayMs);

        /// <summary>
        /// Checks whether the overpower and underpower warnings are active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetPowerWarningsActive();
        /// <summary>
        /// Activates or deactivates the load protect warnings for overpower and underpower.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetPowerWarningsActive(bool enable);
    }
}
