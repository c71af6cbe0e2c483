/*
 * Item update rates: unknown, manual and two frequency settings.
 */
using System;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	[Serializable()]
	public enum IoItemUpdateFrequencyT
	{
		EUnknown,
		EManual,
		E0_5Hz,
		E1Hz
	}
}
