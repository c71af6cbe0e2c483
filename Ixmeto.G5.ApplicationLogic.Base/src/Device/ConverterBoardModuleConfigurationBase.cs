using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>ConverterBoardModuleConfigurationBase</c> is the base class for command interfaces for the converter
    /// board module configuration. Classes derived from this class implement a command interface for the converter
    /// board module configuration. You can only get an instance of a type implementing
    /// <c>IConverterBoardModuleConfiguration</c> from the <c>IDeviceCommandFactory</c> of a device supporting
    /// <c>IDeviceControl</c>. A few members may not be supported e.g. for a specific device ID.
    /// <br/>
    /// This object is used to configure the converter board module resulting in for example parallel and/or serial
    /// circuitry. This should be done while there is no output voltage present. It is also necessary if you want to
    /// use the device 2 channel matrix converter output stage to generate an output where one output terminal
    /// (DC+, DC-, or mid-point) is referenced to ground.
    /// </summary>
    public abstract class ConverterBoardModuleConfigurationBase : DataExchange
    {
        /// <summary>
        /// The three items are set together by InitObjectItems(group), and all are null after a
        /// failed lookup or a reset.
        /// </summary>
        protected IDeviceObjectItem
            MatrixMidpointConnectionObjectItem;

        protected IDeviceObjectItem
            ParallelModulesObjectItem;

        protected IDeviceObjectItem
            SerialModulesObjectItem;

        /// <summary>
        /// Initializes a new instance of the ConverterBoardModuleConfigurationBase class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="deviceType">The attached device type controlled by this instance.</param>
        /// <param name="deviceId">The attached device instance controlled by this instance.</param>
        /// <param name="boardId">The ID of the G5 slave board within the G5 device, e.g. +controller board of a device.</param> 
        private ConverterBoardModuleConfigurationBase(IValueItemHelper valueItemHelper, ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConverterBoardModuleConfigurationBase class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        protected ConverterBoardModuleConfigurationBase(IValueItemHelper valueItemHelper, ITopConIo topConIo,
            IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <inheritdoc />
        public abstract override bool InitObjectItems();

        #region IConverterBoardModuleConfigurationQueryCommand

        /// <inheritdoc />
        public ushort GetNumberOfParallelModules(byte callerId)
        {
            // Stays 0 if the read leaves the variable unchanged.
            var ret = default(ushort);
            ReadValue(ParallelModulesObjectItem, ref ret, callerId);
            return ret;
        }

        /// <inheritdoc />
        public ushort GetNumberOfSerialModules(byte callerId)
        {
            var ret = default(ushort);
            ReadValue(SerialModulesObjectItem, ref ret, callerId);
            return ret;
        }

        /// <inheritdoc />
        public bool IsMatrixMidpointConnectionEnabled(byte callerId)
        {
            var enable = default(ushort);
            ReadValue(MatrixMidpointConnectionObjectItem, ref enable, callerId);
            // Only exactly 1 counts as enabled. Any other value reads as disabled.
            return enable == 1;
        }

        #endregion

        /// <inheritdoc />
        public sealed override void ResetObjectItems()
        {
            // Sealed, so a derived class cannot override this and leave a stale item behind after
            // a failed lookup.
            MatrixMidpointConnectionObjectItem = null;
            ParallelModulesObjectItem = null;
            SerialModulesObjectItem = null;
        }

        /// <summary>
        /// Helper function to get object items.
        /// </summary>
        /// <param name="functionsGroup">The object group to get the object items from, e.g. Configuration.</param>
        /// <returns>True if the object items were successfully retrieved, false otherwise.</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                // The lookups run in this order. A failure at any of them clears all three fields,
                // so callers never see a partial set.
                MatrixMidpointConnectionObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.MatrixMidpointConnection);
                ParallelModulesObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.ParallelModules);
                SerialModulesObjectItem =
                    deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                        EFunctionObject.SerialModules);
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
    }
}
