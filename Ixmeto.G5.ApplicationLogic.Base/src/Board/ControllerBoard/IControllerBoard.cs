/*
 * Describes a controller board on top of IBoard and ICommonBoard as a set of feature interfaces,
 * each exposed as a get-only property: network settings, firmware update and its monitoring,
 * state, commands, scope variables, data collection, flash file system, hardware identification,
 * processor tests, debug output and adjustment monitoring.
 */
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.ValueItems;
using System.Diagnostics.CodeAnalysis;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    [SuppressMessage("ReSharper", "IdentifierTypo")]
    public interface IControllerBoard : IBoard, ICommonBoard
    {
        IEthernetSettings EthernetSettings { get; }
        IControllerBoardFirmwareUpdate ControllerBoardFirmwareUpdate { get; }
        IState BoardState { get; }
        ICommands ControllerBoardCommands { get; }
        IScopeVariables ScopeVariables { get; }

        /// <summary>
        /// Data collection is spread over three properties: the collector itself, its channel
        /// settings and its buffer.
        /// </summary>
        IDataCollector DataCollector { get; }
        IDataCollectorChannelSettings DataCollectorChannelSettings { get; }
        IDataCollectorBuffer DataCollectorBuffer { get; }
        IFlashFileSystem FlashFileSystem { get; }
        IControllerBoardHardwareIdentification ControllerBoardHardwareIdentification { get; }
        IProcessorTestA15 ProcessorTestA15 { get; }
        IProcessorTestC66 ProcessorTestC66 { get; }
        IDebugOutput DebugOutput { get; }
        IControllerBoardAdjustmentMonitoring ControllerBoardAdjustmentMonitoring { get; }
        IAnalogInputAdjustmentMonitoring AnalogInputAdjustmentMonitoring { get; }
        IAnalogOutputAdjustmentMonitoring AnalogOutputAdjustmentMonitoring { get; }
        IFirmwareUpdateMonitoring ControllerBoardFirmwareUpdateMonitoring { get; }
    }
}
