/*
 * Gathers the converter board's facets into one contract, so callers reach commands, state, PFC,
 * DAB and buck control, test and manual settings, fans, firmware and identification through a
 * single reference. Most control-style properties have a monitoring property beside them that
 * hands out ValueItem objects for the same area. Each facet is its own interface, so an
 * implementation can back each property with a separate object.
 */
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoard : IBoard, ICommonBoard
{
    IConverterBoardState BoardState { get; }
    IConverterBoardCommands ConverterBoardCommands { get; }
    IConverterBoardTestControl TestControl { get; }
    IPfcTestControl PfcTestControl { get; }
    IDabTestControl DabTestControl { get; }
    IBuckTestControl BuckTestControl { get; }
    IPfcControl PfcControl { get; }
    IDabControl DabControl { get; }
    /// <summary>
    /// Buck voltage and buck current control share the IBuckControl contract. Only the property
    /// name decides which one a caller addresses, so swapping the two still compiles.
    /// </summary>
    IBuckControl BuckVoltageControl { get; }
    IBuckControl BuckCurrentControl { get; }
    IPfcManualControl PfcManualControl { get; }
    IDabManualControl DabManualControl { get; }
    IBuckManualControl BuckManualControl { get; }
    IBuckModeControl BuckModeControl { get; }
    IFanActualValues FanActualValues { get; }
    IFanControl FanControl { get; }
    IConverterBoardFirmwareUpdate ConverterBoardFirmwareUpdate { get; }
    IConverterBoardHardwareIdentification ConverterBoardHardwareIdentification { get; }
    /// <summary>
    /// The new modifier hides the BoardStateMonitoring member inherited from a base interface. Code
    /// holding an IConverterBoard gets the converter-specific type. Code holding only the base
    /// interface reaches the inherited member.
    /// </summary>
    new IConverterBoardStateMonitoring BoardStateMonitoring { get; }
    IPfcControlMonitoring PfcControlMonitoring { get; }
    IDabControlMonitoring DabControlMonitoring { get; }
    /// <summary>
    /// As with the control pair, both buck monitoring properties have the same type and differ only
    /// by name.
    /// </summary>
    IBuckControlMonitoring BuckVoltageControlMonitoring { get; }
    IBuckControlMonitoring BuckCurrentControlMonitoring { get; }
    IBuckModeControlMonitoring BuckModeControlMonitoring { get; }
    IConverterBoardTestControlMonitoring TestControlMonitoring { get; }
    IPfcTestControlMonitoring PfcTestControlMonitoring { get; }
    IDabTestControlMonitoring DabTestControlMonitoring { get; }
    IBuckTestControlMonitoring BuckTestControlMonitoring { get; }
    IPfcManualControlMonitoring PfcManualControlMonitoring { get; }
    IDabManualControlMonitoring DabManualControlMonitoring { get; }
    IBuckManualControlMonitoring BuckManualControlMonitoring { get; }
    IIdentificationAdjustmentMonitoring IdentificationAdjustmentMonitoring { get; }
    IPowerSupplyAdjustmentMonitoring PowerSupplyAdjustmentMonitoring { get; }
    IPfcAdjustmentMonitoring PfcAdjustmentMonitoring { get; }
    IDabAdjustmentMonitoring DabAdjustmentMonitoring { get; }
    IBuckAdjustmentMonitoring BuckAdjustmentMonitoring { get; }
    IPowerSupplyActualValuesMonitoring PowerSupplyActualValuesMonitoring { get; }
    IPfcActualValuesMonitoring PfcActualValuesMonitoring { get; }
    IDabActualValuesMonitoring DabActualValuesMonitoring { get; }
    IBuckActualValuesMonitoring BuckActualValuesMonitoring { get; }
    IFanActualValuesMonitoring FanActualValuesMonitoring { get; }
    IFanControlMonitoring FanControlMonitoring { get; }
    ITemperatureActualValuesMonitoring TemperatureActualValuesMonitoring { get; }
    IFirmwareUpdateMonitoring ConverterBoardFirmwareUpdateMonitoring { get; }
}
