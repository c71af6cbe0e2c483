/*
 * Builds one converter board from its function components and publishes each one through get-only
 * properties. Most components get the shared value-item factory, value-item helper and I/O
 * channel, and every component gets this board. The constructor hands `this` to every component.
 * As the command, flash-access, firmware-version and firmware-update classes show, a component's
 * constructor reads the board's device type and ids and resolves its device object items at once,
 * so building a board does all those lookups up front. Many components are exposed twice: through
 * a control interface, and through a monitoring interface obtained by an `as` cast of the same
 * instance. Scope, flash, firmware-version, incident-history and crash-recorder members override
 * base-class properties, so code that holds only a TopCon5Board still reaches the
 * converter-specific objects.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

/// <summary>
/// Every component property is get-only and is assigned once in the constructor, so a board's
/// components never change after it is built.
/// </summary>
public sealed class ConverterBoard : TopCon5Board, IConverterBoard
{
    /// <summary>
    /// The device type is not a parameter: the base constructor always receives
    /// G5DeviceType.ConverterBoard, and only deviceId and boardId come from the caller.
    /// </summary>
    public ConverterBoard(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
        ushort deviceId, ushort boardId) :
        base(valueItemFactory, valueItemHelper, topConIo, G5DeviceType.ConverterBoard, deviceId, boardId)
    {
        // The order inside this block carries no dependency between components, since each one
        // takes only the shared services and the board, never another component.
        BoardState = new ConverterBoardState(ValueItemFactory, ValueItemHelper, topConIo, this);
        ConverterBoardCommands = new ConverterBoardCommands(ValueItemHelper, topConIo, this);
        TestControl = new ConverterBoardTestControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        PfcTestControl = new PfcTestControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        DabTestControl = new DabTestControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckTestControl = new BuckTestControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        PfcControl = new PfcControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        DabControl = new DabControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckVoltageControl = new BuckVoltageControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckCurrentControl = new BuckCurrentControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        PfcManualControl = new PfcManualControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        DabManualControl = new DabManualControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckManualControl = new BuckManualControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckModeControl = new BuckModeControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        
        // Set device interfaces
        BoardStateMonitoring = BoardState as IConverterBoardStateMonitoring;
        PfcManualControlMonitoring = PfcManualControl as IPfcManualControlMonitoring;
        DabManualControlMonitoring = DabManualControl as IDabManualControlMonitoring;
        BuckManualControlMonitoring = BuckManualControl as IBuckManualControlMonitoring;
        PfcControlMonitoring = PfcControl as IPfcControlMonitoring;
        DabControlMonitoring = DabControl as IDabControlMonitoring;
        // Voltage and current buck control share the IBuckControlMonitoring type, so callers can
        // tell them apart only by which property they read.
        BuckVoltageControlMonitoring = BuckVoltageControl as IBuckControlMonitoring;
        BuckCurrentControlMonitoring = BuckCurrentControl as IBuckControlMonitoring;
        BuckModeControlMonitoring = BuckModeControl as IBuckModeControlMonitoring;
        TestControlMonitoring = TestControl as IConverterBoardTestControlMonitoring;
        PfcTestControlMonitoring = PfcTestControl as IPfcTestControlMonitoring;
        DabTestControlMonitoring = DabTestControl as IDabTestControlMonitoring;
        BuckTestControlMonitoring = BuckTestControl as IBuckTestControlMonitoring;

        // The overriding scope properties have no setter, so this constructor is the only place
        // they can be assigned; each assignment is paired with its monitoring view of the same
        // instance.
        ScopeInformation = new ConverterBoardScopeInformation(ValueItemFactory, ValueItemHelper, topConIo, this);
        ScopeInformationMonitoring = ScopeInformation as IScopeInformationMonitoring;
        ScopeCommands = new ConverterBoardScopeCommands(ValueItemFactory, ValueItemHelper, topConIo, this);
        ScopeCommandsMonitoring = ScopeCommands as IScopeCommandsMonitoring;
        ScopeGeneralSettings = new ConverterBoardScopeGeneralSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
        ScopeGeneralSettingsMonitoring = ScopeGeneralSettings as IScopeGeneralSettingsMonitoring;
        ScopeTriggerSettings = new ConverterBoardScopeTriggerSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
        ScopeTriggerSettingsMonitoring = ScopeTriggerSettings as IScopeTriggerSettingsMonitoring;
        ScopeChannelSettings = new ConverterBoardScopeChannelSettings(ValueItemFactory, ValueItemHelper, topConIo, this);
        ScopeChannelSettingsMonitoring = ScopeChannelSettings as IScopeChannelSettingsMonitoring;

        FlashAccess = new ConverterBoardFlashAccess(ValueItemHelper, topConIo, this);
        // This instance is the one GetSerialNumber later delegates to.
        FirmwareVersions = new ConverterBoardFirmwareVersions(ValueItemHelper, topConIo, this);
        IncidentHistory = new ConverterBoardIncidentHistory(valueItemHelper, topConIo, this);

        CrashRecorder = new CrashRecorder(ValueItemFactory, ValueItemHelper, topConIo, this);
        // The event lists are built from the board alone, with none of the shared services.
        CrashRecordEventLists = new BoardCrashRecordEventLists(this);
        // From here on, the adjustment and actual-value objects are kept only under their
        // monitoring interfaces, so the board offers no other typed access to them.
        IdentificationAdjustmentMonitoring = new IdentificationAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
        PowerSupplyAdjustmentMonitoring = new PowerSupplyAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
        PfcAdjustmentMonitoring = new PfcAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
        DabAdjustmentMonitoring = new DabAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckAdjustmentMonitoring = new BuckAdjustment(ValueItemFactory, ValueItemHelper, topConIo, this);
        PowerSupplyActualValuesMonitoring = new PowerSupplyActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        PfcActualValuesMonitoring = new PfcActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        DabActualValuesMonitoring = new DabActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        BuckActualValuesMonitoring = new BuckActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        TemperatureActualValuesMonitoring = new TemperatureActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        // Fan values, fan control and firmware update break that pattern: each is stored under its
        // own interface and is then also viewed through a monitoring interface by `as`.
        FanActualValues = new FanActualValues(ValueItemFactory, ValueItemHelper, topConIo, this);
        FanActualValuesMonitoring = FanActualValues as IFanActualValuesMonitoring;
        FanControl = new FanControl(ValueItemFactory, ValueItemHelper, topConIo, this);
        FanControlMonitoring = FanControl as IFanControlMonitoring;
        ConverterBoardFirmwareUpdate = new ConverterBoardFirmwareUpdate(ValueItemFactory, ValueItemHelper, topConIo, this);
        ConverterBoardFirmwareUpdateMonitoring = ConverterBoardFirmwareUpdate as IFirmwareUpdateMonitoring;
        // Hardware identification gets no monitoring view.
        ConverterBoardHardwareIdentification = new ConverterBoardHardwareIdentification(ValueItemHelper, topConIo, this);
    }

    public override IScopeInformation ScopeInformation { get; }
    public override IScopeCommands ScopeCommands { get; }
    public override IScopeGeneralSettings ScopeGeneralSettings { get; }
    public override IScopeTriggerSettings ScopeTriggerSettings { get; }
    public override IScopeChannelSettings ScopeChannelSettings { get; }

    public override IScopeInformationMonitoring ScopeInformationMonitoring { get; }
    public override IScopeCommandsMonitoring ScopeCommandsMonitoring { get; }
    public override IScopeGeneralSettingsMonitoring ScopeGeneralSettingsMonitoring { get; }
    public override IScopeTriggerSettingsMonitoring ScopeTriggerSettingsMonitoring { get; }
    public override IScopeChannelSettingsMonitoring ScopeChannelSettingsMonitoring { get; }

    public override ITopCon5FlashAccess FlashAccess { get; }
    public override IFirmwareVersions FirmwareVersions { get; }
    public override Ixmeto.Common.DeviceControl.Board.IIncidentHistory IncidentHistory { get; }
    public override ICrashRecorder CrashRecorder { get; }
    public override ICrashRecordEventLists CrashRecordEventLists { get; }

    public override string GetBoardName()
    {
        // Joins the device type's name with the board id. For BoardId 2 the result is that name
        // followed by " #2".
        return $"{G5DeviceType.ConverterBoard.DeviceTypeName()} #{BoardId}";
    }

    public override string GetSerialNumber()
    {
        // Returns null instead of throwing when FirmwareVersions is null; otherwise it delegates
        // to the firmware-versions component.
        return FirmwareVersions?.GetSerialNumber();
    }

    public IConverterBoardState BoardState { get; }
    public IConverterBoardCommands ConverterBoardCommands { get; }
    public IConverterBoardTestControl TestControl { get; }
    public IPfcTestControl PfcTestControl { get; }
    public IDabTestControl DabTestControl { get; }
    public IBuckTestControl BuckTestControl { get; }
    public IPfcControl PfcControl { get; }
    public IDabControl DabControl { get; }
    public IBuckControl BuckVoltageControl { get; }
    public IBuckControl BuckCurrentControl { get; }
    public IPfcManualControl PfcManualControl { get; }
    public IDabManualControl DabManualControl { get; }
    public IBuckManualControl BuckManualControl { get; }
    public IBuckModeControl BuckModeControl { get; }
    public IFanActualValues FanActualValues { get; }
    public IFanControl FanControl { get; }
    public IConverterBoardFirmwareUpdate ConverterBoardFirmwareUpdate { get; }
    public IConverterBoardHardwareIdentification ConverterBoardHardwareIdentification { get; }

    public IConverterBoardStateMonitoring BoardStateMonitoring { get; }
    public IPfcControlMonitoring PfcControlMonitoring { get; }
    public IDabControlMonitoring DabControlMonitoring { get; }
    public IBuckControlMonitoring BuckVoltageControlMonitoring { get; }
    public IBuckControlMonitoring BuckCurrentControlMonitoring { get; }
    public IPfcManualControlMonitoring PfcManualControlMonitoring { get; }
    public IDabManualControlMonitoring DabManualControlMonitoring { get; }
    public IBuckManualControlMonitoring BuckManualControlMonitoring { get; }
    public IConverterBoardTestControlMonitoring TestControlMonitoring { get; }
    public IPfcTestControlMonitoring PfcTestControlMonitoring { get; }
    public IDabTestControlMonitoring DabTestControlMonitoring { get; }
    public IBuckTestControlMonitoring BuckTestControlMonitoring { get; }
    public IBuckModeControlMonitoring BuckModeControlMonitoring { get; }

    public IIdentificationAdjustmentMonitoring IdentificationAdjustmentMonitoring { get; }
    public IPowerSupplyAdjustmentMonitoring PowerSupplyAdjustmentMonitoring { get; }
    public IPfcAdjustmentMonitoring PfcAdjustmentMonitoring { get; }
    public IDabAdjustmentMonitoring DabAdjustmentMonitoring { get; }
    public IBuckAdjustmentMonitoring BuckAdjustmentMonitoring { get; }
    public IPowerSupplyActualValuesMonitoring PowerSupplyActualValuesMonitoring { get; }
    public IPfcActualValuesMonitoring PfcActualValuesMonitoring { get; }
    public IDabActualValuesMonitoring DabActualValuesMonitoring { get; }
    public IBuckActualValuesMonitoring BuckActualValuesMonitoring { get; }
    public IFanActualValuesMonitoring FanActualValuesMonitoring { get; }
    public IFanControlMonitoring FanControlMonitoring { get; }
    public ITemperatureActualValuesMonitoring TemperatureActualValuesMonitoring { get; }
    public IFirmwareUpdateMonitoring ConverterBoardFirmwareUpdateMonitoring { get; }
}
