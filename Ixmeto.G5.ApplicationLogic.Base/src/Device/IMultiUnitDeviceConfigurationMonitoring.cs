using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Each item reflects one getter of IMultiUnitDeviceConfigurationBase at the requested update
    /// frequency.
    /// </summary>
    public interface IMultiUnitDeviceConfigurationMonitoring
    {
        /*
         * Manual role detection enabled (No automatic role detection) = out of factory settings default
         */
        ValueItem GetRoleDetectionValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured role preset
         */
        ValueItem GetRolePresetValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured parallel matrix position. Position 0 = disabled
         */
        ValueItem GetMatrixParallelPositionValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured serial matrix position. Position 0 = disabled
         */
        ValueItem GetMatrixSerialPositionValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured slave discovery timeout
         */
        ValueItem GetSlaveDiscoveryTimeoutValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
