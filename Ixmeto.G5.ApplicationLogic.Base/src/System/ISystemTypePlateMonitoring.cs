using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system typeplate configuration  monitoring object.
    /// </summary>
    public interface ISystemTypePlateMonitoring
    {
        /// <summary>
        /// Gets the value-item object of maximum nominal voltage.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of maximum nominal voltage</returns>
        ValueItem GetMaximumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of minimum nominal voltage.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of minimum nominal voltage</returns>
        ValueItem GetMinimumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of maximum current for specified quadrant.
        /// </summary>
        /// <param name="quadrant">Quadrant for which the maximum current is monitored</param>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of maximum current for specified quadrant.</returns>
        ValueItem GetMaximumCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of nominal power for specified quadrant.
        /// </summary>
        /// <param name="quadrant">Quadrant for which the nominal power is monitored</param>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of nominal power for specified quadrant.</returns>
        ValueItem GetNominalPowerValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of maximum internal resistance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of maximum internal resistance</returns>
        ValueItem GetMaximumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of minimum internal resistance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of minimum internal resistance</returns>
        ValueItem GetMinimumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of maximum internal conductance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of maximum internal conductance</returns>
        ValueItem GetMaximumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of minimum internal conductance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of minimum internal conductance</returns>
        ValueItem GetMinimumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of maximum load resistance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of maximum load resistance</returns>
        ValueItem GetMaximumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of minimum load resistance.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of minimum load resistance</returns>
        ValueItem GetMinimumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
