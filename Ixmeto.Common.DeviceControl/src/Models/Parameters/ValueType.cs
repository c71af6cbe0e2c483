/*
 * Parameter value types as flags; each type except Unknown occupies its own distinct single bit.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
	[System.Serializable()]
	public enum ValueType
	{
		Unknown = 0,
		UInt16 = 0x01,
		SInt16 = 0x02,
		UInt32 = 0x04,
		SInt32 = 0x08,
		Float32 = 0x10,
		Hex = 0x400,
		String = 0x1000,
		Iq24 = 0x2000
	}
}
