namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System.Collections.Generic;

    /// <summary>
    /// 
    /// </summary>
	public class StopRequestDictionary : Dictionary<IoItemUpdateFrequencyT, bool>
	{
	}
}
