/*
 * Maps a .NET TypeCode to the width class of a value item: 8- and 16-bit integers give BitWidth16,
 * 32-bit integers and Single give BitWidth32, 64-bit integers and Double give BitWidth64, and
 * String gives String. Any other code, such as Boolean or Object, falls to Block.
 */
using System;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	public static class ValueItemDataTypeExtension
	{
		/// <summary>
		/// The receiver value is not read, so the result depends only on typeCode.
		/// </summary>
		public static ValueItemDataType FromTypeCode (this ValueItemDataType dataType, TypeCode typeCode)
		{
			var data = ValueItemDataType.Unknown;

			switch (typeCode)
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
					data = ValueItemDataType.BitWidth16;
					break;

				case TypeCode.Int16:
				case TypeCode.UInt16:
					data = ValueItemDataType.BitWidth16;
					break;

				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Single:
					data = ValueItemDataType.BitWidth32;
					break;

				case TypeCode.String:
					data = ValueItemDataType.String;
					break;

				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Double:
					data = ValueItemDataType.BitWidth64;
					break;

				default:
					data = ValueItemDataType.Block;
					break;
			}
			return data;
		}
	}
}
