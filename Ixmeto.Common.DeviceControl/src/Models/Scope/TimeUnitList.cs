using System;
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    public class TimeUnitList : List<TimeUnitItem>
    {
        /// <summary>
        /// One item per enum value, in the order Enum.GetValues returns them (sorted by underlying
        /// value), so adding an enum member adds a list entry.
        /// </summary>
        public TimeUnitList()
        {
            // Create Time Unit List with Milli and Micro seconds
            foreach (TimeUnitType item in Enum.GetValues(typeof(TimeUnitType)))
            {
                // Add Device Related Information to Time Unit List
                Add(new TimeUnitItem(item));
            }
        }
    }
}
