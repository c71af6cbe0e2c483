/*
 * Exposes an event that reports update errors of real value items.
 */
namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public interface IRealValueUpdater
    {
        event RealValueItemUpdateErrorDelegate RealValueItemUpdateErrorEvent;
    }
}
