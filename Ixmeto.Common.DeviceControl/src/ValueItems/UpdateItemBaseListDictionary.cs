namespace Ixmeto.Common.DeviceControl.ValueItems
{
    using System.Collections.Generic;

    /// <summary>
    /// 
    /// </summary>
    internal class UpdateItemBaseListDictionary : Dictionary<IoItemUpdateFrequencyT, IoValueItemBaseDictionary>
	{
	}
}
