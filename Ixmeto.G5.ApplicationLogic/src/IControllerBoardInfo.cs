using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Service to get all relevant information of a controller board as string
    /// </summary>
    public interface IControllerBoardInfo
    {
        /// <summary>
        /// Gets all controller board information as string
        /// </summary>
        /// <param name="board">controller board</param>
        /// <returns>controller board information as string</returns>
        string GetInformationString(IControllerBoard board);
    }
}
