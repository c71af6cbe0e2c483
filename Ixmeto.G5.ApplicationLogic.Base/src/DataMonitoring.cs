/*
 * Creates ValueItem objects for device object items through a ValueItemFactoryBase, adding
 * automatic value reading to the direct reads and writes inherited from DataExchange. The item's
 * declared DataType picks the generic element type, and MaximumDataLength decides between a scalar
 * and an array item. The public GetValueItem delegates to the private overload and then applies
 * the requested update rate. Unlike the inherited read and write methods, no connection check is
 * made before an item is created.
 */
using System;
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Base class for data monitoring, i.e. reading device values automatically.
    /// This is done using value items.
    /// </summary>
    public abstract class DataMonitoring : DataExchange, IDataMonitoring
    {
        /// <summary>
        /// Non-null after construction; every value item comes from this factory.
        /// </summary>
        private ValueItemFactoryBase _valueItemFactory;

        /// <summary>
        /// Creates the instance of class <see cref="DataMonitoring"/>
        /// </summary>
        /// <param name="valueItemFactory">The factory for device I/O's.</param>
        /// <param name="valueItemHelper">The device accessor for read and write operation.</param>
        /// <param name="topConIo"></param>
        /// <param name="deviceType"></param>
        protected DataMonitoring(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType)
            : this(valueItemFactory, valueItemHelper, topConIo, deviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        { }

        /// <summary>
        /// The base constructor runs first, so a null valueItemHelper throws before a null
        /// valueItemFactory does.
        /// </summary>
        protected DataMonitoring(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            _valueItemFactory = valueItemFactory ?? throw new ArgumentNullException(nameof(valueItemFactory));
        }

        /// <summary>
        /// Returns a value item for a device item specified by the parameter <paramref name="deviceObjectItem"/>
        /// and updates device object with the rate specified in the <paramref name="updateRate"/> parameter.
        /// </summary>
        /// <param name="deviceObjectItem"></param>
        /// <param name="updateRate">The update rate of the value item.</param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        public ValueItem GetValueItem(IDeviceObjectItem deviceObjectItem, IoItemUpdateFrequencyT updateRate, byte callerId)
        {
            // Null comes back only for data types the private overload does not map, and then no
            // update rate is set.
            ValueItem valueItemResult = GetValueItem(deviceObjectItem, callerId);
            if (valueItemResult != null)
            {
                valueItemResult.UpdateRate = updateRate;
            }
            return valueItemResult;
        }

        /// <summary>
        /// Returns a value item for a device item specified by the parameter <paramref name="deviceObjectItem"/>.
        /// </summary>
        /// <param name="deviceObjectItem"></param>
        /// <param name="callerId"></param>
        /// <returns></returns>
        private ValueItem GetValueItem(IDeviceObjectItem deviceObjectItem, byte callerId)
        {
            // A null item throws ValueItemException with EAcsObjectNotExist, matching the
            // inherited read and write methods.
            if (deviceObjectItem == null)
                throw new ValueItemException("ObjectItem not supported: deviceObjectItem.", CommResultT.EAcsObjectNotExist);

            // Same rule as WriteValue: only ReadWrite items get write verification.
            bool verifyWrite = deviceObjectItem.AccessType == AccessType.ReadWrite;

            RequestData requestData = new RequestData(
                deviceObjectItem.DeviceType,
                deviceObjectItem.ObjectGroupIndex,
                deviceObjectItem.ObjectIndex,
                (byte)this.DeviceId,
                (byte)this.BoardId);
            // All items created here use the asynchronous read/write sink.
            DeviceIoSink readWriteStrategy = DeviceIoSink.AsyncReadWrite;

            // Stays null for any DataType not listed in the switch, so an unmapped type yields
            // null instead of an exception.
            ValueItem valueItemResult = null;
            switch (deviceObjectItem.DataType)
            {
                case DataType.Int8:
                    // A length above 1 makes an array item, e.g. MaximumDataLength 4 gives
                    // sbyte[], while 1 or 0 gives a single sbyte; the other numeric cases follow
                    // the same rule.
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<sbyte[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<sbyte>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.UInt8:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<byte[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<byte>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.Int16:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<short[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<short>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.UInt16:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<ushort[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<ushort>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.Int32:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<int[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<int>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.UInt32:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<uint[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<uint>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.Float:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<float[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<float>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.Int64:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<long[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<long>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.UInt64:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<ulong[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<ulong>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                case DataType.Double:
                    valueItemResult = deviceObjectItem.MaximumDataLength > 1
                        ? this._valueItemFactory.GetValueItem<double[]>(callerId, requestData, verifyWrite, readWriteStrategy)
                        : this._valueItemFactory.GetValueItem<double>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;

                // These types become string value items and have no array form; Boolean is handled
                // as a string too.
                case DataType.Boolean:
                case DataType.Ascii:
                case DataType.OctetString:
                    // A single string item is created whatever the MaximumDataLength.
                    valueItemResult = this._valueItemFactory.GetValueItem<string>(callerId, requestData, verifyWrite, readWriteStrategy);
                    break;
            }
            return valueItemResult;
        }
    }
}
