/*
 * Each item is fetched for an update frequency instead of being read once, and callerId defaults
 * to zero throughout. Unlike the direct calls, these items take no size or out parameters; the
 * channel data block item, for example, takes no byte count, while GetChannelDataBlock needs one.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.Common.DeviceControl.ValueItems;

    /// <summary>
    /// ValueItem counterparts of every IScopeInformation getter.
    /// </summary>
    public interface IScopeInformationMonitoring
    {
        ValueItem GetInterfaceVersionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// This time base is the one that the multiplier from IScopeGeneralSettingsMonitoring
        /// scales.
        /// </summary>
        ValueItem GetTimeBaseValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetMaximumNumberOfChannelsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetBufferSizeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// Two sample counts are exposed: all recorded samples here, and the trigger-based count
        /// further down.
        /// </summary>
        ValueItem GetNumberOfRecordedSamplesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetScopeStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// This maximum bounds the samples-per-channel value that IScopeGeneralSettings lets a
        /// caller set.
        /// </summary>
        ValueItem GetMaximumNumberOfSamplesPerChannelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetNumberOfWordsPerTransferValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// Channel data is also exposed as a polled item.
        /// </summary>
        ValueItem GetChannelDataBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTriggerEventTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetNumberOfTriggerBasedRecordedSamplesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        /// <summary>
        /// A single item covers the trigger value, while IScopeInformation has three typed
        /// overloads for it.
        /// </summary>
        ValueItem GetTriggerValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetSampleTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);


        ValueItem GetTriggerTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    }
}
