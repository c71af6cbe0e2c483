using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Extends the configuration items with the role that is actually in effect.
    /// </summary>
    public interface IMultiUnitDeviceConfigurationQueryMonitoring : IMultiUnitDeviceConfigurationMonitoring
    {
        /*
         * Get the currently detected role.
         * ( = Preset-role if manual role detection is enabled or detected role if automatic role detection is enabled )
         */
        ValueItem GetActualDeviceRoleValueItemIoItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
