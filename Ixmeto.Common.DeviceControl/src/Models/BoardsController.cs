using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.Common.DeviceControl.Models.Boards;

namespace Ixmeto.Common.DeviceControl.Models
{
    /// <summary>
    /// The boards known to the grid, parameter and variable file models. Unknown boards give
    /// null, or the type "None" by name.
    /// </summary>
    public class BoardsController
    {
        public enum SearchCriteria
        {
            Name,
            Type
        }

        private const string NoBoard = "None";
        private static readonly Lazy<BoardsController> LazyInstance = new Lazy<BoardsController>(() => new BoardsController());
        private readonly List<IBoard> _boards = new List<IBoard>();

        public static BoardsController Instance => LazyInstance.Value;

        /// <summary>
        /// Adds a board; a board of the same type replaces the earlier one.
        /// </summary>
        public void Register(IBoard board)
        {
            lock (_boards)
            {
                _boards.RemoveAll(b => b.Type == board.Type);
                _boards.Add(board);
            }
        }

        public IBoard GetBoard(string value, SearchCriteria searchCriteria)
        {
            lock (_boards)
            {
                return _boards.FirstOrDefault(b => (searchCriteria == SearchCriteria.Name ? b.Name : b.Type) == value);
            }
        }

        /// <summary>
        /// The name of the board of this type, "None" when no such board is known.
        /// </summary>
        public string Name(string type)
        {
            return GetBoard(type, SearchCriteria.Type)?.Name ?? NoBoard;
        }

        public IList<string> GetBoardTypeList()
        {
            lock (_boards)
            {
                return _boards.Select(b => b.Type).ToList();
            }
        }

        public IList<IBoard> GetBoardList()
        {
            lock (_boards)
            {
                return _boards.ToList();
            }
        }

        /// <summary>
        /// The type of the first board whose var file identifier (e.g. "SW6147.0001") the text
        /// contains, such as a var file name; null when none matches.
        /// </summary>
        public string GetBoardTypeIfParamInFirmwareIdentifier(string text)
        {
            lock (_boards)
            {
                return _boards.FirstOrDefault(b => !string.IsNullOrEmpty(b.VarfileRelatedData?.VarFileIdentifier) &&
                                                   text != null && text.Contains(b.VarfileRelatedData.VarFileIdentifier))?.Type;
            }
        }
    }
}
