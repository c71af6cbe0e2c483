using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides reference value settings definitions (streaming)
    /// </summary>
    public interface IConfigRefValueSettingsBroker: IValueProvider {
        /// <summary>
        /// Gets the voltage slope in V/s.
        /// </summary>
        /// <returns></returns>
        (bool ok, float slopeValues) GetVoltageSlopeLimit();
        /// <summary>
        /// Sets the voltage slope limit in V/s.
        /// </summary>
        /// <param name="maxVoltageSlope"></param>
        /// <returns></returns>
        bool SetVoltageSlopeLimit(float maxVoltageSlope);
        /// <summary>
        /// Gets the status whether the voltage slope limit is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetVoltageSlopeLimitActive();
        /// <summary>
        /// Sets the voltage slope limit to active or disables it.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetVoltageSlopeLimitActive(bool enable);

        /// <summary>
        /// Gets the current slope in A/s.
        /// </summary>
        /// <returns></returns>
        (bool ok, float slopeValues) GetCurrentSlopeLimit();
        /// <summary>
        /// Sets the current slope limit in A/s.
        /// </summary>
        /// <param name="maxCurrentSlope"></param>
        /// <returns></returns>
        bool SetCurrentSlopeLimit(float maxCurrentSlope);
        /// <summary>
        /// Gets the status whether the current slope limit is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetCurrentSlopeLimitActive();
        /// <summary>
        /// Sets the current slope limit to active or disables it.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetCurrentSlopeLimitActive(bool enable);

        /// <summary>
        /// Gets the power slope in W/s.
        /// </summary>
        /// <returns></returns>
        (bool ok, float slopeValues) GetPowerSlopeLimit();
        /// <summary>
        /// Sets the power slope limit in W/s.
        /// </summary>
        /// <param name="maxPowerSlope"></param>
        /// <returns></returns>
        bool SetPowerSlopeLimit(float maxPowerSlope);
        /// <summary>
        /// Gets the status whether the power slope limit is active.
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetPowerSlopeLimitActive();
        /// <summary>
        /// Sets the power slope limit to active or disables it.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetPowerSlopeLimitActive(bool enable);

        /// <summary>
        /// Get current quadrant mode of scaling IU to power domain (not only in Q1 and Q4, but also in Q2, Q3).
        /// </summary>
        /// <returns>currentQuadrantMode. In case of invalid call false, otherwise true, and current mode button value.</returns>
        (bool ok, ConfigRefValueSettingsModel.QuadrantMode quadrant) GetQuadrantMode();

        /// <summary>
        /// Sets quadrant mode to enable divison over all 4 quadrants (in Q1, Q2, Q3, Q4).
        /// </summary>
        /// <returns>true if setting was successful. in case of error false</returns>
        bool SetQuadrantMode(ConfigRefValueSettingsModel.QuadrantMode newMode);
    
    }
}
