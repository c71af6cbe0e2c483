using Ixmeto.Common.DeviceAccess.Communication;
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using Ch.Ixmeto.Common.Annotations;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading;

    /// <summary>
    /// Global access to iterate over HMI information functionalities.
    /// This device object can be regarded as a device object based implementation of the <see cref="IHmiInformation"/>
    /// interface.
    /// </summary>
    public sealed class HmiInformation : HmiConfigurationReader, IHmiInformation
    {
        #region Members

        private IDeviceObjectItem _getFirstHmiObjectItem;
        private IDeviceObjectItem _getNextHmiObjectItem;
        private IDeviceObjectItem _numberOfHmiDevicesObjectItem;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiInformation"/> class.
        /// </summary>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="deviceType">
        /// The device type.
        /// </param>
        /// <param name="deviceId">
        /// The device identifier.
        /// </param>
        /// <param name="boardId">
        /// The board identifier.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        private HmiInformation([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiInformation"/> class.
        /// </summary>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="device">
        /// The corresponding device.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        public HmiInformation([NotNull] IValueItemHelper valueItemHelper, [NotNull] ITopConIo topConIo, [NotNull] IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public ushort GetNumberOfHmiDevices(byte callerId)
        {
            ushort numberOfDevices = 0;
            try
            {
                ReadValue(_numberOfHmiDevicesObjectItem, ref numberOfDevices, callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return 0 at exit
            }
            return numberOfDevices;
        }

        /// <inheritdoc />
        public IList<IHmiInformationData> GetHmiInformation(CancellationToken cancellationToken, byte callerId)
        {
            var hmiInfos = new List<IHmiInformationData>();
            for (var hmiInfo = GetFirstHmiInformation(callerId); hmiInfo != null; hmiInfo = GetNextHmiInformation(callerId))
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                hmiInfos.Add(hmiInfo);
            }

            return hmiInfos;
        }

        /// <inheritdoc />
        public IHmiInformationData GetHmiInformation(ushort hmiId, byte callerId)
        {
            try
            {
                WriteHmiIdentifier(hmiId, callerId);
                return ReadHmiInformation(callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultRangeExceeded)
            {
                throw new ArgumentException("Invalid identifier", nameof(hmiId), e);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return null at exit
            }

            return null;
        }

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.HMI_GET_INFORMATION);
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            _numberOfHmiDevicesObjectItem = null;
            _getFirstHmiObjectItem = null;
            _getNextHmiObjectItem = null;
        }

        /// <summary>
        /// Initiates the object items with the specific function group.
        /// </summary>
        /// <param name="functionGroup">
        /// The function group.
        /// </param>
        /// <returns>
        /// True, if the object items were successfully initiated, false if an error occurred.
        /// </returns>
        protected override bool InitObjectItems(EFunctionsGroups functionGroup)
        {
            if (!base.InitObjectItems(functionGroup))
            {
                return false;
            }

            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                _numberOfHmiDevicesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_QUANTITY);
                _getFirstHmiObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_GET_FIRST);
                _getNextHmiObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.HMI_INFORMATION_GET_NEXT);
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

        private bool WriteHmiIdentifier(ushort hmiId, byte callerId)
        {
            WriteValue(HmiIdentifierObjectItem, hmiId, callerId);
            return true;
        }

        private IHmiInformationData GetFirstHmiInformation(byte callerId)
        {
            ushort value = 0;

            try
            {
                ReadValue(_getFirstHmiObjectItem, ref value, callerId);
                if (value == 0)
                {
                    return null;
                }

                return ReadHmiInformation(callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return null at exit
            }

            return null;
        }

        private IHmiInformationData GetNextHmiInformation(byte callerId)
        {
            ushort value = 0;

            try
            {
                ReadValue(_getNextHmiObjectItem, ref value, callerId);
                if (value == 0)
                {
                    return null;
                }

                return ReadHmiInformation(callerId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return null at exit
            }

            return null;
        }

        private IHmiInformationData ReadHmiInformation(byte callerId)
        {
            try
            {
                var hmiType = ReadHmiType(callerId);
                var macAddress = ReadMacAddress(callerId);
                var firmwareVersion = ReadFirmwareVersion(callerId);
                var ipv6Address = ReadIpv6Address(callerId);
                var ipv4Address = ReadIpv4Address(callerId);
                var subnetMask = ReadSubnetMask(callerId);
                var dhcpEnabled = ReadDhcpEnabled(callerId);
                var hmiId = ReadHmiIdentifier(callerId);

                return new HmiInformationData(hmiType, macAddress, firmwareVersion, ipv6Address, ipv4Address, subnetMask, dhcpEnabled, hmiId);
            }
            catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnknowdId)
            {
                // ignore, will return null at exit
            }

            return null;
        }
        #endregion
    }
}
