using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system typeplate configuration object.
    /// </summary>
    public interface ISystemTypePlate
    {
        /// <summary>
        /// Gets the maximum nominal voltage.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum nominal voltage</returns>
        float GetMaximumNominalVoltage(byte callerId = 0);

        /// <summary>
        /// Gets the minimum nominal voltage.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum nominal voltage</returns>
        float GetMinimumNominalVoltage(byte callerId = 0);

        /// <summary>
        /// Gets the maximum current for specified quadrant.
        /// </summary>
        /// <param name="quadrant">Quadrant for which maximum current is read</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum current for specified quadrant.</returns>
        float GetMaximumCurrent(Quadrant quadrant, byte callerId = 0);

        /// <summary>
        /// Gets the nominal power for specified quadrant.
        /// </summary>
        /// <param name="quadrant">Quadrant for which nominal power is read</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The nominal power for specified quadrant.</returns>
        float GetNominalPower(Quadrant quadrant, byte callerId = 0);

        /// <summary>
        /// Gets the maximum internal resistance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum internal resistance</returns>
        float GetMaximumInternalResistance(byte callerId = 0);

        /// <summary>
        /// Gets the minimum internal resistance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum internal resistance</returns>
        float GetMinimumInternalResistance(byte callerId = 0);

        /// <summary>
        /// Gets the maximum internal conductance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum internal conductance</returns>
        float GetMaximumInternalConductance(byte callerId = 0);

        /// <summary>
        /// Gets the minimum internal conductance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum internal conductance</returns>
        float GetMinimumInternalConductance(byte callerId = 0);

        /// <summary>
        /// Gets the maximum load resistance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum load resistance</returns>
        float GetMaximumLoadResistance(byte callerId = 0);

        /// <summary>
        /// Gets the minimum load resistance.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum load resistance</returns>
        float GetMinimumLoadResistance(byte callerId = 0);
    }
}
