/*
 * Exposes the controller information as a single ValueItem, requested with an update frequency and
 * an optional callerId.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IOutputControlMonitoring  {
        ValueItem GetControllerInfoValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
