/*
 * Mirrors the AC grid getters as ValueItem objects, each refreshed at an IoItemUpdateFrequencyT
 * that the caller chooses.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings
{
    public interface IAcGridGeneralMonitoring
    {
        ValueItem GetActiveAcGridModeValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// This method has the same name as the IAcGridGeneral getter, but it returns a ValueItem
        /// and takes an update frequency.
        /// </summary>
        ValueItem GetSupportedAcGridMode(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetPresetAcGridModeValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetAcGridCompatibilityValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
