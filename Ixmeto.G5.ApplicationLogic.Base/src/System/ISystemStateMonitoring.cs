using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system's state monitoring object.
    /// </summary>
    /// <seealso cref="IStateMonitoring" />
    public interface ISystemStateMonitoring : IStateMonitoring
    {
        /// <summary>
        /// Gets the value-item object of IncidentMask.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The value-item object of IncidentMask</returns>
        ValueItem GetIncidentMaskValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
