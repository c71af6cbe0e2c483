/*
 * Reads and writes the board-wide scope settings, namely the number of samples per channel and the
 * time base multiplier, through two device object items, and exposes ValueItems for monitoring
 * them. The protected InitObjectItems overload resolves both items from the
 * DeviceObjectItemRepository for a given function group and reports failure as false.
 * ResetObjectItems sets both fields back to null, and the accessors depend on initialization
 * having succeeded first.
 */
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// ScopeGeneralSettings class.
    /// </summary>
    public abstract class ScopeGeneralSettings : DataMonitoring, IScopeGeneralSettings, IScopeGeneralSettingsMonitoring
    {
        #region Object Items

        /// <summary>
        /// Both fields are assigned by InitObjectItems(EFunctionsGroups) and set back to null by
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _samplesPerChannelObjectItem;
        private IDeviceObjectItem _timeBaseMultiplierObjectItem;

        #endregion

        /// <inheritdoc />
        protected ScopeGeneralSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        { }

        /// <inheritdoc />
        protected ScopeGeneralSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) 
        : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        { }

        #region IScopeGeneralSettings implementation

        /// <inheritdoc/>
        public ushort GetNumberOfSamplesPerChannel(byte callerId)
        {
            ushort samplesPerChannel = 0;
            // Samples per channel is read as a 16-bit unsigned value, matching the ushort
            // parameter of its setter.
            ReadValue(_samplesPerChannelObjectItem, ref samplesPerChannel, callerId);
            return samplesPerChannel;
        }

        /// <inheritdoc/>
        public bool SetNumberOfSamplesPerChannel(ushort numberOfSamples, byte callerId)
        {
            // There is no false path: the method returns true once WriteValue returns.
            WriteValue(_samplesPerChannelObjectItem, numberOfSamples, callerId);
            return true;
        }

        /// <inheritdoc/>
        public uint GetTimeBaseMultiplier(byte callerId)
        {
            uint timeBaseMultiplier = 0;
            // The time base multiplier is read as a 32-bit unsigned value, matching the uint
            // parameter of SetTimeBaseMultiplier.
            ReadValue(_timeBaseMultiplierObjectItem, ref timeBaseMultiplier, callerId);
            return timeBaseMultiplier;
        }

        /// <inheritdoc/>
        public bool SetTimeBaseMultiplier(uint multiplier, byte callerId)
        {
            WriteValue(_timeBaseMultiplierObjectItem, multiplier, callerId);
            return true;
        }

        /// <inheritdoc/>
        public ValueItem GetNumberOfSamplesPerChannelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Passes the same object item to GetValueItem, together with the requested update
            // frequency and caller id, for continuous monitoring.
            return GetValueItem(_samplesPerChannelObjectItem, updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetTimeBaseMultiplierValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_timeBaseMultiplierObjectItem, updateFrequency, callerId);
        }

        #endregion

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // Once these fields are null, InitObjectItems has to succeed again before the
            // accessors have items to use.
            _samplesPerChannelObjectItem = null;
            _timeBaseMultiplierObjectItem = null;
        }

        /// <inheritdoc/>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Resolves both settings items for one function group and returns true only if both
        /// lookups succeed.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository doiRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // If the second lookup throws, the first field is already assigned, so the failure
                // path clears both.
                _samplesPerChannelObjectItem = doiRepository.GetDeviceObjectItem(DeviceType, functionsGroup,EFunctionObject.ScopeSamplesPerChannel);
                _timeBaseMultiplierObjectItem = doiRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeTimeBaseMultiplier);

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
                // Because ResetObjectItems is an overridable override, a derived override runs
                // here as well.
                ResetObjectItems();
                return false;
            }

            return true;
        }
    }
}
