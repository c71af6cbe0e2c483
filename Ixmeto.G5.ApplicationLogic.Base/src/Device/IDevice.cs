/*
 * Defines the contract through which application logic reaches a G5 device, on top of the shared
 * ICommonDevice base. The members fall into three groups: building the board topology and looking
 * up boards, a change event with no arguments, and read-only properties for each feature area.
 * Many features come as a pair of properties, the plain interface and its Monitoring counterpart,
 * though some have only one side. The interface sets no order of calls, and nothing here ties the
 * board lookups to the success result of InitDeviceTopology.
 */
using Ixmeto.Common.DeviceControl.Device;


namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Raised through IDevice.OnDeviceChanged; it carries no arguments, so handlers must query the
    /// device again.
    /// </summary>
    public delegate void DeviceChangedDelegate();

    /// <summary>
    /// Root of the device model. It gives board access and one property per feature area, most
    /// paired with a Monitoring counterpart that provides value items.
    /// </summary>
    public interface IDevice : ICommonDevice
    {
        /// <summary>
        /// Builds the board topology; the result tells whether this succeeded.
        /// </summary>
        bool InitDeviceTopology();
        /// <summary>
        /// Returns the base IBoard type, unlike the two lookups below, which return the controller
        /// and converter board types.
        /// </summary>
        Board.IBoard GetConnectedBoard();
        Board.ControllerBoard.IControllerBoard GetControllerBoard();
        /// <summary>
        /// Returns the converter board with the given board id.
        /// </summary>
        Board.ConverterBoard.IConverterBoard GetConverterBoard(ushort boardId); 
        /// <summary>
        /// Returns every converter board at once, while GetConverterBoard picks one by its ushort
        /// id. The global:: prefix makes the name resolve from the root namespace, so a nested
        /// namespace called System cannot shadow it.
        /// </summary>
        global::System.Collections.Generic.IList<Board.ConverterBoard.IConverterBoard> GetConverterBoards();
        
        /// <summary>
        /// Raised when the device changes.
        /// </summary>
        event DeviceChangedDelegate OnDeviceChanged;

        /// <summary>
        /// All feature properties are get-only, so callers cannot replace a feature object through
        /// this interface. How long each object lives and whether it is shared is left to the
        /// implementation.
        /// </summary>
        IDeviceState DeviceState { get; }
        IDeviceStateMonitoring DeviceStateMonitoring { get; }
        /// <summary>
        /// Commands, Ethernet settings and manufacturer information appear here without a
        /// Monitoring counterpart.
        /// </summary>
        ICommands DeviceCommands { get; }
        IActualDeviceControlValues ActualControlValues { get; }
        IActualDeviceControlValuesMonitoring ActualControlValuesMonitoring { get; }
        IEthernetSettings EthernetSettings { get; }
        IManualControl ManualControl { get; }
        IManualControlMonitoring ManualControlMonitoring { get; }
        IAnalogInputs AnalogInputs { get; }
        IAnalogInputsMonitoring AnalogInputsMonitoring { get; }
        IAnalogOutputs AnalogOutputs { get; }
        IAnalogOutputsMonitoring AnalogOutputsMonitoring { get; }
        IDigitalInputs DigitalInputs { get; }
        IDigitalInputsMonitoring DigitalInputsMonitoring { get; }
        IDigitalOutputs DigitalOutputs { get; }
        IDigitalOutputsMonitoring DigitalOutputsMonitoring { get; }
        IRelayOutputs RelayOutputs { get; }
        IRelayOutputsMonitoring RelayOutputsMonitoring { get; }
        IInputPinState InputPinState { get; }
        IInputPinStateMonitoring InputPinStateMonitoring { get; }
        IOutputPinState OutputPinState { get; }
        IOutputPinStateMonitoring OutputPinStateMonitoring { get; }
        /// <summary>
        /// Temperature is exposed only through its Monitoring interface, with no plain control
        /// interface beside it.
        /// </summary>
        IDeviceTemperatureMonitoring DeviceTemperatureMonitoring { get; }
        IDeviceFanControl DeviceFanControl { get; }
        IDeviceFanControlMonitoring DeviceFanControlMonitoring { get; }
        /// <summary>
        /// Water valve control is also exposed only on the Monitoring side.
        /// </summary>
        IWaterValveControlMonitoring WaterValveControlMonitoring { get; }
        IDeviceTypePlate DeviceTypePlate { get; }
        IDeviceTypePlateMonitoring DeviceTypePlateMonitoring { get; }
        IManufacturerInformation ManufacturerInformation { get; }
        IUsbSettings UsbSettings { get; }
        IUsbSettingsMonitoring UsbSettingsMonitoring { get; }
        IRealTimeClock RealTimeClock { get; }
        IRealTimeClockMonitoring RealTimeClockMonitoring { get; }
        /// <summary>
        /// The query and the configuration for multi-unit setups are separate interfaces, and each
        /// has its own Monitoring pair.
        /// </summary>
        IMultiUnitDeviceConfigurationQuery MultiUnitDeviceConfigurationQuery { get; }
        IMultiUnitDeviceConfigurationQueryMonitoring MultiUnitDeviceConfigurationQueryMonitoring { get; }
        IMultiUnitDeviceConfiguration MultiUnitDeviceConfiguration { get; }
        IMultiUnitDeviceConfigurationMonitoring MultiUnitDeviceConfigurationMonitoring { get; }
        IModuleOverview ModuleOverview { get; }
        IModuleOverviewMonitoring ModuleOverviewMonitoring { get; }
        /// <summary>
        /// The converter board module configuration and its query have no Monitoring pair, unlike
        /// the multi-unit pair above.
        /// </summary>
        IConverterBoardModuleConfiguration ConverterBoardModuleConfiguration { get; }
        IConverterBoardModuleConfigurationQuery ConverterBoardModuleConfigurationQuery { get; }
        ILicensing Licensing { get; }
        IUserLevelManagement UserLevelManagement { get; }
        IUserLevelManagementMonitoring UserLevelManagementMonitoring { get; }
        ITimeStamp TimeStamp { get; }
        ITimeStampMonitoring TimeStampMonitoring { get; }
        IFirmwareVersionsOverview FirmwareVersionsOverview { get; }
        IOptionCardInformationProvider OptionCardInformationProvider { get; }
        IDeviceReversePolarityProtection DeviceReversePolarityProtection { get; }
        IDeviceReversePolarityProtectionMonitoring DeviceReversePolarityProtectionMonitoring { get; }
        IParameterSetDirectory ParameterSetDirectory { get; }
        IParameterSetDirectoryMonitoring ParameterSetDirectoryMonitoring { get; }
        IParameterSetManagement ParameterSetManagement { get; }
        IParameterSetManagementMonitoring ParameterSetManagementMonitoring { get; }
        IParameterManagement ParameterManagement { get; }
        /// <summary>
        /// Function assignments and ranges for the analog pins are exposed without Monitoring
        /// interfaces.
        /// </summary>
        IAnalogInputFunctions AnalogInputFunctions { get; }
        IAnalogOutputFunctions AnalogOutputFunctions { get; }
        IAnalogInputRanges AnalogInputRanges { get; }
        IAnalogOutputRanges AnalogOutputRanges { get; }
        /// <summary>
        /// One modulation instance per reference quantity, matching the modulation values of
        /// AnalogInputFunction.
        /// </summary>
        IAnalogInputReferenceModulation AnalogInputVoltageReferenceModulation { get; }
        /// <summary>
        /// Each of the four reference quantities, voltage, current, power and load resistance,
        /// pairs the same two interface types, so code written against one instance works for all
        /// four.
        /// </summary>
        IAnalogInputReferenceModulationMonitoring AnalogInputVoltageReferenceModulationMonitoring { get; }
        IAnalogInputReferenceModulation AnalogInputCurrentReferenceModulation { get; }
        IAnalogInputReferenceModulationMonitoring AnalogInputCurrentReferenceModulationMonitoring { get; }
        IAnalogInputReferenceModulation AnalogInputPowerReferenceModulation { get; }
        IAnalogInputReferenceModulationMonitoring AnalogInputPowerReferenceModulationMonitoring { get; }
        IAnalogInputReferenceModulation AnalogInputLoadResistanceReferenceModulation { get; }
        IAnalogInputReferenceModulationMonitoring AnalogInputLoadResistanceReferenceModulationMonitoring { get; }
        /// <summary>
        /// Digital input and output functions use separate interfaces, unlike the relay outputs
        /// below.
        /// </summary>
        IDigitalInputFunctions DigitalInputFunctions { get; }
        IDigitalOutputFunctions DigitalOutputFunctions { get; }
        /// <summary>
        /// Relay outputs share the IDigitalOutputFunctions contract with the digital outputs.
        /// </summary>
        IDigitalOutputFunctions DigitalRelayOutputFunctions { get; }
        /// <summary>
        /// Hardware identification is paired with its Monitoring interface, while the HMI
        /// information and configuration that follow are not.
        /// </summary>
        IDeviceHardwareIdentification DeviceHardwareIdentification { get; }
        IDeviceHardwareIdentificationMonitoring DeviceHardwareIdentificationMonitoring { get; }
        IHmiInformation HmiInformation { get; }
        IHmiConfiguration HmiConfiguration { get; }
        /// <summary>
        /// Crash record event lists have no Monitoring counterpart.
        /// </summary>
        ICrashRecordEventLists CrashRecordEventLists { get; }
        /// <summary>
        /// The AC grid and CanMp types are qualified by sub-namespaces relative to this one rather
        /// than imported with using directives.
        /// </summary>
        AcGridSettings.IAcGridGeneral AcGridGeneral { get; }
        AcGridSettings.IAcGridGeneralMonitoring AcGridGeneralMonitoring { get; }
        /// <summary>
        /// CanMp configuration management and the CanMp feature itself are exposed as two separate
        /// properties.
        /// </summary>
        CanMp.ICanMpConfigurationManagement CanMpConfigurationManagement { get; }
        CanMp.ICanMp CanMp { get; }

        /// <summary>
        /// The device type comes from the DeviceControl sub-namespace, not from the ICommonDevice
        /// base.
        /// </summary>
        DeviceControl.G5DeviceType G5DeviceType { get; }
    }
}
