using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Monitoring items for the set counts of IParameterSetDirectory.
    /// </summary>
    public interface IParameterSetDirectoryMonitoring
    {
        /*
         * Get the total number of available parameter sets
         */
        ValueItem GetNumberOfParameterSetsValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the maximum number of parameter sets that the system supports
         */
        ValueItem GetMaximumNumberOfParameterSetsValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
