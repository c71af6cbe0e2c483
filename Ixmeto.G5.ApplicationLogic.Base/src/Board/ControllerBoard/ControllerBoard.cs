using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// Represents the controller board and provides access to its components.
    /// </summary>
    /// <seealso href="Ixmeto.G5.ApplicationLogic.Base.TopCon5Board" />
    /// <seealso href="IControllerBoard" />
    public sealed class ControllerBoard : TopCon5Board, IControllerBoard
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The top con io.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="boardId">The board id.</param>
        public ControllerBoard(ValueItemFactoryBase valueItemFactory,
                               IValueItemHelper valueItemHelper,
                               ITopConIo topConIo,
                               ushort deviceId,
                               ushort boardId) :
                               base(valueItemFactory, valueItemHelper, topConIo, G5DeviceType.ControllerBoard, deviceId, boardId)
        {
            // Each part receives this board, so it is built after the base constructor and reads
            // the device type and ids already set there.
            ScopeInformation = new ControllerBoardScopeInformation(ValueItemFactory, ValueItemHelper, topConIo, this);
            // Each monitoring view is the same object as the control one, cast with as, so it is
            // null if the class does not implement the monitoring interface.
            ScopeInformationMonitoring = ScopeInformation as IScopeInformationMonitoring;

            ScopeCommands = new ControllerBoardScopeCommands(ValueItemFactory, ValueItemHelper, topConIo, this);
            ScopeCommandsMonitoring = ScopeCommands as IScopeCommandsMonitoring;

            ScopeGeneralSettings = new ControllerBoardScopeGeneralSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
            ScopeGeneralSettingsMonitoring = ScopeGeneralSettings as IScopeGeneralSettingsMonitoring;

            ScopeTriggerSettings = new ControllerBoardScopeTriggerSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
            ScopeTriggerSettingsMonitoring = ScopeTriggerSettings as IScopeTriggerSettingsMonitoring;

            ScopeChannelSettings = new ControllerBoardScopeChannelSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
            ScopeChannelSettingsMonitoring = ScopeChannelSettings as IScopeChannelSettingsMonitoring;

            // Built before the firmware update and state parts, so board-level lookups such as
            // serial numbers are available from here on.
            FlashAccess = new ControllerBoardFlashAccess(ValueItemHelper, topConIo, this);
            FirmwareVersions = new ControllerBoardFirmwareVersions(ValueItemHelper, topConIo, this);
            // The constructor parameter is used here and for ControllerBoardCommands, while the
            // other parts use the ValueItemHelper property set by the base constructor.
            IncidentHistory = new ControllerBoardIncidentHistory(valueItemHelper, topConIo, this);
            // This board provides no crash recorder, so both crash properties stay null and
            // callers must handle null.
            CrashRecorder = null;
            CrashRecordEventLists = null;
            EthernetSettings = new EthernetSettings(ValueItemHelper, topConIo, this);

            // The three adjustment parts are created once here; AnalogOutputAdjustment loads all
            // its object items in its own constructor, so lookup errors surface during board
            // construction.
            ControllerBoardAdjustmentMonitoring = new ControllerBoardAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
            AnalogInputAdjustmentMonitoring = new AnalogInputAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
            AnalogOutputAdjustmentMonitoring = new AnalogOutputAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);

            ControllerBoardFirmwareUpdate = new ControllerBoardFirmwareUpdate(ValueItemFactory, ValueItemHelper, topConIo, this);
            // As with the scope parts, this monitoring view is the same instance as
            // ControllerBoardFirmwareUpdate, or null if that class does not implement
            // IFirmwareUpdateMonitoring.
            ControllerBoardFirmwareUpdateMonitoring = ControllerBoardFirmwareUpdate as IFirmwareUpdateMonitoring;

            BoardState = new ControllerBoardState(ValueItemFactory, ValueItemHelper, topConIo, this);
            ControllerBoardCommands = new ControllerBoardCommands(valueItemHelper, topConIo, this);
            ScopeVariables = new ScopeVariables(ValueItemHelper, topConIo, this);
            DataCollector = new DataCollector(ValueItemHelper, topConIo, this);
            DataCollectorChannelSettings = new DataCollectorChannelSettings(ValueItemHelper, topConIo, this);
            DataCollectorBuffer = new DataCollectorBuffer(ValueItemHelper, topConIo, this);
            FlashFileSystem = new FlashFileSystem(ValueItemHelper, topConIo, this);
            ControllerBoardHardwareIdentification = new ControllerBoardHardwareIdentification(ValueItemHelper,
                                                                                              topConIo,
                                                                                              this);
            ProcessorTestA15 = new ProcessorTestA15(ValueItemHelper, topConIo, this);
            ProcessorTestC66 = new ProcessorTestC66(ValueItemHelper, topConIo, this);
            DebugOutput = new DebugOutput(ValueItemHelper, topConIo, this);
        }

        /// <summary>
        /// Provides the scope information object.
        /// </summary>
        public override IScopeInformation ScopeInformation { get; }

        /// <summary>
        /// Provides the scope commands object.
        /// </summary>
        public override IScopeCommands ScopeCommands { get; }

        /// <summary>
        /// Provides the scope general settings object.
        /// </summary>
        public override IScopeGeneralSettings ScopeGeneralSettings { get; }

        /// <summary>
        /// Provides the scope trigger settings object.
        /// </summary>
        public override IScopeTriggerSettings ScopeTriggerSettings { get; }

        /// <summary>
        /// Provides the scope channel settings object.
        /// </summary>
        public override IScopeChannelSettings ScopeChannelSettings { get; }

        /// <summary>
        /// Provides the scope information monitoring object.
        /// </summary>
        public override IScopeInformationMonitoring ScopeInformationMonitoring { get; }

        /// <summary>
        /// Provides the scope commands monitoring object.
        /// </summary>
        public override IScopeCommandsMonitoring ScopeCommandsMonitoring { get; }

        /// <summary>
        /// Provides the scope general settings monitoring object.
        /// </summary>
        public override IScopeGeneralSettingsMonitoring ScopeGeneralSettingsMonitoring { get; }

        /// <summary>
        /// Provides the scope trigger settings monitoring object.
        /// </summary>
        public override IScopeTriggerSettingsMonitoring ScopeTriggerSettingsMonitoring { get; }

        /// <summary>
        /// Provides the scope channel settings monitoring object.
        /// </summary>
        public override IScopeChannelSettingsMonitoring ScopeChannelSettingsMonitoring { get; }

        /// <summary>
        /// Flash access method for the board.
        /// </summary>
        public override ITopCon5FlashAccess FlashAccess { get; }

        /// <summary>
        /// The firmware versions for the board.
        /// </summary>
        public override IFirmwareVersions FirmwareVersions { get; }

        /// <summary>
        /// The incident history for the board.
        /// </summary>
        public override IIncidentHistory IncidentHistory { get; }

        /// <summary>
        /// The crash recorded data for the board.
        /// </summary>
        public override ICrashRecorder CrashRecorder { get; }

        /// <summary>
        /// Holds object to access the crash record event lists for the board.
        /// </summary>
        public override ICrashRecordEventLists CrashRecordEventLists { get; }

        /// <summary>
        /// Object to manage the networking stuff.
        /// </summary>
        public IEthernetSettings EthernetSettings { get; }

        /// <summary>
        /// The firmware update for the board.
        /// </summary>
        public IControllerBoardFirmwareUpdate ControllerBoardFirmwareUpdate { get; }

        /// <summary>
        /// Access to different states of the board.
        /// </summary>
        public IState BoardState { get; }

        /// <summary>
        /// Commands for the ControllerBoard.
        /// </summary>
        public ICommands ControllerBoardCommands { get; }

        /// <summary>
        /// The scope variables.
        /// </summary>
        public IScopeVariables ScopeVariables { get; }

        /// <summary>
        /// The data collector.
        /// </summary>
        public IDataCollector DataCollector { get; }

        /// <summary>
        /// The data collector channel settings.
        /// </summary>
        public IDataCollectorChannelSettings DataCollectorChannelSettings { get; }

        /// <summary>
        /// The data collector buffer.
        /// </summary>
        public IDataCollectorBuffer DataCollectorBuffer { get; }

        /// <summary>
        /// The flash file system.
        /// </summary>
        public IFlashFileSystem FlashFileSystem { get; }

        /// <summary>
        /// Hardware identification.
        /// </summary>
        public IControllerBoardHardwareIdentification ControllerBoardHardwareIdentification { get; }

        /// <summary>
        /// Processor test for A15.
        /// </summary>
        public IProcessorTestA15 ProcessorTestA15 { get; }

        /// <summary>
        /// Processor test for C66.
        /// </summary>
        public IProcessorTestC66 ProcessorTestC66 { get; }

        /// <summary>
        /// The field for output of debug commands.
        /// </summary>
        public IDebugOutput DebugOutput { get; }

        /// <summary>
        /// Adjustment monitoring of the controller board.
        /// </summary>
        public IControllerBoardAdjustmentMonitoring ControllerBoardAdjustmentMonitoring { get; }
        /// <summary>
        /// Analog input adjustment monitoring, set once in the constructor.
        /// </summary>
        public IAnalogInputAdjustmentMonitoring AnalogInputAdjustmentMonitoring { get; }
        /// <summary>
        /// Holds the AnalogOutputAdjustment instance, exposed only through its monitoring
        /// interface.
        /// </summary>
        public IAnalogOutputAdjustmentMonitoring AnalogOutputAdjustmentMonitoring { get; }

        /// <summary>
        /// The same object as ControllerBoardFirmwareUpdate, viewed through its monitoring
        /// interface.
        /// </summary>
        public IFirmwareUpdateMonitoring ControllerBoardFirmwareUpdateMonitoring { get; }

        /// <summary>
        /// Returns the name of this board.
        /// </summary>
        /// <returns>Board name.</returns>
        public override string GetBoardName()
        {
            // The name comes from the fixed device type, not from the board instance, so every
            // controller board returns the same name.
            return ((G5DeviceType.ControllerBoard).DeviceTypeName());
        }

        /// <summary>
        /// Returns the serial number of the board.
        /// </summary>
        /// <returns>Serial number</returns>
        public override string GetSerialNumber()
        {
            // Index 0 selects which serial number FirmwareVersions returns; the null-conditional
            // makes the result null instead of throwing if FirmwareVersions were unset.
            return FirmwareVersions?.GetSerialNumber(0);
        }
    }
}
