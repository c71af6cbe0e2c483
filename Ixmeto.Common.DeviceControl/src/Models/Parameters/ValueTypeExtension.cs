/*
 * Maps an XSD value-type name to the ValueType enum, ignoring case. HEX is stored as UInt16 and
 * IQ24 as SInt32, and any other name gives Unknown.
 */
using System;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
  public static class ValueTypeExtension
  {

    /// <summary>
    /// convert a xsd value type string to ValueType enum
    /// </summary>
    public static ValueType ToDeviceVariableDataType(this string dataType)
    {
      ValueType result = ValueType.Unknown;
      // Upper-casing lets "sint16" match; a null name throws NullReferenceException here.
      switch (dataType.ToUpper())
      {
        case "UINT16":
        case "HEX":
          result = ValueType.UInt16;
          break;
        case "SINT16":
          result = ValueType.SInt16;
          break;
        case "UINT32":
          result = ValueType.UInt32;
          break;
        case "SINT32":
        case "IQ24":
          result = ValueType.SInt32;
          break;
        case "FLOAT":
          result = ValueType.Float32;
          break;
      }

      return result;
    }
  }
}
