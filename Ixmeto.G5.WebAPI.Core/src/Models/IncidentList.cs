/*
 * Holds incidents in a list and sorts them in place by their Ticks value, picking one of two
 * nested comparers by the ascending flag; in both comparers, a pair with a null entry compares as
 * equal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// List of multiple incidents
    /// </summary>
    [Description("List of multiple incidents.")]
    public class IncidentList : List<Incident>
    {
        public IncidentList()
        {
        }

        public IncidentList(IEnumerable<Incident> collection) : base(collection)
        {
        }

        public IncidentList(int capacity) : base(capacity)
        {
        }

        /// <summary>
        /// Sorting the lists by Time.
        /// </summary>
        /// <param name="ascending">Sort ascending or descending </param>
        public void SortByTime(bool ascending)
        {
            // List.Sort is not a stable sort, so incidents with equal Ticks may change their
            // relative order.
            if (ascending)
                this.Sort(new SortIncidentAscending());
            else
                this.Sort(new SortIncidentDescending());
        }
        private class SortIncidentAscending : IComparer<Incident>
        {
            public int Compare(Incident a, Incident b)
            {
                // Example: a.Ticks 5 and b.Ticks 3 returns 1, so a is placed after b; if either
                // side is null, the result is 0.
                if (b != null && a != null && a.Ticks > b.Ticks) return 1;
                else if (b != null && a != null && a.Ticks < b.Ticks) return -1;
                else return 0;
            }
        }

        private class SortIncidentDescending : IComparer<Incident>
        {
            public int Compare(Incident a, Incident b)
            {
                // The signs are reversed from the ascending comparer, so larger Ticks come first:
                // 5 against 3 returns -1.
                if (b != null && a != null && a.Ticks > b.Ticks) return -1;
                else if (b != null && a != null && a.Ticks < b.Ticks) return 1;
                else return 0;
            }
        }
    }
}
