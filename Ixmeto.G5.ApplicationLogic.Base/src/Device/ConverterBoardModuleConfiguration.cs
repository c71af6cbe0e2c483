using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// <c>IConverterBoardModuleConfiguration</c> implements a command interface for the converter board module
    /// configuration. You can only get an instance of a type implementing <c>IConverterBoardModuleConfiguration</c>
    /// from the <c>IDeviceCommandFactory</c> of a device supporting <c>IDeviceControl</c>. A few members may not be
    /// supported e.g. for a specific device ID.
    /// <br/>
    /// This object is used to configure the converter board module resulting in for example parallel and/or serial
    /// circuitry. This should be done while there is no output voltage present. It is also necessary if you want to
    /// use the device 2 channel matrix converter output stage to generate an output where one output terminal
    /// (DC+, DC-, or mid-point) is referenced to ground.
    /// </summary>
    public sealed class ConverterBoardModuleConfiguration : ConverterBoardModuleConfigurationBase,
        IConverterBoardModuleConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the ConverterBoardModuleConfiguration class.
        /// </summary>
        /// <param name="valueItemHelper">The helper to instantly read and write I/O data objects (ValueItems).</param>
        /// <param name="topConIo">The source and destination of I/O data objects (ValueItems).</param>
        /// <param name="device">Reference to the device/interface controlled by this instance.</param>
        public ConverterBoardModuleConfiguration(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : base(valueItemHelper, topConIo, device)
        {
            // Resolves the three object items for the configuration group. If a lookup fails, all
            // three stay null.
            InitObjectItems();
        }

        #region IConverterBoardModuleConfigurationCommand

        /// <inheritdoc />
        public bool SetNumberOfParallelModules(ushort nModules, byte callerId)
        {
            // The count goes to the device unchanged, with no range check here.
            WriteValue(ParallelModulesObjectItem, nModules, callerId);
            return true;
        }

        /// <inheritdoc />
        public bool SetNumberOfSerialModules(ushort nModules, byte callerId)
        {
            WriteValue(SerialModulesObjectItem, nModules, callerId);
            return true;
        }

        /// <inheritdoc />
        public bool EnableMatrixMidpointConnection(byte callerId)
        {
            // Both public members route through one private writer so the 1/0 encoding lives in
            // one place.
            return EnableMatrixMidpointConnection(true, callerId);
        }

        /// <inheritdoc />
        public bool DisableMatrixMidpointConnection(byte callerId)
        {
            return EnableMatrixMidpointConnection(false, callerId);
        }

        #endregion

        /// <inheritdoc />
        public sealed override bool InitObjectItems()
        {
            // Uses the configuration group, not the query group, so the items for writing can map
            // to different device objects than those used by
            // ConverterBoardModuleConfigurationQuery.
            const EFunctionsGroups functionsGroup = EFunctionsGroups.ConverterBoardModuleConfiguration;
            return InitObjectItems(functionsGroup);
        }

        private bool EnableMatrixMidpointConnection(bool enable, byte callerId)
        {
            // The device encodes enabled as 1 and disabled as 0.
            var enableU = (ushort)(enable ? 1 : 0);
            WriteValue(MatrixMidpointConnectionObjectItem, enableU, callerId);
            return true;
        }
    }
}
