/*
 * Holds items by their IndexSubIndexKey. Release removes each item from its frequency list but
 * leaves this dictionary's entries in place.
 */
using System;
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class IoValueItemBaseDictionary : Dictionary<Int32, IoValueItemBase>
    {
        public void Release()
        {
            foreach (var value in this.Values)
            {
                value.UnregisterItemForFrequency();
            }
        }

    }
}
