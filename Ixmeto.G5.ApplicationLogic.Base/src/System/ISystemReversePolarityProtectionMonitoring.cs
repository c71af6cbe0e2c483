using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system reverse polarity protection monitoring object.
    /// </summary>
    public interface ISystemReversePolarityProtectionMonitoring
    {
        /// <summary>
        /// Gets the value-item object of the reverse polarity protection enable item.
        /// </summary>
        ValueItem GetReversePolarityProtectionEnableValueItem(IoItemUpdateFrequencyT updateFrequency,
                                                              byte callerId = 0);

        /// <summary>
        /// Gets the value-item object of the mounting status of the reverse polarity protection hardware.
        /// </summary>
        ValueItem GetInstallationStatusValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
