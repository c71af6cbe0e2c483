using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Monitoring counterpart of IVoltageOutputControl. Each getter returns a value item that is
    /// refreshed at the given update frequency instead of giving a one-off read.
    /// GetControlParameterValueItem takes the same parameter type and high capacity choice as
    /// GetControlParameter, so you need one value item for each combination you want to watch. The
    /// other getters match the single anti-windup, overshoot and DAB values of the control
    /// interface one to one.
    /// </summary>
    public interface IVoltageOutputControlMonitoring
    {
        #region GetValueItem

        /// <summary>
        /// Gets the value-item object of for the voltage controller paramere
        /// </summary>
        /// <param name="parameter">The parameter type</param>
        /// <param name="highCapacity">Controller parameters for high capacity</param>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        ValueItem GetControlParameterValueItem(ControllerParameter parameter, bool highCapacity, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of voltage anti-windup set point.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of voltage anti-windup set point</returns>
        ValueItem GetVoltageAntiWindupSetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of voltage anti-windup minimum maximum.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of voltage anti-windup minimum maximum</returns>
        ValueItem GetVoltageAntiWindupMinimumMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of voltage overshoot maximum level.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of voltage overshoot maximum level</returns>
        ValueItem GetVoltageOvershootMaximumLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of voltage overshoot maximum time.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of voltage overshoot maximum time</returns>
        ValueItem GetVoltageOvershootMaximumTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of dab voltage calculation factor.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of dab voltage calculation factor</returns>
        ValueItem GetDabVoltageCalculationFactorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of dab voltage calculation enble flag.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of dab voltage calculation enable flag.</returns>
        ValueItem GetEnableDabVoltageCalculationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        #endregion


    }
}
