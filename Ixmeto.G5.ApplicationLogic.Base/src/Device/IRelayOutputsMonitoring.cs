using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Monitoring items mirror the IRelayOutputs getters for each relay.
    /// </summary>
    public interface IRelayOutputsMonitoring
    {
        /*
         * Get state of the relay output (0=deactive, 1=active)
         */
        ValueItem GetStateValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get relay output function
         */
        ValueItem GetFunctionValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get normally open contact polarity
         */
        ValueItem GetNormallyOpenContactPolarityValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * DEPRECATED
         * Enable/disable changing relay functions when the system is in USERMODE_Developer
         * This is a special feature to make the usage of the LV500HP reverse polarity protection output easier
         * Only LV500HP!
         */
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        ValueItem GetEnableCustomFunctionChangeValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * User defined relay output state
         * Some functions override the state (e.g. function "Error" always shows the error state)
         */
        ValueItem GetUserDefinedStateValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get change function user right
         */
        ValueItem GetUserLevelValueItem(DigitalRelayOutput relayOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Monitoring counterpart of GetNormallyOpenContactState.
        /// </summary>
        ValueItem GetNormallyOpenContactStateValueItem(DigitalRelayOutput relayOutput,
            IoItemUpdateFrequencyT updateFrequency, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
