namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System.Collections.Generic;
	using System.Timers;

    /// <summary>
    /// 
    /// </summary>
	public class UpdateTimerDictionary : Dictionary<IoItemUpdateFrequencyT, Timer>
	{
	}
}
