/*
 * Bundles a ValueItem with a success flag and an error message into one immutable value that is
 * returned as a unit.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	public struct ValueItemArrangerResult
	{
		public ValueItemArrangerResult(ValueItem valueItem, bool success, string error)
		{
			ValueItem = valueItem;
			Success = success;
			ErrorMessage = error;
		}

		public ValueItem ValueItem { get; }
		public bool Success { get; }
		public string ErrorMessage { get; }
	}
}
