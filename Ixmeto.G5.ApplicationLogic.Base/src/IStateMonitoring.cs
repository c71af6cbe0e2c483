/*
 * Gives the device state, error flag and warning flag as items refreshed at a chosen update
 * frequency, each with callerId defaulting to zero.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// The polled counterparts of the IState getters.
    /// </summary>
    public interface IStateMonitoring
    {
        /// <summary>
        /// The incident lists from IState have no polled form here.
        /// </summary>
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetHasErrorsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetHasWarningsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
