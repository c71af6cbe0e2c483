using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System;
using System;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Reads the time since the application booted, from the local device or from a given device's
    /// controller board.
    /// </summary>
    public sealed class TimeStamp : DataMonitoring, ITimeStamp, ITimeStampMonitoring
    {
        private IDeviceObjectItem _timeStampObjectItem;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeStamp"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="boardId">The board id.</param>
        private TimeStamp(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId
            ) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Binding happens here, so the object is usable as soon as it is built. If binding
            // fails, the item stays null and reads return 0.
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeStamp"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="system">The system.</param>
        public TimeStamp(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            ISystem system) : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType,  TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeStamp"/> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="device">The device.</param>
        public TimeStamp(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device) : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        { 
        }

        #endregion

        #region ITimeStamp

        /// <summary>
        /// Returns 0 when the item is not bound or cannot be updated. Callers cannot tell a failed
        /// read from a real 0.
        /// </summary>
        public ulong GetTimeStamp(byte callerId)
        {
            ulong timeStamp = 0;

            try
            {
                if (_timeStampObjectItem != null)
                {
                    ReadValue(_timeStampObjectItem, ref timeStamp, callerId);
                }
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ConnectionLost) { } //swallow and return zero
            return timeStamp;
        }

        public ValueItem GetTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The item may be null if InitObjectItems failed.
            return GetValueItem(_timeStampObjectItem, updateFrequency, callerId);
        }

        #endregion

        #region DataMonitoring

        public override bool InitObjectItems()
        {
            var functionsGroup = EFunctionsGroups.TimeStamp;
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception objectItemException = null;
            try
            {
                // Reset first so a failing lookup cannot leave an earlier binding in place.
                ResetObjectItems();
                _timeStampObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.TimeSinceApplicationHasBooted);
            }
            catch (ArgumentException e)
            {
                objectItemException = e;
            }
            catch (ValueItemException e)
            {
                objectItemException = e;
            }

            if (objectItemException != null)
            {
                ResetObjectItems();
                return false;
            }
            return true;
        }

        public override void ResetObjectItems()
        {
            _timeStampObjectItem = null;
        }

        #endregion
    }
}
