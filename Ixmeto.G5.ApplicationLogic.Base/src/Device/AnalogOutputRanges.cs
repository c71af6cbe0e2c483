using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>IAnalogOutputRanges</c> implements a command interface for analog output signals to read its ranges. You can
    /// only get an instance of a type implementing <c>IAnalogOutputRanges</c> from the
    /// <c>IDeviceCommandFactory</c> of a device supporting <c>IDeviceControl</c>.
    /// Each analog output has a list of selectable ranges.
    /// This object is used to enumerate the ranges list.
    /// </summary>
    public sealed class AnalogOutputRanges : DataExchange, IAnalogOutputRanges
    {
        /// <summary>
        /// Both items are null after a failed lookup in InitObjectItems and after ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _firstRangeObjectItem;
        private IDeviceObjectItem _nextRangeObjectItem;

        /// <summary>
        /// Initializes a new instance of the AnalogOutputRanges class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="deviceType">The attached device type controlled by this instance.</param>
        /// <param name="deviceId">The attached device instance controlled by this instance.</param>
        /// <param name="boardId">The ID of the G5 slave board within the G5 device, e.g. +controller board of a device.</param> 
        public AnalogOutputRanges(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType,
            ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Resolves both object items for DeviceType before any range is read. If a lookup
            // fails, both items stay null and InitObjectItems returns false.
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the AnalogOutputRanges class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public AnalogOutputRanges(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <inheritdoc />
        public IList<AnalogOutputRange> GetRanges(byte callerId)
        {
            return GetRanges(CancellationToken.None, callerId);
        }

        /// <inheritdoc />
        public IList<AnalogOutputRange> GetRanges(CancellationToken cancellationToken, byte callerId)
        {
            var ranges = new List<AnalogOutputRange>();

            // The device hands out ranges as a cursor. Reading the first item starts the list and
            // each read of the next item moves it on, so this read must come before any
            // GetNextRange call.
            var firstRange = GetFirstRange(callerId);
            if (firstRange < 0)
            {
                // A negative first value means the device had no data to read, so the result is an
                // empty list rather than an error.
                return ranges;
            }

            // The loop stops at the first negative value, which GetNextRange returns once the
            // device has no more data. Each step costs one device read.
            for (var range = firstRange; range >= 0; range = GetNextRange(callerId))
            {
                // Cancellation is checked only after a value has been read, so a cancelled call
                // still returns the ranges collected up to that point.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Device values with no matching AnalogOutputRange member are skipped and
                // enumeration goes on, so the list can be shorter than the device's own list.
                if (!EnumParser.TryParseEnum((int)range, out AnalogOutputRange analogOutputRange))
                {
                    continue;
                }

                ranges.Add(analogOutputRange);
            }

            return ranges;
        }

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            const EFunctionsGroups functionsGroup = EFunctionsGroups.AnalogOutputRanges;
            Exception exception = null;
            try
            {
                // If either lookup throws, both fields are cleared below, so the object never
                // holds only one of the pair.
                _firstRangeObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.FirstRange);
                _nextRangeObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.NextRange);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            _firstRangeObjectItem = null;
            _nextRangeObjectItem = null;
        }

        private short GetFirstRange(byte callerId)
        {
            // -1 is the end marker and stays when the read fails with ETalkResultParameterNotExist. Any other
            // exception reaches the caller.
            var range = (short)-1;

            try
            {
                ReadValue(_firstRangeObjectItem, ref range, callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // Return -1
            }

            return range;
        }

        private short GetNextRange(byte callerId)
        {
            // Same end-marker rule as GetFirstRange: -1 on ETalkResultParameterNotExist, other failures propagate.
            var range = (short)-1;

            try
            {
                ReadValue(_nextRangeObjectItem, ref range, callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // Return -1
            }

            return range;
        }
    }
}
