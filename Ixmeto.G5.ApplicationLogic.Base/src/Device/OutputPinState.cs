using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Represents the digital outputs (source output state) for a dedicated device.
    /// </summary>
    public sealed class OutputPinState : DataMonitoring, IOutputPinState
    {
        private OutputPinState(
            ValueItemFactoryBase valueItemFactory,
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The DigitalIOStatus group is fixed, so initialization depends only on the device
            // type.
            InitObjectItems();
        }

        /// <summary>
        /// Creates and initializes a digital outputs class for the given device.
        /// </summary>
        public OutputPinState(
            ValueItemFactoryBase valueItemFactory, 
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, 
                device.G5DeviceType, device.DeviceId, 
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Gets a value item for the corresponding digital output signal.
        /// </summary>
        /// <param name="updateFrequency">Update frequency of the value item.</param>
        /// <returns>Returns a value item that accesses the digital output.</returns>
        /// <exception cref="ArgumentException">Thrown if the digital output is not supported or the cyclic list of TopCon is full.</exception>
        public ValueItem GetDigitalOutputPinStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Return type is non-nullable while the item may be null after a failed
            // initialization.
            return GetValueItem(_digitalOutputsState, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the digital output pin state bitmask. The data of the bitmask differs depending on the <see cref="G5DeviceType"/>.
        /// </summary>
        /// <returns>The state of the digital outputs.</returns>
        public DigitalOutputMask GetDigitalOutputPinStateMask(byte callerId)
        {
            uint stateMask = 0;
            ReadValue(_digitalOutputsState, ref stateMask, callerId);
            // Only the low 25 bits are valid; a value with any higher bit set, e.g. 0x02000000, is
            // treated as invalid and reported as None.
            if ((stateMask & 0x01FFFFFF) != stateMask)
            {
                return DigitalOutputMask.None;
            }
            // The mask meaning depends on the device type, as the summary states.
            return (DigitalOutputMask)stateMask;
        }

        /// <summary>
        /// Initializes the object items.
        /// </summary>
        /// <returns>true if the initialization succeeded, otherwise false.</returns>
        public override bool InitObjectItems()
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            const EFunctionsGroups functionsGroup = EFunctionsGroups.DigitalIOStatus;
            Exception? exception = null;

            try
            {
                // Clears the item before the lookup so a failed lookup never leaves a stale item
                // from an earlier call.
                ResetObjectItems();
                _digitalOutputsState = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DOA);
            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }

            if (exception != null)
            {
                // Repeats the reset so the item stays null after a failed lookup.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets all cached device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            _digitalOutputsState = null;
        }

        #region ObjectItems

        private IDeviceObjectItem? _digitalOutputsState;

        #endregion

    }
}
