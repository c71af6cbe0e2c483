using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Monitoring items for the active and the auto load set ids.
    /// </summary>
    public interface IParameterSetManagementMonitoring
    {
        /*
         * Active set identifier of the loaded active parameter set
         */
        ValueItem GetActiveSetIdValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /*
         * Auto load parameter set id
         */
        ValueItem GetAutoLoadSetIdValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
