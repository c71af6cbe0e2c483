using System;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	/// <summary>
	/// Merge the ValueType from ProtocolSDKType with values for GUI handling
	/// Must be merged again when they are Guis are refactored to work with value items
	/// </summary>
	[Serializable()]
	public enum ValueItemDataType
	{
		/// <summary>
		/// Sequential codes, unlike the bit-flag values of the parameter ValueType.
		/// </summary>
		Unknown = 0x0,
		BitWidth16 = 0x01,
		BitWidth32 = 0x02,
		BitWidth64 = 0x03,
		Block = 0x04,
		String = 0x05
	}
}
