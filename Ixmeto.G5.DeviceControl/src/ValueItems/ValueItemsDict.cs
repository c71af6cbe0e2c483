using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    /// <summary>
    /// specific dictionary for the uniuqe value item list;
    /// Dict-key is an ncip::T_UINTBASE  presentation via <see cref="G5.DeviceControl.ValueItems.ValueItemMapping.RecordIndex"/> 
    /// et toc.
    /// data is the concrete instance of the value item
    /// </summary>
    public class ValueItemsDict : Dictionary<ulong, ValueItem>
    {
    }
}
