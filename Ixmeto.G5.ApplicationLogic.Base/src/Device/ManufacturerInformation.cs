/*
 * Exposes a G5 device's manufacturer data (device name, hardware build version and software build
 * version) as strings read through the DataExchange base with the ITopConIo passed in.
 * Construction resolves one object item per value from the shared DeviceObjectItemRepository for
 * the device type. Each getter then passes its item to the inherited ReadValue. A failed lookup
 * clears all three items.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Class that represents the group "ManufacturerInformation" of the G5 <see cref="IDevice"/> that implements the interface <see cref="IManufacturerInformation"/>.
    /// </summary>
    public sealed class ManufacturerInformation : DataExchange, IManufacturerInformation
    {
        /// <summary>
        /// Object directory entries resolved by InitObjectItems; null before a successful lookup or
        /// after ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _deviceNameObjectItem;
        private IDeviceObjectItem _hardwareVersionbjectItem;
        private IDeviceObjectItem _softwareVersionObjectItem;

        /// <summary>
        /// Takes the addressing values already resolved, so the public constructor can derive them
        /// from an IDevice; the base is set up first, so DeviceType is available when
        /// InitObjectItems runs below.
        /// </summary>
        private ManufacturerInformation(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId) : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The boolean result is discarded: on a failed lookup the object is still built, with
            // all three items left null.
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerInformation"/> class.
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public ManufacturerInformation(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <inheritdoc/>
        public string GetManufacturerDeviceName(byte callerId = 0)
        {
            // String.Empty is the value returned if ReadValue leaves the reference untouched; the
            // other two getters follow the same pattern.
            string deviceName = String.Empty;
            ReadValue(_deviceNameObjectItem, ref deviceName, callerId);
            return deviceName;
        }

        /// <inheritdoc/>
        public string GetManufacturerHardwareVersion(byte callerId = 0)
        {
            string hardwareVersion = String.Empty;
            ReadValue(_hardwareVersionbjectItem, ref hardwareVersion, callerId);
            return hardwareVersion;
        }

        /// <inheritdoc/>
        public string GetManufacturerSoftwareVersion(byte callerId = 0)
        {
            string softwareVersion = String.Empty;
            ReadValue(_softwareVersionObjectItem, ref softwareVersion, callerId);
            return softwareVersion;
        }

        /// <inheritdoc/>
        public override Boolean InitObjectItems()
        {
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;

            // The exception is only captured so the cleanup below runs once for both caught types;
            // exceptions of any other type propagate to the caller without a reset.
            Exception exception = null;

            try
            {
                _deviceNameObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.Device_Name, EFunctionObject.Device_Name_Device_Name);
                _hardwareVersionbjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.Hardware_Build_Version, EFunctionObject.Hardware_Build_Version_Hardware_Build_Version);
                _softwareVersionObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.Software_Build_Version, EFunctionObject.Software_Build_Version_Software_Build_Version);
            }
            catch (ArgumentException ex) { exception = ex; }
            catch (ValueItemException ex) { exception = ex; }

            if (exception != null)
            {
                // Clears every item, including those resolved before the failing lookup, so no
                // partly filled set remains.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <inheritdoc/>
        public override void ResetObjectItems()
        {
            _deviceNameObjectItem = null;
            _hardwareVersionbjectItem = null;
            _softwareVersionObjectItem = null;
        }
    }
}
