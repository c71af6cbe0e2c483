using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using ParameterValueType = Ixmeto.Common.DeviceControl.Models.Parameters.ValueType;

namespace Ixmeto.G5.Control.Models.Scope;

/// <summary>
/// Represents the scope trigger settings on a board.
/// </summary>
public interface IParameterScopeTriggerSettings
{
    /// <summary>
    /// Caller identification.
    /// </summary>
    byte CallerId { get; set; }

    /// <summary>
    /// The address is the base address with the offset already added.
    /// </summary>
    void WriteTriggerAddressInBoard(uint addressBaseAndOffset);

    void WriteTriggerDataTypeInBoard(ParameterValueType triggerDataType);

    void WriteTriggerModeInBoard(TriggerModeType triggerModeType);

    TriggerModeType GetBoardTriggerMode();

    /// <summary>
    /// The level is converted using the signal data type and scale factor before it is written to
    /// the board.
    /// </summary>
    void WriteTriggerLevelInBoard(float triggerLevelValue, string triggerScopeSignalDataType, float scaleFactor);

    /// <summary>
    /// Checks the level with the same data type and scale factor used when writing it. Call this
    /// before WriteTriggerLevelInBoard.
    /// </summary>
    bool ValidateTriggerValue(string triggerDataType, float triggerLevel, float scaleFactor);

    /// <summary>
    /// The trigger delay is given as a number of samples, not as a time.
    /// </summary>
    void WriteTriggerDelayInBoard(int numberOfSamples);

    /// <summary>
    /// Sets the board to work with.
    /// </summary>
    void SetBoard(IBoard board);

    /// <summary>
    /// Returns true on success, otherwise false.
    /// </summary>
    bool EnableSystemTrigger();

    bool DisableSystemTrigger();

    bool IsSystemTriggerEnabled();
}
