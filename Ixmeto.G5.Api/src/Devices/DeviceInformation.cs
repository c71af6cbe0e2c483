using System;
using Ixmeto.Common;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     Represents a class where information for the device can be retrieved.
    /// </summary>
    public sealed class DeviceInformation : ApiBase
    {
        private readonly IDeviceTypePlate _deviceTypePlate;
        private readonly ITimeStamp _timeStamp;

        /// <summary>
        ///     Gets the serial number of the device.
        /// </summary>
        /// <returns>
        ///     The serial number of the device
        /// </returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public string GetSerialNumber()
        {
            // Every public member runs through InvokeApiSpecific, which carries the shared
            // exception handling for the API.
            return InvokeApiSpecific(() => (_deviceTypePlate.GetSerialNumber()));
        }

        /// <summary>
        ///     Gets the user defined device name.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public string GetDeviceName()
        {
            return InvokeApiSpecific(ReadUserDefinedName);
        }

        /// <summary>
        ///     Sets the user defined device name.
        /// </summary>
        /// <param name="deviceName">The new device name.</param>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ArgumentException">deviceName size must be smaller or equal than 31.</exception>
        /// <exception cref="UnknownG5Exception">
        ///     The response data is bigger than the maximum allowed or the command failed with
        ///     ET_AccessDenied, ET_Param0, ET_Param1, ET_SYS_Fault, ET_RES or ET_BSY return code.
        /// </exception>
        public void SetDeviceName(string deviceName)
        {
            InvokeApiSpecific(() => WriteUserDefinedName(deviceName));
        }

        /// <summary>
        ///     Gets the time stamp.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public DateTime GetTimeStamp()
        {
            // Index 0 is passed for the time stamp; the other members of this API also pass 0 to
            // the underlying interfaces.
            return InvokeApiSpecific(() => TimeStampConverter.ConvertToTimeStamp(_timeStamp.GetTimeStamp(0)));
        }

        /// <summary>
        ///     Gets the type of the product.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>

        public ProductType GetProductType()
        {
            return InvokeApiSpecific(FetchProductType);
        }

        private DeviceWorker Worker { get; }

        private IProductTypeService ProductTypeService { get; }

        private DeviceInformation()
        { }

        /// <summary>
        /// Arguments are stored without null checks; the owning device builds this only when the
        /// type plate and time stamp are present.
        /// </summary>
        internal DeviceInformation(DeviceWorker worker, IDeviceTypePlate deviceTypePlate, ITimeStamp timeStamp, ILogging logger, IProductTypeService productTypeService, byte callerId) : base(logger)
        {
            _deviceTypePlate = deviceTypePlate;
            _timeStamp = timeStamp;
            CallerId = callerId;
            Worker = worker;
            ProductTypeService = productTypeService;
        }

        /// <summary>
        ///     Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        private string ReadUserDefinedName()
        {
            return (Worker.GetUserDefinedDeviceName());
        }

        private void WriteUserDefinedName(string deviceName)
        {
            // Names longer than 31 characters are rejected here before any write; the check is on
            // .NET character count, and a null name throws on Length.
            if (deviceName.Length > 31)
            {
                throw new ArgumentException("Maximum numbers of chars is 31");
            }
            Worker.SetUserDefinedDeviceName(deviceName);
        }

        private ProductType FetchProductType()
        {
            // Only the two known internal types map to public values; any other product type
            // raises NotSupportedException.
            var productType = ProductTypeService.GetProductTypeFromSpecificDevice(Worker.Device);
            switch (productType)
            {
                case ProductTypeInternal.Industrial:
                    return ProductType.IND;
                case ProductTypeInternal.Performance:
                    return ProductType.Performance;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
