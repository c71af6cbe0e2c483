namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    /// <summary>
    /// Service interface for monitoring the interface object.
    /// </summary>
    public interface IActiveInterfaceInformationMonitoring
    {
        /// <summary>
        /// Gets the value item of the changing counter.
        /// </summary>
        /// <returns>The changing counter value item.</returns>
        ValueItem GetChangeCounterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
