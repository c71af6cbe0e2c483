using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Service to get all relevant information of a converter board as string
    /// </summary>
    public interface IConverterBoardInfo
    {
        /// <summary>
        /// Gets all converter board information as string
        /// </summary>
        /// <param name="board">converter board</param>
        /// <returns>converter board information as string</returns>
        string GetInformationString(IConverterBoard board);
    }
}
