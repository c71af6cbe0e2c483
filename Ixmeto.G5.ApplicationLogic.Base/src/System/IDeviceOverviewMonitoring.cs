namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    /// <summary>
    /// Service interface for monitoring the overview object.
    /// </summary>
    public interface IDeviceOverviewMonitoring : ICompositionOverviewMonitoring
    {
        /// <summary>
        /// Value item for the local target id, added to the composition overview monitoring.
        /// </summary>
        ValueItem GetLocalTargetIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
