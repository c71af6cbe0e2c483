/*
 * Dictionary of SequenceInfoItem objects keyed by each item's Number, with a helper that copies
 * its values into a SequenceInfoItemList.
 */
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    public class SequenceInfoItemDict : Dictionary<UInt32, SequenceInfoItem>
    {
        /// <summary>
        /// base.Add throws ArgumentException when an item with the same Number is already stored.
        /// </summary>
        public void Add(SequenceInfoItem item)
        {
            base.Add(item.Number, item);
        }

        /// <summary>
        /// Builds a new list on each call, in the dictionary's enumeration order, which is not
        /// guaranteed to be sorted by number.
        /// </summary>
        public SequenceInfoItemList GetValuesList()
        {
            SequenceInfoItemList seqList = new SequenceInfoItemList();

            foreach (SequenceInfoItem item in this.Values)
                seqList.Add(item);

            return seqList;
        }
    }
}
