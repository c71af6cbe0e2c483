/*
 * Sends scope recording commands (start, stop, reset a channel's read pointer) to one board by
 * writing values to three device object items, and exposes ValueItems for monitoring those items.
 * The protected InitObjectItems overload resolves all three items from the
 * DeviceObjectItemRepository for a given function group and returns false if any lookup fails. The
 * commands and getters use these fields as they stand, so they depend on that initialization.
 * ResetObjectItems sets the fields back to null.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// ScopeCommands class.
    /// </summary>
    public abstract class ScopeCommands : DataMonitoring, IScopeCommands, IScopeCommandsMonitoring
    {
        #region Object Items

        /// <summary>
        /// Assigned by InitObjectItems(EFunctionsGroups) and set back to null by ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _startRecordingObjectItem;
        private IDeviceObjectItem _stopRecordingObjectItem;
        private IDeviceObjectItem _resetChannelReadPointerObjectItem;

        #endregion

        /// <inheritdoc />
        protected ScopeCommands(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {}

        /// <inheritdoc />
        protected ScopeCommands(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) 
        : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }

        #region IScopeCommands implementation

        /// <inheritdoc/>
        public bool StartRecording(byte callerId)
        {
            // Start is triggered by writing 1; the cast makes the value a ushort rather than an
            // int literal.
            WriteValue(_startRecordingObjectItem, (ushort)1, callerId);
            return true;
        }

        /// <inheritdoc/>
        public bool StopRecording(byte callerId)
        {
            // Stop follows the same pattern on its own object item.
            WriteValue(_stopRecordingObjectItem, (ushort)1, callerId);
            return true;
        }

        /// <inheritdoc/>
        public bool ResetChannelReadPointer(ushort channel, byte callerId)
        {
            // Unlike start and stop, the value written is the channel number itself, so channel 3
            // writes 3 to the reset item.
            WriteValue(_resetChannelReadPointerObjectItem, channel, callerId);
            return true;
        }

        /// <summary>
        /// The monitoring getters pass the same object items to GetValueItem with the requested
        /// update frequency.
        /// </summary>
        public ValueItem GetStartRecordingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_startRecordingObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStopRecordingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_stopRecordingObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetResetChannelReadPointerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_resetChannelReadPointerObjectItem, updateFrequency, callerId);
        }
        #endregion

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // Once these fields are null, InitObjectItems has to succeed again before the commands
            // have items to write to.
            _startRecordingObjectItem = null;
            _stopRecordingObjectItem = null;
            _resetChannelReadPointerObjectItem = null;
        }

        /// <inheritdoc/>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Resolves all three command items for one function group and reports failure as false
        /// rather than as an exception.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository doiRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // If a later lookup throws, the earlier fields are already assigned, which is why
                // the failure path resets all of them.
                _startRecordingObjectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup,EFunctionObject.ScopeStartRecording);
                _stopRecordingObjectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup,EFunctionObject.ScopeStopRecording);
                _resetChannelReadPointerObjectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup,EFunctionObject.ScopeResetPointers);
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException and ValueItemException are turned into a false result;
                // any other exception type propagates.
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // ResetObjectItems is an overridable override, so a derived override also runs
                // here.
                ResetObjectItems();
                return false;
            }

            return true;
        }
    }
}
