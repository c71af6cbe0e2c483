using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.Control.Models.Scope;

/// <summary>
/// Represents the scope commands on a board.
/// </summary>
public interface IParameterScopeCommand
{
    /// <summary>
    /// Caller identification.
    /// </summary>
    byte CallerId { get; set; }

    /// <summary>
    /// Starts the recording.
    /// </summary>
    void StartRecording();

    /// <summary>
    /// Stops the recording.
    /// </summary>
    void StopRecording();

    /// <summary>
    /// Resets the read pointer of a channel.
    /// </summary>
    void ResetChannelReadPointer(ushort channelNo);

    /// <summary>
    /// Sets the board to work with.
    /// </summary>
    void SetBoard(IBoard board);
}
