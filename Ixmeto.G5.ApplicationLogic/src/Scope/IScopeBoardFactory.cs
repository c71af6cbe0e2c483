using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Scope;

/// <summary>
/// Creates the board used by the scope.
/// </summary>
public interface IScopeBoardFactory
{
    /// <summary>
    /// Generates a board for the given device type.
    /// </summary>
    /// <param name="deviceType">The device type.</param>
    /// <returns>The generated board.</returns>
    IBoard GenerateBoard(G5DeviceType deviceType);
}
