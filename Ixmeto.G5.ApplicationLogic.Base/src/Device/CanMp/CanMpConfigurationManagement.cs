/*
 * Manages stored configurations on a CanMp device through object items resolved from
 * DeviceObjectItemRepository at construction. It counts the stored configurations, reads the
 * current configuration's id, name and timestamp, stores a given id and name, and deletes by id.
 * Storing is a three-step sequence: the id and name objects are written first, and then a 1 is
 * written to the store object. Reads and writes go through the inherited ReadValue, WriteValue and
 * ReadData. A failed lookup clears every object item.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public class CanMpConfigurationManagement : DataMonitoring, ICanMpConfigurationManagement, ICanMpConfigurationManagementMonitoring
    {
        /// <summary>
        /// Byte count requested from the timestamp object; it matches the eight bytes that
        /// BitConverter.ToUInt64 consumes.
        /// </summary>
        private const int TimeStampDataSize = 8;

        /// <summary>
        /// Object items set by InitObjectItems; all are null after a failed resolution or after
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _configurationIdObjectItem;
        private IDeviceObjectItem _configurationNameObjectItem;
        private IDeviceObjectItem _configurationTimeStampObjectItem;
        private IDeviceObjectItem _storeConfigurationObjectItem;
        private IDeviceObjectItem _autoLoadConfigurationIdObjectItem;
        private IDeviceObjectItem _deleteConfigurationObjectItem;
        private IDeviceObjectItem _loadConfigurationObjectItem;
        private IDeviceObjectItem _firstHeaderObjectItem;
        private IDeviceObjectItem _nextHeaderObjectItem;
        private IDeviceObjectItem _numberOfConfigurationsObjectItem;
        private IDeviceObjectItem _maximumHeaderSizeObjectItem;

        /// <summary>
        /// Resolves the object items immediately; the bool result of InitObjectItems is ignored
        /// here, so a failed lookup leaves every field null.
        /// </summary>
        private CanMpConfigurationManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// The board id falls back to TopCon5Io.LocalBoardId when the device reports no controller
        /// board.
        /// </summary>
        public CanMpConfigurationManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        public ICanMpConfigurationInformation GetActualConfiguration(byte callerId)
        {
            // With zero stored configurations, nothing else is read and the method returns null,
            // so callers must handle a null result.
            if (GetNumberOfConfigurations(callerId) > 0)
            {
                // Read in the order id, name, timestamp; each is a separate device access.
                Int16 id = GetActualConfigurationId(callerId);
                string name = GetActualConfigurationName(callerId);
                ulong timeStamp = 0;

                // A device that answers the timestamp read with ETalkResultUnsupportedId still
                // yields a result, with a timestamp of 0; any other ValueItemException from this
                // read propagates.
                try
                {
                    timeStamp = GetActualConfigurationTimeStamp(callerId);
                }
                catch (ValueItemException e) when (e.Result == CommResultT.ETalkResultUnsupportedId)
                {
                    // not implemented, ignore..
                }

                // The signed id is reinterpreted as unsigned, so an id read as -1 becomes 65535.
                return new CanMpConfigurationInformation((UInt16)id, name, timeStamp);
            }

            return null;
        }

        public UInt32 GetNumberOfConfigurations(byte callerId)
        {
            UInt32 retVal = 0;
            ReadValue(_numberOfConfigurationsObjectItem, ref retVal, callerId);

            return retVal;
        }

        public void StoreConfiguration(UInt16 id, string name, byte callerId)
        {
            // The UInt16 id is narrowed to Int16 with its bits kept: 40000 is written as -25536
            // and reads back as 40000 after the cast in GetActualConfiguration.
            SetActualConfigurationId((Int16)id, callerId);
            SetActualConfigurationName(name, callerId);
            // Writing 1 to the store object comes last, so the id and name written just before are
            // in place when the store is requested.
            WriteValue(_storeConfigurationObjectItem, (UInt32)1, callerId);
        }

        public void DeleteConfiguration(UInt16 id, byte callerId)
        {
            // The id is widened to UInt32 and written to the delete object; no check against
            // GetNumberOfConfigurations is made first.
            WriteValue(_deleteConfigurationObjectItem, (UInt32)id, callerId);
        }

        public ValueItem GetActualConfigurationIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_configurationIdObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNumberOfConfigurationsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_numberOfConfigurationsObjectItem, updateFrequency, callerId);
        }

        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.CanMpConfigurationManagement;

            Exception exceptionOccurred = null;
            try
            {
                ResetObjectItems();

                _configurationIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementConfigurationId);
                _configurationNameObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementConfigurationName);
                _configurationTimeStampObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementConfigurationTimeStamp);
                _storeConfigurationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementStoreConfiguration);
                _autoLoadConfigurationIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementAutoLoadConfigurationId);
                _deleteConfigurationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementDeleteConfigurationId);
                _loadConfigurationObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementLoadConfigurationId);
                _firstHeaderObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementFirstHeader);
                _nextHeaderObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementNextHeader);
                _numberOfConfigurationsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementNumberOfConfigurations);
                _maximumHeaderSizeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CanMpConfigurationManagementMaximumHeaderSize);
            }
            catch (ArgumentException argEx)
            {
                exceptionOccurred = argEx;
            }
            catch (ValueItemException valueEx)
            {
                exceptionOccurred = valueEx;
            }

            if (exceptionOccurred != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            _configurationIdObjectItem = null;
            _configurationNameObjectItem = null;
            _configurationTimeStampObjectItem = null;
            _storeConfigurationObjectItem = null;
            _autoLoadConfigurationIdObjectItem = null;
            _deleteConfigurationObjectItem = null;
            _loadConfigurationObjectItem = null;
            _firstHeaderObjectItem = null;
            _nextHeaderObjectItem = null;
            _numberOfConfigurationsObjectItem = null;
            _maximumHeaderSizeObjectItem = null;
        }

        private Int16 GetActualConfigurationId(byte callerId)
        {
            // Starts at -1, so if ReadValue leaves it untouched the method reports -1, which
            // GetActualConfiguration turns into 65535.
            Int16 retVal = -1;
            ReadValue(_configurationIdObjectItem, ref retVal, callerId);

            return retVal;
        }

        private string GetActualConfigurationName(byte callerId)
        {
            string retVal = string.Empty;
            ReadValue(_configurationNameObjectItem, ref retVal, callerId);

            // Returns string.Empty if ReadValue leaves the initial value untouched.
            return retVal; ;
        }

        private void SetActualConfigurationName(string name, byte callerId)
        {
            WriteValue(_configurationNameObjectItem, name, callerId);
        }

        private ulong GetActualConfigurationTimeStamp(byte callerId)
        {
            ulong retVal = 0;
            // Requests exactly TimeStampDataSize bytes from the timestamp object.
            byte[] timeStampData = ReadData(_configurationTimeStampObjectItem, TimeStampDataSize, callerId);

            // A null or wrongly sized buffer leaves the result at 0 instead of throwing.
            if (timeStampData != null && timeStampData.Length == TimeStampDataSize)
            {
                // BitConverter uses the host's byte order, so on a little-endian machine the first
                // byte is the least significant.
                retVal = BitConverter.ToUInt64(timeStampData, 0);
            }

            return retVal;
        }

        private void SetActualConfigurationId(Int16 id, byte callerId)
        {
            WriteValue(_configurationIdObjectItem, id, callerId);
        }
    }
}
