using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Tuning contract for the voltage controller. Each controller parameter is stored twice, once
    /// for normal operation and once for high capacity, and the highCap flag selects the set.
    /// Writing one set leaves the other unchanged. Setters return a success flag. The anti-windup,
    /// overshoot and DAB calculation values exist only once and do not depend on highCap.
    /// DisableDabVoltageCalculation takes a value argument that EnableDabVoltageCalculation does
    /// not, so the two calls are not symmetric.
    /// </summary>
    public interface IVoltageOutputControl
    {
        #region GetSet

        /// <summary>
        /// Gets the value of the given parameter for the voltage controller
        /// </summary>
        /// <param name="parameter">The parameter type</param>
        /// <param name="highCap">Controller parameters for high capacity</param>
        /// <param name="callerId">Invoker id</param>
        float GetControlParameter(ControllerParameter parameter, bool highCap, byte callerId = 0);

        /// <summary>
        /// Sets the given parameter value for the voltage controller
        /// </summary>
        /// <param name="parameter">The parameter type</param>
        /// <param name="highCap">Controller parameters for high capacity</param>
        /// <param name="value">The value</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>Success flag</returns>
        bool SetControlParameter(ControllerParameter parameter, bool highCap, float value, byte callerId = 0);

        /// <summary>
        /// Gets the voltage anti-windup set point.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The voltage anti-windup set point</returns>
        float GetVoltageAntiWindupSet(byte callerId = 0);

        /// <summary>
        /// Sets the voltage anti-windup set point.
        /// </summary>
        /// <param name="value">The voltage anti-windup set point</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool SetVoltageAntiWindupSet(float value, byte callerId = 0);

        /// <summary>
        /// Gets the voltage anti-windup minimum maximum.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The voltage anti-windup minimum maximum</returns>
        float GetVoltageAntiWindupMinimumMaximum(byte callerId = 0);

        /// <summary>
        /// Sets the voltage anti-windup minimum maximum.
        /// </summary>
        /// <param name="value">The voltage anti-windup minimum or maximum set point</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool SetVoltageAntiWindupMinimumMaximum(float value, byte callerId = 0);

        /// <summary>
        /// Gets the voltage overshoot maximum level.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The voltage overshoot maximum level</returns>
        float GetVoltageOvershootMaximumLevel(byte callerId = 0);

        /// <summary>
        /// Sets the voltage overshoot maximum level.
        /// </summary>
        /// <param name="value">The voltage overshoot maximum level</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool SetVoltageOvershootMaximumLevel(float value, byte callerId = 0);

        /// <summary>
        /// Gets the voltage overshoot maximum duration.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The voltage overshoot maximum duration</returns>
        float GetVoltageOvershootMaximumTime(byte callerId = 0);

        /// <summary>
        /// Sets the voltage overshoot maximum duration.
        /// </summary>
        /// <param name="value">The voltage overshoot maximum duration</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool SetVoltageOvershootMaximumTime(float value, byte callerId = 0);

        /// <summary>
        /// Gets the Dab load calibration factor for voltage calculation.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The Dab voltage calibration factor</returns>
        float GetDabVoltageCalculationFactor(byte callerId = 0);

        /// <summary>
        /// Sets the DAB voltage calibration factor.
        /// </summary>
        /// <param name="value">The DAB voltage calibration factor</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool SetDabVoltageCalculationFactor(float value, byte callerId = 0);

        /// <summary>
        /// Enables the DAB voltage calibration.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool EnableDabVoltageCalculation(byte callerId = 0);

        /// <summary>
        /// Disables the DAB voltage calibration.
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if successful</returns>
        bool DisableDabVoltageCalculation(float value, byte callerId = 0);

        /// <summary>
        /// Gets the DAB voltage calibration state.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>true, if enabled</returns>
        bool IsDabVoltageCalculationEnabled(byte callerId = 0);

        #endregion
    }
}
