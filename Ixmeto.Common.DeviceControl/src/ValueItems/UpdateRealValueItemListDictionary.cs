namespace Ixmeto.Common.DeviceControl.ValueItems
{
    using System.Collections.Generic;

    /// <summary>
    /// 
    /// </summary>
    internal class UpdateRealValueItemListDictionary : Dictionary<IoItemUpdateFrequencyT, RealValueItemDictionary>
	{
	}
}
