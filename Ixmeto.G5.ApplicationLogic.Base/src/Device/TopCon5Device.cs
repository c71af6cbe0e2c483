using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.Device.CanMp;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Device represents a T5P device. It is the main access class for all logic tasks.
/// </summary>
public sealed class TopCon5Device : NotifyPropertyChangedBase, IDevice
{
    #region Private fields and properties

    /// <summary>
    /// The lock is static, so all device instances share it. Work under the lock on one device,
    /// such as topology discovery, blocks board access on every other device. Being a Monitor lock,
    /// it is re-entrant, which lets locked members call ControllerBoard, which takes the same lock
    /// again.
    /// </summary>
    private static readonly object DeviceLock = new();
    private readonly ITopConIo _topConIo;
    private readonly IValueItemHelper _valueItemHelper;
    private readonly ValueItemFactoryBase _valueItemFactory;
    private readonly List<ICommonBoard> _boards;
    private readonly ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

    private IControllerBoard? ControllerBoard
    {
        get
        {
            lock (DeviceLock)
            {
                // The first controller board in the list wins. The constructor adds at most one,
                // and it is always first.
                return _boards.FirstOrDefault(board => board is IControllerBoard) as IControllerBoard;
            }
        }
    }

    #endregion

    #region Device ctor

    /// <summary>
    /// Ctor
    /// </summary>
    public TopCon5Device(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, 
        ITopConIo topConIo, ushort deviceId,
        IControllerBoard? controllerBoard)
        : this(valueItemFactory, valueItemHelper, topConIo, deviceId, controllerBoard, null) { }
    /// <summary>
    /// Ctor
    /// </summary>
    public TopCon5Device(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, ushort deviceId, IList<IConverterBoard> converterBoards)
        : this(valueItemFactory, valueItemHelper, topConIo, deviceId, null, converterBoards) { }
    /// <summary>
    /// Ctor
    /// </summary>
    public TopCon5Device(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, 
        ITopConIo topConIo, ushort deviceId, 
        IControllerBoard? controllerBoard, IList<IConverterBoard>? converterBoards)
    {
        _topConIo = topConIo ?? throw new ArgumentNullException(nameof(topConIo));
        _valueItemHelper = valueItemHelper ?? throw new ArgumentNullException(nameof(valueItemHelper));
        // The exception reports the field name rather than the parameter name "valueItemFactory".
        _valueItemFactory = valueItemFactory ?? throw new ArgumentNullException(nameof(_valueItemFactory));

        DeviceId = deviceId;
        // The role starts as Undefined and is only set by InitDeviceTopology through the
        // multi-unit configuration query.
        Role = Role.Undefined;
        _boards = new List<ICommonBoard>();

        // The controller board, if any, is added before the converter boards. Lookups by type then
        // find it first.
        if (controllerBoard != null)
        {
            _boards.Add(controllerBoard);
        }

        if (converterBoards != null)
        {
            foreach (var board in converterBoards)
            {
                _boards.Add(board);
            }
        }

        // Interfaces are created from the boards passed to the constructor. InitDeviceTopology
        // later changes only the converter boards, and the controller board never changes, so this
        // set of interfaces stays valid.
        InitDeviceInterfaces(topConIo);
    }

    #endregion

    #region Common Device Methods, Properties and Events

    /// <summary>
    /// Event that is executed, if the device changes
    /// </summary>
    public event DeviceChangedDelegate? OnDeviceChanged;

    /// <summary>
    /// Gets the device address of the T5P device.
    /// A device ID in the range of 0 to 15 represents a specific device address.
    /// An explicit hardware configuration is required to avoid duplicate device addresses.
    /// A value of 16 or 0xFFFF accesses all existing devices, while a value of 17 or 0xFFFE represents a temporary
    /// main device.
    /// Unless explicitly stated otherwise, this variable should not be written by the application, as it is only
    /// relevant within the Ixmeto kernel during internal communication.
    /// </summary>
    public ushort DeviceId { get; }

    /// <summary>
    /// Gets or sets the role of the multi-unit device.
    /// To set the role, it is first necessary to trigger a device evaluation sequence.
    /// The evaluation sequence automatically sets the role variable, which marks this device as either the main or
    /// secondary unit.
    /// For further information, refer to the system evaluation description in the description of the default parameter
    /// set.
    /// The role variable cannot be determined or updated without initiating system evaluation.
    /// </summary>
    public Role Role { get; private set; }

    /// <summary>
    /// The access type to the T5P device. Contains information about the parent bus, the power converter type and its
    /// connectivity.
    /// </summary>
    public CommonDeviceType CommonDeviceType => G5DeviceTypeToCommonDeviceTypeConverter.Convert(G5DeviceType);

    /// <summary>
    /// Basic device initialization, such as determining device hardware calibration data, reading default state
    /// variables, etc., must be performed before full device access is granted to any application.
    /// </summary>
    public bool InitDeviceTopology()
    {
        lock (DeviceLock)
        {
            // Without an open connection nothing is read. The board list and the role stay
            // unchanged, and false tells the caller the topology was not evaluated.
            if (_topConIo is null || !_topConIo.IsConnected)
            {
                return false;
            }

            // Converter discovery needs the controller board. A converter-only device keeps
            // exactly the boards it was constructed with.
            if (ControllerBoard is not null)
            {
                var moduleOverview = new ModuleOverview(_valueItemFactory, _valueItemHelper, _topConIo, this);

                // The discovery result decides the converter board set. If it returns no entries,
                // the device ends up with no converter boards, even ones passed to the
                // constructor.
                var boards = moduleOverview.GetTargetIds(0);
                // All converter boards are dropped before the discovered ones are added. A second
                // call therefore replaces the list instead of appending duplicates. Board objects
                // handed out earlier by GetConverterBoard or GetConverterBoards are no longer in
                // the list after this.
                _boards.RemoveAll(board => board is IConverterBoard);

                foreach (var board in boards)
                {
                    var converterBoard = new ConverterBoard(_valueItemFactory, _valueItemHelper, _topConIo, board.DeviceId, board.SubBoardId);

                    _boards.Add(converterBoard);
                }
            }

            // A failed role read is only logged. The method still returns true, and Role keeps its
            // previous value, which is Undefined after construction.
            try
            {
                if (MultiUnitDeviceConfigurationQuery != null)
                {
                    Role = MultiUnitDeviceConfigurationQuery.GetActualRole();
                }
            }
            catch (ValueItemException valueItemException)
            {
                Logger.LogError($"Cannot read device role. DeviceId: {DeviceId}", valueItemException);
            }
            // True only means the connection was open. It does not mean that board discovery or
            // the role read succeeded.
            return true;
        }
    }

    /// <summary>
    /// In case of mmi G5 controller returns controller board. Converter boards won't return any boards for MMI.
    /// In case of TopCon5 returns first converter board.
    /// </summary>
    /// <returns>Returns connected/active board for communication. May return null in case there is no such thing.</returns>
    public IBoard? GetConnectedBoard()
    {
        lock (DeviceLock)
        {
            // A controller board always takes precedence over any converter board.
            if (ControllerBoard is not null)
            {
                return ControllerBoard;
            }

            // Only a converter board with the local board id counts as the connected board. A
            // device with converter boards but none at that id returns null.
            if (_boards.FirstOrDefault(board => board is IConverterBoard && board.BoardId == TopCon5Io.LocalBoardId) is IConverterBoard converterBoard)
            {
                return converterBoard;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns the device controller board containing the instance of the controller device interfaces.
    /// </summary>
    /// <returns>Returns the controller board. Might return null if the device doesn't have this board.</returns>
    public IControllerBoard? GetControllerBoard()
    {
        lock (DeviceLock)
        {
            return ControllerBoard;
        }
    }
    /// <summary>
    /// Returns the converter board containing the instance of the controller device interfaces.
    /// MMI G5 has no converter boards.
    /// </summary>
    /// <param name="boardId">Board ID of the converter board to return.</param>
    /// <returns>Returns the converter board.</returns>
    public IConverterBoard GetConverterBoard(ushort boardId)
    {
        lock (DeviceLock)
        {
            // First throws InvalidOperationException when no converter board has this id. The cast
            // to the concrete ConverterBoard throws InvalidCastException for an IConverterBoard of
            // another type, such as one passed to the constructor.
            return (ConverterBoard)_boards.First(board => board is IConverterBoard && board.BoardId == boardId);
        }
    }
    /// <summary>
    /// Returns a list of converter board containing the instance of the converter device interfaces.
    /// MMI G5 will return an empty list.
    /// </summary>
    /// <returns>Returns a list of all converter boards.</returns>
    public IList<IConverterBoard> GetConverterBoards()
    {
        lock (DeviceLock)
        {
            IList<IConverterBoard> converterBoards = new List<IConverterBoard>();
            // A new list is built on each call, so later topology changes do not show up in a list
            // already returned. Empty when the device has no converter boards.
            foreach (var board in _boards.Where(board => board is IConverterBoard))
            {
                converterBoards.Add((IConverterBoard)board);
            }
            return converterBoards;
        }
    }
    #endregion

    #region Top/G5.0/1 Device Interface Implementations

    /// <summary>
    /// Allows the device state to be read out, the device to be jacked up, the device to be switched on, run and
    /// removed, as well as manual mode and output inhibit.
    /// </summary>
    public IDeviceState DeviceState { get; private set; }

    /// <summary>
    /// Allows access to the device state values for monitoring
    /// </summary>
    public IDeviceStateMonitoring? DeviceStateMonitoring { get; private set; }

    /// <summary>
    /// Lists all device commands defined in the API, which have to be executed with Device.ExecuteCommand.
    /// </summary>
    public ICommands DeviceCommands { get; private set; }

    /// <summary>
    /// Lists all setpoints independent of control source.
    /// </summary>
    public IActualDeviceControlValues ActualControlValues { get; private set; }

    /// <summary>
    /// Provides access to the resulting control values independent of the source
    /// </summary>
    public IActualDeviceControlValuesMonitoring? ActualControlValuesMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the individual TCP/IP settings of a device. Most of them are only used when TCP/IP is used as
    /// the control source.
    /// </summary>
    public IEthernetSettings? EthernetSettings { get; private set; }

    /// <summary>
    /// Contains the primary source control definition including the ‘Manual control active’ flag.
    /// </summary>
    public IManualControl? ManualControl { get; private set; }

    /// <summary>
    /// Gives access to the variables to be monitored in manual control.
    /// </summary>
    public IManualControlMonitoring? ManualControlMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the measured analog input values, independent of source selection..
    /// </summary>
    public IAnalogInputs? AnalogInputs { get; private set; }

    /// <summary>
    /// Allows access to the measured analog input input, independent of source selection.
    /// </summary>
    public IAnalogInputsMonitoring? AnalogInputsMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the analog output values, independent of source selection.
    /// </summary>
    public IAnalogOutputs? AnalogOutputs { get; private set; }

    /// <summary>
    /// Allows access to the analog output values, independent of source selection.
    /// </summary>
    public IAnalogOutputsMonitoring? AnalogOutputsMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the variables defining digital inputs.
    /// </summary>
    public IDigitalInputs? DigitalInputs { get; private set; }

    /// <summary>
    /// Allows access to the measured values of the digital inputs.
    /// </summary>
    public IDigitalInputsMonitoring? DigitalInputsMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the definition variables for digital outputs.
    /// </summary>
    public IDigitalOutputs? DigitalOutputs { get; private set; }

    /// <summary>
    /// Provides access to the current digital output values.
    /// </summary>
    public IDigitalOutputsMonitoring? DigitalOutputsMonitoring { get; private set; }

    /// <summary>
    /// Allows access to the trigger signals of the relay outputs.
    /// </summary>
    public IRelayOutputs? RelayOutputs { get; private set; }

    /// <summary>
    /// Provides access to the current digital output values of the relay outputs.
    /// </summary>
    public IRelayOutputsMonitoring? RelayOutputsMonitoring { get; private set; }

    /// <summary>
    /// Gives a physical view of the input pins of connector X1 and the Ethernet as well as USB interface.
    /// The state can only be read. If the control device is to be influenced by external signals, the
    /// operator must parameterize the corresponding digital inputs.
    /// </summary>
    public IInputPinState? InputPinState { get; private set; }

    /// <summary>
    /// Provides access to the current input pin monitoring values
    /// </summary>
    public IInputPinStateMonitoring? InputPinStateMonitoring { get; private set; }

    /// <summary>
    /// Gives a physical view of the state of the output pins of connector X11.
    /// The state can only be read. If other devices are to be controlled by this process computer, the
    /// operator must configure the corresponding digital output.
    /// </summary>
    public IOutputPinState? OutputPinState { get; private set; }

    /// <summary>
    /// Provides access to the current output pin monitoring values
    /// </summary>
    public IOutputPinStateMonitoring? OutputPinStateMonitoring { get; private set; }

    /// <summary>
    /// Gives acces to the device temperature monitoring
    /// </summary>
    public IDeviceTemperatureMonitoring? DeviceTemperatureMonitoring { get; private set; }

    /// <summary>
    /// Controls the device fans
    /// </summary>
    public IDeviceFanControl? DeviceFanControl { get; private set; }

    /// <summary>
    /// Gives access to the device fan's monitoring
    /// </summary>
    public IDeviceFanControlMonitoring? DeviceFanControlMonitoring { get; private set; }

    /// <summary>
    /// Gives access to the water monitoring valve values
    /// </summary>
    public IWaterValveControlMonitoring? WaterValveControlMonitoring { get; private set; }

    /// <summary>
    /// Provides access to the manufacturers' information. 
    /// </summary>
    public IManufacturerInformation? ManufacturerInformation { get; private set; }

    /// <summary>
    /// Provides access to the manufacturers' identification including unique serial number.
    /// </summary>
    public IDeviceTypePlate? DeviceTypePlate { get; private set; }

    /// <summary>
    /// Provides access to the read-only device identification values
    /// </summary>
    public IDeviceTypePlateMonitoring? DeviceTypePlateMonitoring { get; private set; }

    /// <summary>
    /// Provides access to the USB settings
    /// </summary>
    public IUsbSettings? UsbSettings { get; private set; }

    /// <summary>
    /// Provides access to the USB settings monitoring values
    /// </summary>
    public IUsbSettingsMonitoring? UsbSettingsMonitoring { get; private set; }

    /// <summary>
    /// Provides access to the internal RTC
    /// </summary>
    public IRealTimeClock? RealTimeClock { get; private set; }

    /// <summary>
    /// Provides access to the read-only internal RTC values
    /// </summary>
    public IRealTimeClockMonitoring? RealTimeClockMonitoring { get; private set; }

    /// <summary>
    /// Provides access to all configurable variables of the device to be read out within the device evaluation step.
    /// </summary>
    public IMultiUnitDeviceConfigurationQuery? MultiUnitDeviceConfigurationQuery { get; private set; }
    /// <summary>
    /// Provides access to all monitoring variables of the device to be read out within the device evaluation step.
    /// </summary>
    public IMultiUnitDeviceConfigurationQueryMonitoring? MultiUnitDeviceConfigurationQueryMonitoring { get; private set; }

    /// <summary>
    /// Allows access to all configurable variables of the system that are required during system evaluation.
    /// </summary>
    public IMultiUnitDeviceConfiguration? MultiUnitDeviceConfiguration { get; private set; }

    /// <summary>
    /// Allows access to all monitorin variables of the system that are required during system evaluation.
    /// </summary>
    public IMultiUnitDeviceConfigurationMonitoring? MultiUnitDeviceConfigurationMonitoring { get; private set; }

    /// <summary>
    /// Provides access to the module overview.
    /// </summary> 
    public IModuleOverview? ModuleOverview { get; private set; }

    /// <summary>
    /// Provides access to the read-only overview module values
    /// </summary>
    public IModuleOverviewMonitoring? ModuleOverviewMonitoring { get; private set; }

    /// <summary>
    /// Provides access to specific settings of a power module board.
    /// </summary> 
    public IConverterBoardModuleConfiguration? ConverterBoardModuleConfiguration { get; private set; }

    /// <summary>
    /// Provides access to the result of the power board.
    /// </summary>
    public IConverterBoardModuleConfigurationQuery? ConverterBoardModuleConfigurationQuery { get; private set; }

    /// <summary>
    /// With this structure, features can be executed for the device
    /// </summary>
    public ILicensing? Licensing { get; private set; }

    /// <summary>
    /// Reports the number of active functions of each license type.
    /// </summary>
    public IUserLevelManagement? UserLevelManagement { get; private set; }

    /// <summary>
    /// Alows access to the Readonly user level management.
    /// </summary>
    public IUserLevelManagementMonitoring? UserLevelManagementMonitoring { get; private set; }

    /// <summary>
    /// Provides access to the timestamp of the last configuration change
    /// </summary>
    public ITimeStamp? TimeStamp { get; private set; }

    /// <summary>
    /// Provides access to the timestamp of the last configuration change
    /// </summary>
    public ITimeStampMonitoring? TimeStampMonitoring { get; private set; }

    /// <summary>
    /// Provides the incident histories
    /// </summary>
    public IDeviceIncidentHistoryLists? IncidentHistoryLists { get; private set; }

    /// <summary>
    /// Gets the board for the board id.
    /// </summary>
    public ICommonBoard? GetBoard(ushort boardId)
    {
        lock (DeviceLock)
        {
            // Matches any board type by id. If a controller board and a converter board share an
            // id, the controller board is returned because it is earlier in the list.
            return _boards.Find(board => board.BoardId == boardId);
        }
    }

    /// <summary>
    /// Gets the boards for the device.
    /// </summary>
    public IList<ICommonBoard> GetBoards()
    {
        lock (DeviceLock)
        {
            // A copy is returned, so later topology changes do not show up in a list already
            // returned, and callers can enumerate it outside DeviceLock.
            return new List<ICommonBoard>(_boards);
        }
    }

    #endregion

    public string? GetSerialNumber()
    {
        // Null when the device has no controller board, because DeviceTypePlate is then never
        // created.
        return DeviceTypePlate?.GetSerialNumber();
    }

    /// <summary>
    /// Firmware Versions overview
    /// </summary>
    public IFirmwareVersionsOverview? FirmwareVersionsOverview { get; private set; }

    /// <summary>
    /// Combination of configOption and firmary and hardwereVersion
    /// </summary>
    public IOptionCardInformationProvider? OptionCardInformationProvider { get; private set; }

    /// <summary>
    /// Device reverse polarity protection
    /// </summary>
    public IDeviceReversePolarityProtection? DeviceReversePolarityProtection { get; private set; }

    /// <summary>
    /// Device reverse polarity protection monitoring
    /// </summary>
    public IDeviceReversePolarityProtectionMonitoring? DeviceReversePolarityProtectionMonitoring { get; private set; }

    /// <summary>
    /// Parameter set directory
    /// </summary>
    public IParameterSetDirectory? ParameterSetDirectory { get; private set; }

    /// <summary>
    /// Parameter set directory monitoring
    /// </summary>
    public IParameterSetDirectoryMonitoring? ParameterSetDirectoryMonitoring { get; private set; }

    /// <summary>
    /// Parameter set management
    /// </summary>
    public IParameterSetManagement? ParameterSetManagement { get; private set; }

    /// <summary>
    /// Parameter set management monitoring
    /// </summary>
    public IParameterSetManagementMonitoring? ParameterSetManagementMonitoring { get; private set; }

    /// <summary>
    /// Parameter management functions
    /// </summary>
    public IParameterManagement? ParameterManagement { get; private set; }

    /// <summary>
    /// Analog input functions
    /// </summary>
    public IAnalogInputFunctions? AnalogInputFunctions { get; private set; }

    /// <summary>
    /// Analog output functions
    /// </summary>
    public IAnalogOutputFunctions? AnalogOutputFunctions { get; private set; }

    /// <summary>
    /// Analog input ranges
    /// </summary>
    public IAnalogInputRanges? AnalogInputRanges { get; private set; }

    /// <summary>
    /// Analog output ranges
    /// </summary>
    public IAnalogOutputRanges? AnalogOutputRanges { get; private set; }

    /// <summary>
    /// Analog input voltage reference modulation
    /// </summary>
    public IAnalogInputReferenceModulation? AnalogInputVoltageReferenceModulation { get; private set; }

    /// <summary>
    /// Analog input voltage reference modulation
    /// </summary>
    public IAnalogInputReferenceModulationMonitoring? AnalogInputVoltageReferenceModulationMonitoring { get; private set; }

    /// <summary>
    /// Analog input current reference modulation
    /// </summary>
    public IAnalogInputReferenceModulation? AnalogInputCurrentReferenceModulation { get; private set; }

    /// <summary>
    /// Analog input current reference modulation
    /// </summary>
    public IAnalogInputReferenceModulationMonitoring? AnalogInputCurrentReferenceModulationMonitoring { get; private set; }

    /// <summary>
    /// Analog input power reference modulation
    /// </summary>
    public IAnalogInputReferenceModulation? AnalogInputPowerReferenceModulation { get; private set; }

    /// <summary>
    /// Analog input power reference modulation
    /// </summary>
    public IAnalogInputReferenceModulationMonitoring? AnalogInputPowerReferenceModulationMonitoring { get; private set; }

    /// <summary>
    /// Analog input load resistance reference modulation
    /// </summary>
    public IAnalogInputReferenceModulation? AnalogInputLoadResistanceReferenceModulation { get; private set; }

    /// <summary>
    /// Analog input load resistance reference modulation
    /// </summary>
    public IAnalogInputReferenceModulationMonitoring? AnalogInputLoadResistanceReferenceModulationMonitoring { get; private set; }

    /// <summary>
    /// Digital input functions
    /// </summary>
    public IDigitalInputFunctions? DigitalInputFunctions { get; private set; }

    /// <summary>
    /// Digital output functions
    /// </summary>
    public IDigitalOutputFunctions? DigitalOutputFunctions { get; private set; }

    /// <summary>
    /// Digital output functions
    /// </summary>
    public IDigitalOutputFunctions? DigitalRelayOutputFunctions { get; private set; }

    /// <summary>
    /// Generic access to the device hardware identification data.
    /// </summary>
    public IDeviceHardwareIdentification? DeviceHardwareIdentification { get; private set; }

    /// <summary>
    /// Access to the device hardware identification monitoring values
    /// </summary>
    public IDeviceHardwareIdentificationMonitoring? DeviceHardwareIdentificationMonitoring { get; private set; }

    /// <summary>
    /// Gets the HMI board information for communication access and manufacturing info saving.
    /// </summary>
    public IHmiInformation? HmiInformation { get; private set; }

    /// <summary>
    /// Gets the HMI configuration interface
    /// </summary>
    public IHmiConfiguration? HmiConfiguration { get; private set;}

    /// <summary>
    /// Gets the AC grid settings management for general settings
    /// </summary>
    public IAcGridGeneral? AcGridGeneral { get; private set; }

    /// <summary>
    /// Gets the monitoring interface for the AC grid monitoring values
    /// </summary>
    public IAcGridGeneralMonitoring? AcGridGeneralMonitoring { get; private set; }

    /// <summary>
    /// Gets the CAN MP Configuration Management interface for the channel configurations
    /// </summary>
    public ICanMpConfigurationManagement? CanMpConfigurationManagement { get; private set; }
    /// <summary>
    /// Gets the CAN MP Monitoring interface
    /// </summary>
    public ICanMp? CanMp { get; private set; }
    /// <summary>
    /// Gets the crash record event list
    /// </summary>
    public ICrashRecordEventLists? CrashRecordEventLists { get; private set; }

    /// <summary>
    /// Gets the G5 device type for the topcon 5 device. 
    /// In case of more than one board it might not be very clear which one is meant.
    /// </summary>
    public G5DeviceType G5DeviceType
    {
        get
        {
            lock (DeviceLock)
            {
                // The type comes only from the controller board. A converter-only device always
                // reports Undefined, and so does CommonDeviceType, which is derived from it.
                if (ControllerBoard is not null)
                {
                    return ControllerBoard.G5DeviceType;
                }
            }

            return G5DeviceType.Undefined;
        }
    }

    #region private methods

    /// <summary>
    /// Creates the instances of all device interfaces for the TopCon5 device
    /// </summary>
    /// <param name="topConIo">The TopCon5 io layer for access</param>
    private void InitDeviceInterfaces(ITopConIo topConIo)
    {
        // Both history lists are created whenever the device has any board, including a
        // converter-only device. Every other interface below needs a controller board and stays
        // null without one.
        if (ControllerBoard != null || GetConverterBoards().Any())
        {
            IncidentHistoryLists = new DeviceIncidentHistoryLists(this);
            CrashRecordEventLists = new DeviceCrashRecordEventLists(this);
        }

        // Without a controller board, DeviceState, DeviceCommands and ActualControlValues are
        // never assigned, even though they are declared non-nullable. Callers of a converter-only
        // device must not rely on them.
        if (this.ControllerBoard != null)
        {
            // Device
            this.DeviceState = new DeviceState(_valueItemFactory, _valueItemHelper, topConIo, this);
            // Each monitoring property is the same object as its control interface, cast with
            // "as". It is null if that object does not implement the monitoring interface. No
            // second instance is created.
            this.DeviceStateMonitoring = DeviceState as IDeviceStateMonitoring;
            this.DeviceCommands = new DeviceCommands(_valueItemHelper, topConIo, this);

            this.ActualControlValues = new DeviceActualControlValues(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.ActualControlValuesMonitoring = ActualControlValues as IActualDeviceControlValuesMonitoring;
            this.EthernetSettings = new EthernetSettings(_valueItemHelper, topConIo, this);
            this.ManualControl = new ManualControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.ManualControlMonitoring = ManualControl as IManualControlMonitoring;
            this.AnalogInputs = new AnalogInputs(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogInputsMonitoring = AnalogInputs as IAnalogInputsMonitoring;
            this.AnalogOutputs = new AnalogOutputs(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogOutputsMonitoring = AnalogOutputs as IAnalogOutputsMonitoring;
            this.DigitalInputs = new DigitalInputs(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DigitalInputsMonitoring = DigitalInputs as IDigitalInputsMonitoring;
            this.DigitalOutputs = new DigitalOutputs(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DigitalOutputsMonitoring = DigitalOutputs as IDigitalOutputsMonitoring;
            this.RelayOutputs = new RelayOutputs(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.RelayOutputsMonitoring = RelayOutputs as IRelayOutputsMonitoring;
            this.InputPinState = new InputPinState(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.InputPinStateMonitoring = InputPinState as IInputPinStateMonitoring;
            this.OutputPinState = new OutputPinState(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.OutputPinStateMonitoring = OutputPinState as IOutputPinStateMonitoring;
            this.DeviceTemperatureMonitoring = new DeviceTemperature(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceFanControl = new DeviceFanControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceFanControlMonitoring = DeviceFanControl as IDeviceFanControlMonitoring;
            this.WaterValveControlMonitoring = new WaterValveControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceTypePlate = new DeviceTypePlate(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceTypePlateMonitoring = DeviceTypePlate as IDeviceTypePlateMonitoring;
            this.ManufacturerInformation = new ManufacturerInformation(_valueItemHelper, topConIo, this);
            this.UsbSettings = new UsbSettings(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.UsbSettingsMonitoring = this.UsbSettings as IUsbSettingsMonitoring;
            this.RealTimeClock = new RealTimeClock(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.RealTimeClockMonitoring = this.RealTimeClock as IRealTimeClockMonitoring;
            // InitDeviceTopology reads the role through this query, so on a device without a
            // controller board the role stays Undefined.
            this.MultiUnitDeviceConfigurationQuery = new MultiUnitDeviceConfigurationQuery(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.MultiUnitDeviceConfigurationQueryMonitoring = this.MultiUnitDeviceConfigurationQuery as IMultiUnitDeviceConfigurationQueryMonitoring;
            this.MultiUnitDeviceConfiguration = new MultiUnitDeviceConfiguration(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.MultiUnitDeviceConfigurationMonitoring = this.MultiUnitDeviceConfiguration as IMultiUnitDeviceConfigurationMonitoring;
            // This instance is kept for callers. InitDeviceTopology builds its own ModuleOverview
            // each time it discovers converter boards.
            this.ModuleOverview = new ModuleOverview(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.ModuleOverviewMonitoring = ModuleOverview as IModuleOverviewMonitoring;
            this.ConverterBoardModuleConfiguration = new ConverterBoardModuleConfiguration(_valueItemHelper, topConIo, this);
            this.ConverterBoardModuleConfigurationQuery = new ConverterBoardModuleConfigurationQuery(_valueItemHelper, topConIo, this);
            this.Licensing = new Licensing(_valueItemHelper, topConIo, this);
            this.UserLevelManagement = new UserLevelManagement(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.UserLevelManagementMonitoring = UserLevelManagement as IUserLevelManagementMonitoring;
            this.TimeStamp = new TimeStamp(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.TimeStampMonitoring = TimeStamp as ITimeStampMonitoring;
            this.FirmwareVersionsOverview = new DeviceFirmwareVersions(_valueItemHelper, topConIo, this);
            this.OptionCardInformationProvider = new OptionCardInformationProvider(_valueItemHelper, topConIo, this);
            this.DeviceReversePolarityProtection = new DeviceReversePolarityProtection(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceReversePolarityProtectionMonitoring = this.DeviceReversePolarityProtection as IDeviceReversePolarityProtectionMonitoring;
            this.ParameterSetManagement = new ParameterSetManagement(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.ParameterSetManagementMonitoring = this.ParameterSetManagement as IParameterSetManagementMonitoring;
            this.ParameterSetDirectory = new ParameterSetDirectory(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.ParameterSetDirectoryMonitoring = this.ParameterSetDirectory as IParameterSetDirectoryMonitoring;
            this.ParameterManagement = new ParameterManagement(_valueItemHelper, topConIo, this);
            this.AnalogInputFunctions = new AnalogInputFunctions(_valueItemHelper, topConIo, this);
            this.AnalogOutputFunctions = new AnalogOutputFunctions(_valueItemHelper, topConIo, this);
            this.AnalogInputRanges = new AnalogInputRanges(_valueItemHelper, topConIo, this);
            this.AnalogOutputRanges = new AnalogOutputRanges(_valueItemHelper, topConIo, this);
            this.AnalogInputVoltageReferenceModulation = new AnalogInputVoltageReferenceModulation(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogInputVoltageReferenceModulationMonitoring = this.AnalogInputVoltageReferenceModulation as IAnalogInputReferenceModulationMonitoring;
            this.AnalogInputCurrentReferenceModulation = new AnalogInputCurrentReferenceModulation(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogInputCurrentReferenceModulationMonitoring = this.AnalogInputCurrentReferenceModulation as IAnalogInputReferenceModulationMonitoring;
            this.AnalogInputPowerReferenceModulation = new AnalogInputPowerReferenceModulation(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogInputPowerReferenceModulationMonitoring = this.AnalogInputPowerReferenceModulation as IAnalogInputReferenceModulationMonitoring;
            this.AnalogInputLoadResistanceReferenceModulation = new AnalogInputLoadResistanceReferenceModulation(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AnalogInputLoadResistanceReferenceModulationMonitoring = this.AnalogInputLoadResistanceReferenceModulation as IAnalogInputReferenceModulationMonitoring;
            this.DigitalInputFunctions = new DigitalInputFunctions(_valueItemHelper, topConIo, this);
            this.DigitalOutputFunctions = new DigitalOutputFunctions(_valueItemHelper, topConIo, this);
            this.DigitalRelayOutputFunctions = new DigitalRelayOutputFunctions(_valueItemHelper, topConIo, this);
            this.DeviceHardwareIdentification = new DeviceHardwareIdentification(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.DeviceHardwareIdentificationMonitoring = DeviceHardwareIdentification as IDeviceHardwareIdentificationMonitoring;
            this.HmiInformation = new HmiInformation(_valueItemHelper, topConIo, this);
            this.HmiConfiguration = new HmiConfiguration(_valueItemHelper, topConIo, this);
            this.AcGridGeneral = new AcGridGeneral(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.AcGridGeneralMonitoring = AcGridGeneral as IAcGridGeneralMonitoring;
            this.CanMpConfigurationManagement = new CanMpConfigurationManagement(_valueItemFactory, _valueItemHelper, topConIo, this);
            this.CanMp = new CanMp.CanMp(_valueItemHelper, topConIo, this);
        }
    }

    #endregion
}
