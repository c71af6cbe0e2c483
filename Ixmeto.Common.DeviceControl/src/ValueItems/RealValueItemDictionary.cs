/*
 * Holds items by a ulong key. Release removes each item from its frequency list without emptying
 * this dictionary.
 */
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class RealValueItemDictionary : Dictionary<ulong, RealValueItemBase>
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
