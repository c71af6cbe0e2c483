using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.Common.DeviceControl.ValueItems.ValueItemFactory;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// This class provides access to the multi unit system configuration for query users.
    /// </summary>
    public sealed class MultiUnitSystemConfigurationQuery : MultiUnitSystemConfigurationBase, IMultiUnitSystemConfigurationQuery
    {
        #region monitoring
        private IDeviceObjectItem _detectedDevicesObjectItem;

        #region properties
        #endregion
        #endregion

        #region construction / de-construction
        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        public MultiUnitSystemConfigurationQuery(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(
                valueItemFactory,
                valueItemHelper,
                topConIo,
                system)
        {
            InitObjectItems();
        }
        #endregion

        #region public api
        /// <summary>
        /// This method returns the number of devices which are detected. Whereby the detected devices are all devices with unique
        /// device id and board id.
        /// </summary>
        /// <remarks>
        /// This functionality has to be enabled first.
        /// 
        /// Note that the detection of the devices depends on the application you are using.
        /// E.g. if you execute wave generator functionality within your PSX there is no need to enable the detection functionality of the PSX device.
        /// If you want to get the number of devices in the communication bus (CAN) you have to enable the device detection functionality first.
        /// </remarks>
        /// <param name="callerId">The caller id as information for application access level check.</param>
        /// <returns>The number of devices which can be detected.</returns>
        public ushort GetNumberOfDetectedDevices(byte callerId)
        {
            ushort result = 0;
            // If initialization failed, this item is null, and the read runs against a null item.
            ReadValue(_detectedDevicesObjectItem, ref result, callerId);
            return result;
        }

        /// <summary>
        /// Returns the value item for the read actual number of detected devices function.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller id as information for application access level check.</param>
        /// <returns>The value item instance if successful, otherwise null.</returns>
        public ValueItem GetNumberOfDetectedDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_detectedDevicesObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Initializes this instance with functions group dependent information.
        /// </summary>
        public override bool InitObjectItems()
        {
            // The query group is used here, so the shared items resolve under
            // MultiUnitSystemConfigurationQuery rather than under the writable group.
            return InitObjectItems(EFunctionsGroups.MultiUnitSystemConfigurationQuery);
        }
        #endregion

        #region implementation detail
        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // The base items are reset too, because the query object is only usable when all of
            // its items are resolved.
            base.ResetObjectItems();
            _detectedDevicesObjectItem = null;
        }

        /// <inheritdoc />
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // The base lookups must succeed first. On base failure the base has already reset its
            // items, so this method returns without looking up the detected-devices item.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            DeviceObjectItemRepository deviceObjectItemRepo = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                _detectedDevicesObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MultiUnitSystemConfigurationNumberOfDetectedDevices);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // A failure here also clears the base items that resolved, which keeps the
                // all-or-nothing state.
                ResetObjectItems();
                return false;
            }

            return true;
        }
        #endregion
    }
}
