/*
 * Monitoring counterpart of IUsbSettings: it returns one ValueItem for the baud rate and one for
 * each error counter, each refreshed at the caller's update frequency. It offers read items only;
 * values are written through the IUsbSettings setters.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IUsbSettingsMonitoring
    {
        /*
         * Get/Set USB service interface baud rate
         */

        ValueItem GetBaudRateValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get/Set USB service interface Errors
         */
        ValueItem GetTotalErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// The six specific counters follow, one per error kind, in the same order as the
        /// IUsbSettings getters.
        /// </summary>
        ValueItem GetTimeoutErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetBreakErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetFramingErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetParityErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetOverrunErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetOtherErrorCountValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
