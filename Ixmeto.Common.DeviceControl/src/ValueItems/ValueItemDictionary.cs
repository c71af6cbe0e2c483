/*
 * Dictionary from int keys to ValueItem, adding nothing to the base type.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class ValueItemDictionary : Dictionary<int, ValueItem>
    {
        public ValueItemDictionary ()
            : base ()
        {
        }
    }
}
