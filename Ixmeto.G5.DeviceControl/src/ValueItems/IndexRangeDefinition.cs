/*
 * Maps a numeric index to the name of the sub-board range that contains it. A single instance,
 * created on first access, is preloaded with three ranges. Ranges are checked in insertion order
 * with inclusive bounds, and the first match wins. An index matching no range yields "None". Add
 * ignores a name that is already present, so the first range registered under a name keeps its
 * bounds.
 */
using System.Collections.Generic;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    class IndexRangeDefinition
    {
        #region Singleton
        private static IndexRangeDefinition _inst;
        private IndexRangeDefinition()
        {
            _subBoardRangeList = new List<SubBoardRange>();
            // The ranges are contiguous and inclusive: 0x3FFF belongs to SubBoard1 and 0x4000 to
            // SubBoard2, while anything above 0x4FFF matches none.
            Add("SubBoard1", 0x0000, 0x3FFF);
            Add("SubBoard2", 0x4_000, 0x47FF);
            Add("SubBoard3", 0x4_800, 0x4FFF);
        }

        internal static IndexRangeDefinition Instance
        {
            get
            {
                if (_inst == null) _inst = new IndexRangeDefinition();
                return _inst;
            }
        }
        #endregion

        internal string GetSubBoardName(uint index)
        {
            foreach (var rangeItem in _subBoardRangeList)
            {
                // Example: 0x4800 fails SubBoard1 (above 0x3FFF) and SubBoard2 (above 0x47FF),
                // then matches SubBoard3.
                if (index >= rangeItem.StartIndex && index <= rangeItem.EndIndex)
                    return rangeItem.Name;
            }

            return "None";
        }

        internal class SubBoardRange
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public SubBoardRange(string name, uint startIndex, uint endIndex)
            {
                Name = name;
                StartIndex = startIndex;
                EndIndex = endIndex;
            }

            internal string Name { get; private set; }
            internal uint StartIndex { get; private set; }
            internal uint EndIndex { get; private set; }
        }

        private readonly List<IndexRangeDefinition.SubBoardRange> _subBoardRangeList;

        internal void Add(string boardName, uint startIndex, uint endIndex)
        {
            // A second Add with an existing name, such as "SubBoard1", is silently dropped.
            if (GetItem(boardName) == null)
            {
               var item = new IndexRangeDefinition.SubBoardRange(boardName, startIndex, endIndex);
                _subBoardRangeList.Add(item);
            }
        }

        private SubBoardRange GetItem(string boardName)
        {
            foreach (var rangeItem in _subBoardRangeList)
            {
                // Names are compared with an exact, case-sensitive match.
                if (rangeItem.Name == boardName) return rangeItem;
            }

            return null;
        }
    }
}
