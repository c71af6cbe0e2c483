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
    /// Provides device functionality for the fan control of a system; also see <see cref="IFanControl"/>.
    /// </summary>
    public sealed class SystemFanControl : DataMonitoring, IFanControl
    {
        #region Fields
        private IDeviceObjectItem _actualTemperatureInputAllFansObjectItem;
        #endregion

        #region Constructors

        /// <summary>
        /// The private constructor binds this instance to the local device and board IDs of
        /// TopCon5Io. The public overload does not take a device or board ID from the system.
        /// </summary>
        private SystemFanControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
            G5DeviceType deviceType, ushort deviceId, ushort boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The item is resolved at construction time. If that fails, the field stays null.
            InitObjectItems();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemFanControl"/>.
        /// </summary>
        /// <param name="valueItemFactory">Factory used to create value items for monitoring.</param>
        /// <param name="valueItemHelper">Interface to systems value item helper and cache.</param>
        /// <param name="topConIo">Provides TopCon device IO functionality.</param>
        /// <param name="system">The system. Must not be <see langword="null"/>.</param>
        public SystemFanControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }
        #endregion

        #region IFanControl

        /// <inheritdoc cref="IFanControlMonitoring.GetTemperatureInputAllFans"/>
        public float GetTemperatureInputAllFans(byte callerId)
        {
            // If the read does not assign the value, 0.0f is returned, which cannot be told apart
            // from a reading of zero.
            float value = 0.0f;
            ReadValue(_actualTemperatureInputAllFansObjectItem, ref value, callerId);
            return value;
        }

        /// <inheritdoc cref="IFanControlMonitoring.GetTemperatureInputAllFansValueItem"/>
        public ValueItem GetTemperatureInputAllFansValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actualTemperatureInputAllFansObjectItem, updateFrequency, callerId);
        }

        #endregion

        #region Object Items
        /// <inheritdoc cref="DataMonitoring.InitObjectItems()"/>
        public override bool InitObjectItems()
        {
            // Get the object item repository instance. 
            DeviceObjectItemRepository objItemRepository = DeviceObjectItemRepository.Instance;
            // Only the SystemFanControl group is used. Unlike the control-value classes, no base
            // group is initialized first.
            var objectGroup = EFunctionsGroups.SystemFanControl;

            Exception error = null;
            try
            {
                _actualTemperatureInputAllFansObjectItem = objItemRepository.GetDeviceObjectItem(DeviceType, objectGroup, EFunctionObject.FOB_SYSTEM_FAN_CONTROL_ACTUAL_TEMPERATURE_INPUT_ALL_FANS);
            }
            catch (ArgumentException argEx)
            {
                error = argEx;
            }
            catch (ValueItemException vieEx)
            {
                error = vieEx;
            }
            // After any lookup failure the item is cleared and false is returned, so callers can
            // try InitObjectItems again.
            if (error != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }
        /// <inheritdoc cref="DataMonitoring.ResetObjectItems()"/>
        public override void ResetObjectItems()
        {
            // Only this class's field is cleared here. The base ResetObjectItems is not called.
            _actualTemperatureInputAllFansObjectItem = null;
        }
        #endregion
    }
}
