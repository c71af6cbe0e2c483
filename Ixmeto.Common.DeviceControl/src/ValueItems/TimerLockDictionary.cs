namespace Ixmeto.Common.DeviceControl.ValueItems
{
	using System.Collections.Generic;
	using System.Threading;

    /// <summary>
    /// 
    /// </summary>
	public class TimerLockDictionary : Dictionary<IoItemUpdateFrequencyT, ReaderWriterLockSlim>
	{
	}
}
