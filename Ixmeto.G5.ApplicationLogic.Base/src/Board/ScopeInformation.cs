#region NuGet Packages

using System;

using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

#endregion NuGet Packages

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// Represents the base implementation of the scope get information data bus object.
    /// </summary>
    public abstract class ScopeInformation : DataMonitoring, IScopeInformation, IScopeInformationMonitoring
    {
        #region Data members

        private IDeviceObjectItem _interfaceVersionObjectItem;
        private IDeviceObjectItem _timBaseObjectItem;
        private IDeviceObjectItem _maximumNumberOfChannelsObjectItem;
        private IDeviceObjectItem _bufferSizeObjectItem;
        private IDeviceObjectItem _numberOfRecordedSamplesObjectItem;
        private IDeviceObjectItem _stateObjectItem;
        private IDeviceObjectItem _maximumNumberOfSamplesPerChannelObjectItem;
        private IDeviceObjectItem _numberOfWordsPerTransferObjectItem;
        private IDeviceObjectItem _channelDataBlockObjectItem;
        private IDeviceObjectItem _triggerValueObjectItem;
        private IDeviceObjectItem _triggerEventTimeObjectItem;
        private IDeviceObjectItem _numberOfTriggerBasedRecordedSamplesObjectItem;
        private IDeviceObjectItem _sampleTimeStampObjectItem;
        private IDeviceObjectItem _triggerTimeStampObjectItem;

        #endregion Data members

        #region Construction/Destruction

        /// <summary>
        /// Initializes this instance of the scope information class library with value item
        /// factory, value item helper, TopCon interface, device type, device id, and board id.
        /// </summary>
        /// <param name="valueItemFactory">Value item factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">Reference to communication TopCon.</param>
        /// <param name="deviceType">Device type.</param>
        /// <param name="deviceId">Device id.</param>
        /// <param name="boardId">Board id.</param>
        protected ScopeInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes this instance of the scope information class library with value item
        /// factory, value item helper, TopCon interface, and device board.
        /// </summary>
        /// <param name="valueItemFactory">Value item factory.</param>
        /// <param name="valueItemHelper">Value item helper.</param>
        /// <param name="topConIo">Reference to communication TopCon.</param>
        /// <param name="board">Device board.</param>
        protected ScopeInformation(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
            : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
        }

        #endregion Construction/Destruction

        #region IScopeInformation members

        #region Blocking

        /// <summary>
        /// Returns the scope interface version.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope interface version.</returns>
        public ushort GetInterfaceVersion(byte callerId)
        {
            // Stays 0 if the read leaves the ref argument unchanged, so 0 also covers a read that
            // produced no value.
            ushort interfaceVersion = 0;

            ReadValue(_interfaceVersionObjectItem, ref interfaceVersion, callerId);

            return interfaceVersion;
        }

        /// <summary>
        /// Returns the scope time base for uniform sampling.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope time base in ns.</returns>
        public uint GetTimeBase(byte callerId)
        {
            // Read as ushort because the object item is 16 bits wide. Widening the local would
            // change the number of bytes requested from the device.
            ushort timeBaseIn100Ns = 0;

            // The device stores the time base as a 16-bit count of 100 ns steps. The value item
            // from GetTimeBaseValueItem exposes this raw count, not nanoseconds.
            ReadValue(_timBaseObjectItem, ref timeBaseIn100Ns, callerId);

            // timeBase in 100ns--> multiply with 100 to get ns
            uint timeBaseInNs = (uint)(timeBaseIn100Ns * 100);

            return timeBaseInNs;
        }

        /// <summary>
        /// Returns the scope maximum number of channels.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope maximum number of channels.</returns>
        public ushort GetMaximumNumberOfChannels(byte callerId)
        {
            ushort maxNoOfChannels = 0;

            ReadValue(_maximumNumberOfChannelsObjectItem, ref maxNoOfChannels, callerId);

            return maxNoOfChannels;
        }

        /// <summary>
        /// Returns the scope buffer size in bytes (amount of memory).
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope buffer size in bytes.</returns>
        public ushort GetBufferSize(byte callerId)
        {
            ushort bufferSize = 0;

            ReadValue(_bufferSizeObjectItem, ref bufferSize, callerId);

            return bufferSize;
        }

        /// <summary>
        /// Returns the actual number of samples written to the oscilloscope buffer (Between 1 and 'Mx'.)
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The number of recorded samples.</returns>
        public ushort GetNumberOfRecordedSamples(byte callerId)
        {
            ushort noOfSamples = 0;

            ReadValue(_numberOfRecordedSamplesObjectItem, ref noOfSamples, callerId);

            return noOfSamples;
        }

        /// <summary>
        /// Returns the scope current trigger state.
        /// Contains the state of the oscilloscope interface.
        /// 0x0000: Stop stopped (start must be called);
        /// 0x0001: NUMBER_MEM_VAR wrong;
        /// 0x0002: running;
        /// 0x0003: Trigger happened but data is not yet available; The user must call the function AdvanceReadToNextCurve()
        /// 0x0004: Trigger ready, data is available; Data access functions are locked until the user calls the function AdvanceReadToNextCurve()
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope state.</returns>
        public ScopeState GetScopeState(byte callerId)
        {
            // The state is read as a signed 16-bit value so that it matches the object item's
            // width before being mapped onto ScopeState.
            short scopeState = 0;

            ReadValue(_stateObjectItem, ref scopeState, callerId);

            // A raw value with no matching ScopeState member maps to ScopeState.Idle instead of
            // throwing. Callers therefore cannot tell an unknown state apart from a real Idle
            // state.
            return EnumParser.ParseEnum<ScopeState>(scopeState, ScopeState.Idle);
        }

        /// <summary>
        /// Returns the maximum number of samples per channel. (Max. 500.)
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The maximum number of samples per channel.</returns>
        public ushort GetMaximumNumberOfSamplesPerChannel(byte callerId)
        {
            ushort maxNoOfSamplesPerChannel = 0;

            ReadValue(_maximumNumberOfSamplesPerChannelObjectItem, ref maxNoOfSamplesPerChannel, callerId);

            return maxNoOfSamplesPerChannel;
        }

        /// <summary>
        /// Returns the number of words per transfer.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The number of words per transfer.</returns>
        public ushort GetNumberOfWordsPerTransfer(byte callerId)
        {
            ushort numberOfWordsPerTransfer = 0;

            ReadValue(_numberOfWordsPerTransferObjectItem, ref numberOfWordsPerTransfer, callerId);

            return numberOfWordsPerTransfer;
        }

        /// <summary>
        /// Returns up to 500 words --> read first 2*500 bytes
        /// </summary>
        /// <param name="dataSize">Amount of data to be read.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The channel data block.</returns>
        public byte[] GetChannelDataBlock(uint dataSize, byte callerId)
        {
            // dataSize is passed through unchecked. The comment above says the block holds words,
            // so the size in bytes is twice the word count; for example, 500 words need 1000
            // bytes.
            return ReadData(_channelDataBlockObjectItem, dataSize, callerId);
        }

        /// <summary>
        /// Returns the scope trigger event time.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The scope trigger event time.</returns>
        public int GetTriggerEventTime(byte callerId)
        {
            int triggerEventTime = 0;

            // Read as a signed 32-bit value. A negative result is passed through unchanged.
            ReadValue(_triggerEventTimeObjectItem, ref triggerEventTime, callerId);

            return triggerEventTime;
        }

        /// <summary>
        /// Returns the number of samples that were recorded (after/before event detection).
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>The number of trigger based recorded samples.</returns>
        public ushort GetNumberOfTriggerBasedRecordedSamples(byte callerId)
        {
            ushort numberOfTriggerBasedRecordedSamples = 0;

            ReadValue(_numberOfTriggerBasedRecordedSamplesObjectItem, ref numberOfTriggerBasedRecordedSamples, callerId);

            return numberOfTriggerBasedRecordedSamples;
        }
        #endregion Blocking

        #region Retrieve variable value

        /// <summary>
        /// Returns the value of the trigger trigger variable.
        /// </summary>
        /// <param name="triggerValue">Output parameter: Value of the trigger variable.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerValue(out uint triggerValue, byte callerId)
        {
            // All three overloads share one object item, so the caller's choice of T decides how
            // the device bytes are interpreted. Use the type that matches the configured trigger
            // data type.
            return GetTriggerValue<uint>(out triggerValue, callerId);
        }

        /// <summary>
        /// Returns the value of the trigger trigger variable.
        /// </summary>
        /// <param name="triggerValue">Output parameter: Value of the trigger variable.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerValue(out int triggerValue, byte callerId)
        {
            return GetTriggerValue<int>(out triggerValue, callerId);
        }

        /// <summary>
        /// Returns the value of the trigger trigger variable.
        /// </summary>
        /// <param name="triggerValue">Output parameter: Value of the trigger variable.</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>True for success, false otherwise.</returns>
        public bool GetTriggerValue(out float triggerValue, byte callerId)
        {
            return GetTriggerValue<float>(out triggerValue, callerId);
        }

        /// <summary>
        /// Returns the time stamp of the last recorded sample (in µs since system startup).
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Time stamp in us for success, 0 otherwise.</returns>
        public ulong GetSampleTimeStamp(byte callerId)
        {
            ulong sampleTimeStamp = 0;
            // The local starts at 0, so 0 is what the method returns when the read leaves it
            // unchanged. This matches the documented result of 0 when no time stamp is available.
            ReadValue(_sampleTimeStampObjectItem, ref sampleTimeStamp, callerId);
            return sampleTimeStamp;
        }

        /// <summary>
        /// Returns the time stamp (in µs since system startup) when the event was triggered.
        /// </summary>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Time stamp in us for success, 0 otherwise.</returns>
        public ulong GetTriggerTimeStamp(byte callerId)
        {
            ulong triggerTimeStamp = 0;
            // Same rule as the sample time stamp: the value stays 0 when the read produced
            // nothing.
            ReadValue(_triggerTimeStampObjectItem, ref triggerTimeStamp, callerId);
            return triggerTimeStamp;
        }

        #endregion

        #region Value item access

        /// <summary>
        /// Returns the value item of the scope interface version.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope interface version.</returns>
        public ValueItem GetInterfaceVersionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_interfaceVersionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope time base in 100ns for uniform sampling.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope time base.</returns>
        public ValueItem GetTimeBaseValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // This returns the raw 100 ns count. Unlike GetTimeBase, it applies no conversion to
            // nanoseconds.
            return GetValueItem(_timBaseObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope maximum number of channels.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope maximum number of channels.</returns>
        public ValueItem GetMaximumNumberOfChannelsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumNumberOfChannelsObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope buffer size in bytes (amount of memory).
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope buffer size in bytes.</returns>
        public ValueItem GetBufferSizeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_bufferSizeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the number of recorded samples per channel in the scope.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the number of recorded samples per channel in the scope.</returns>
        public ValueItem GetNumberOfRecordedSamplesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_numberOfRecordedSamplesObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the Scope state.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the Scope state.</returns>
        public ValueItem GetScopeStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the scope maximum number of samples per channel.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the scope maximum number of samples per channel.</returns>
        public ValueItem GetMaximumNumberOfSamplesPerChannelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_maximumNumberOfSamplesPerChannelObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the number of words (2 bytes) to be scaled per each transfer.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the number of words per transfer.</returns>
        public ValueItem GetNumberOfWordsPerTransferValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_numberOfWordsPerTransferObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the channel data block (up to 500words per channel).
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the channel data block.</returns>
        public ValueItem GetChannelDataBlockValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_channelDataBlockObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the trigger event time (number of recorded samples).
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the trigger event time.</returns>
        public ValueItem GetTriggerEventTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerEventTimeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the number of triggered based recorded samples (after/before event detection).
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the number of triggered based recorded samples.</returns>
        public ValueItem GetNumberOfTriggerBasedRecordedSamplesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_numberOfTriggerBasedRecordedSamplesObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the trigger variable valule.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item of the trigger variable value.</returns>
        public ValueItem GetTriggerValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerValueObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the sample time stamp in µs.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item for success, null otherwise.</returns>
        public ValueItem GetSampleTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sampleTimeStampObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Returns the value item of the trigger time stamp in µs.
        /// </summary>
        /// <param name="updateFrequency">Update frequency (slow, fast, only once).</param>
        /// <param name="callerId">Optional parameter for transmission list: Identifier of the caller.</param>
        /// <returns>Value item for success, null otherwise.</returns>
        public ValueItem GetTriggerTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_triggerTimeStampObjectItem, updateFrequency, callerId);
        }

        #endregion

        #endregion IScopeInformation members

        #region Device object item list handling

        /// <summary>
        /// Initializes all required device object items.
        /// </summary>
        /// <returns>True if the device object items are initialized, false otherwise.</returns>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Resets all initialized device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears every handle, so a later Init starts from nothing. Until Init succeeds again,
            // every accessor passes a null object item to the base read, write and value-item
            // calls.
            _interfaceVersionObjectItem = null;
            _timBaseObjectItem = null;
            _maximumNumberOfChannelsObjectItem = null;
            _bufferSizeObjectItem = null;
            _numberOfRecordedSamplesObjectItem = null;
            _stateObjectItem = null;
            _maximumNumberOfSamplesPerChannelObjectItem = null;
            _numberOfWordsPerTransferObjectItem = null;
            _channelDataBlockObjectItem = null;
            _triggerValueObjectItem = null;
            _triggerEventTimeObjectItem = null;
            _numberOfTriggerBasedRecordedSamplesObjectItem = null;
            _sampleTimeStampObjectItem = null;
            _triggerTimeStampObjectItem = null;
        }

        /// <summary>
        /// Initializes all required device object items.
        /// </summary>
        /// <param name="functionsGroup">Function group (operating or factory).</param>
        /// <returns>True if the device object items are initialized, false otherwise.</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // The repository is a shared singleton. The same device type and functions group
            // always resolve through this one instance.
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;

            try
            {
                // Items are looked up one by one in this order. If a later lookup throws, the
                // earlier fields are already set, which is why the failure path resets them all.
                _interfaceVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeInterfaceVersion);
                _timBaseObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTimeBase);
                _maximumNumberOfChannelsObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeMaximumNumberOfChannels);
                _bufferSizeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeBufferSize);
                _numberOfRecordedSamplesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeNumberOfRecordedSamples);
                _stateObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeState);
                _maximumNumberOfSamplesPerChannelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeMaximumNumberOfSamplesPerChannel);
                _numberOfWordsPerTransferObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeNumberOfWordsPerTransfer);
                _channelDataBlockObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeChannelDataBlock);
                _triggerValueObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerValue);
                _triggerEventTimeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerEventTime);
                _numberOfTriggerBasedRecordedSamplesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeNumberOfTriggerBasedRecordedSamples);
                _sampleTimeStampObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeSampleTimeStamp);
                _triggerTimeStampObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTriggerTimeStamp);
            }
            catch (ArgumentException argumentException)
            {
                exception = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                exception = valueItemException;
            }

            if (exception != null)
            {
                // Resetting on failure ensures a false result never leaves a mix of resolved and
                // null items behind.
                ResetObjectItems();

                return false;
            }

            return true;
        }
        #endregion Device object item list handling

        #region Protected members
        /// <summary>
        /// Always returns true. Success is not derived from the read, so a false result never comes
        /// from this path.
        /// </summary>
        private bool GetTriggerValue<T>(out T triggerValue, byte callerId)
        {
            // initialization
            triggerValue = default(T);

            // T decides the width and format of the value read from the shared trigger value item.
            ReadValue(_triggerValueObjectItem, ref triggerValue, callerId);

            return true;
        }

        #endregion Protected members
    }
}
