using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Provides functionality to access firmware versions of a system; also see <see cref="ISystemFirmwareVersionsOverview"/>.
    /// </summary>
    public sealed class SystemFirmwareVersions : FirmwareVersionsOverview, ISystemFirmwareVersionsOverview
    {
        #region Fields
        private IDeviceObjectItem _lowerMostObjectDirectoryVersion;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemFirmwareVersions"/>.
        /// </summary>
        /// <param name="valueItemHelper">Interface to systems value item helper and cache.</param>
        /// <param name="topConIo">Provides TopCon device IO functionality.</param>
        /// <param name="system">The system. Must not be <see langword="null"/>.</param>
        public SystemFirmwareVersions(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            base(valueItemHelper, topConIo, system)
        {
            // Initialization happens in the constructor. A failure is logged and leaves the
            // version object item null.
            InitObjectItems();
        }
        #endregion
        #region ISystemFirmwareVersionsOverview
        /// <inheritdoc cref="ISystemFirmwareVersionsOverview.GetControllerBoardLowerMostObjectDirectoryVersion"/>
        public Version GetControllerBoardLowerMostObjectDirectoryVersion(byte callerId)
        {
            // The version is read with caller ID 0, not with the callerId passed in.
            return ReadVersion(_lowerMostObjectDirectoryVersion, 0);
        }
        #endregion

        #region Object Items
        /// <inheritdoc cref="FirmwareVersionsOverview.InitObjectItems()"/>
        public override bool InitObjectItems()
        {
            // Get the object item repository instance. 
            var objItemRepository = DeviceObjectItemRepository.Instance;
            // Only initialize the ControllerBoard Firmware object items now.
            var objectGroup = EFunctionsGroups.CONTROLLER_BOARD_FIRMWARE;
            Exception error = null;
            try
            {
                // If the base items of CONTROLLER_BOARD_FIRMWARE fail, they are reset, but the
                // lookup below still runs and its result alone decides the return value.
                if (!InitObjectItems(objectGroup)) 
                {
                    ResetObjectItems();
                }
                _lowerMostObjectDirectoryVersion = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_CONTROLLER_BOARD_FIRMWARE_LOWER_MOST_OD_VERSION);
            }
            catch (ArgumentException argEx)
            {
                error = argEx;
            }
            catch (ValueItemException vieEx)
            {
                error = vieEx;
            }

            // Only lookup exceptions reach this point. They are logged before everything is reset
            // and false is returned.
            if (error != null)
            {
                Logger.LogError("Firmware object initialization failed.", error);
                ResetObjectItems();
                return false;
            }

            return true;
        }
        /// <inheritdoc cref="FirmwareVersionsOverview.ResetObjectItems()"/>
        public override void ResetObjectItems()
        {
            // The base items are cleared together with this class's field, so a failed
            // initialization leaves no stale mapping.
            base.ResetObjectItems();
            _lowerMostObjectDirectoryVersion = null;
        }
        #endregion
    }
}
