/*
 * Controls automatic value updates. A flag can disable them, and items are registered with their
 * old and new update rates or unregistered.
 */
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public interface IValueUpdater
    {
        bool AutoUpdateDisabled { get; set; }
        void RegisterRealValueForFrequency(IRealValueItemBase valueItemBase, IoItemUpdateFrequencyT oldRate, IoItemUpdateFrequencyT newRate);
        void UnregisterRealValueForFrequency(IRealValueItemBase valueItemBase);
    }
}
