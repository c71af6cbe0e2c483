/*
 * Publishes the active interface id and access mode as ValueItems, matching GetActiveId and
 * GetAccessMode of IActiveInterfaceControl.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    public interface IActiveInterfaceControlMonitoring
    {
        ValueItem GetActiveIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAccessModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
