using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.Control.Models.Scope;

/// <summary>
/// Represents the general scope settings on a board.
/// </summary>
public interface IParameterScopeGeneralSettings
{
    /// <summary>
    /// Caller identification.
    /// </summary>
    byte CallerId { get; set; }

    /// <summary>
    /// Writes the number of sample points to the board.
    /// </summary>
    void WriteSamplePointsInBoard(ushort samplePointsValue);

    /// <summary>
    /// Writes the time base multiplier to the board.
    /// </summary>
    void WriteTimeBaseMultiplierInBoard(uint timeBaseMultiplierValue);

    /// <summary>
    /// Sets the board to work with.
    /// </summary>
    void SetBoard(IBoard board);
}
