/*
 * Dictionary from UInt64 keys to ValueItem, adding nothing to the base type.
 */
using System;
using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class ValueItemsDict : Dictionary<UInt64, ValueItem>
    {
        public ValueItemsDict()
            : base()
        {
        }
    }
}
