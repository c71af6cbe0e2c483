/*
 * Time units from minutes down to microseconds, largest first.
 */
namespace Ixmeto.Common.DeviceControl.Models
{
    [System.Serializable()]
	public enum TimeUnitType
	{
		Minute,
		Second,
		Millisecond,
		Microsecond
	}
}
