/*
 * Maps the device data-type names used in parameter and grid files to a storage width, to a CLR
 * type and to display text. The names are string constants matched exactly and case-sensitively by
 * each switch. ToValueItemDataType and ToType classify a name, and ToValueString formats a raw
 * value for it when the supplied TypeCode matches what that name expects. An unknown name gives
 * Unknown, null or an empty string rather than an exception. MaskedBitString serves the BIT0 to
 * BIT15 names, each of which shows one bit of a 16-bit word.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
  public static class ValueDataType
  {

    /// <summary>
    /// These are the type names as they appear in the files. Every switch below compares them with
    /// exact, case-sensitive matching, so "uint16" is unknown here, unlike ValueTypeExtension,
    /// which upper-cases the name first.
    /// </summary>
    public const string UInt8T = "UINT8";
    public const string UInt16T = "UINT16";
    public const string BooleanT = "BOOLEAN";
    public const string SInt16T = "SINT16";
    public const string UInt32T = "UINT32";
    public const string SInt32T = "SINT32";
    public const string HexT = "HEX";
    public const string VisibleStringT = "VISIBLE_STRING";
    public const string Iq24T = "IQ24";
    public const string BinT = "BIN";
    public const string FloatT = "FLOAT";
    public const string ByteT = "BYTE";
    public const string AsciiT = "ASCII";
    /// <summary>
    /// BIT0 to BIT15 each select one bit of a 16-bit word, with bit 0 the least significant; see
    /// MaskedBitString.
    /// </summary>
    public const string Bit0T = "BIT0";
    public const string Bit1T = "BIT1";
    public const string Bit2T = "BIT2";
    public const string Bit3T = "BIT3";
    public const string Bit4T = "BIT4";
    public const string Bit5T = "BIT5";
    public const string Bit6T = "BIT6";
    public const string Bit7T = "BIT7";
    public const string Bit8T = "BIT8";
    public const string Bit9T = "BIT9";
    public const string Bit10T = "BIT10";
    public const string Bit11T = "BIT11";
    public const string Bit12T = "BIT12";
    public const string Bit13T = "BIT13";
    public const string Bit14T = "BIT14";
    public const string Bit15T = "BIT15";

    /// <summary>
    /// IQ24 is fixed point with 24 fractional bits, so a raw value of 0x1000000 means 1.0 and
    /// 0x800000 means 0.5.
    /// </summary>
    public const int FactorFloatToIq24 = 0x1000000;     // 24 bits fraction (2^24:  16777216)
    /// <summary>
    /// This is the reciprocal 2^-24, computed in double and then narrowed to float; multiplying a
    /// raw IQ24 integer by it gives the real value, e.g. 8388608 * 2^-24 = 0.5.
    /// </summary>
    public const float FactorIq24ToFloat = (float)(1.0 / FactorFloatToIq24);

    /// <summary>
    /// Holds all known type names, one per constant, 29 entries in all.
    /// </summary>
    public static IList<string> List { get; } = new List<string>
    {
      AsciiT,
      BinT,
      Bit0T,
      Bit1T,
      Bit2T,
      Bit3T,
      Bit4T,
      Bit5T,
      Bit6T,
      Bit7T,
      Bit8T,
      Bit9T,
      Bit10T,
      Bit11T,
      Bit12T,
      Bit13T,
      Bit14T,
      Bit15T,
      BooleanT,
      ByteT,
      FloatT,
      HexT,
      Iq24T,
      SInt16T,
      SInt32T,
      UInt8T,
      UInt16T,
      UInt32T,
      VisibleStringT
    };

    /// <summary>
    /// Sorts a type name into a storage width: 16-bit for the single-register names, including
    /// SINT16, HEX and the BIT names; 32-bit for UINT32, SINT32, IQ24 and FLOAT; String for
    /// VISIBLE_STRING. A null, lowercase or unlisted name stays Unknown.
    /// </summary>
    public static ValueItemDataType ToValueItemDataType(this string dataType)
    {
      ValueItemDataType result = ValueItemDataType.Unknown;
      switch (dataType)
      {
        case UInt8T:
        case UInt16T:
        case BooleanT:
        case SInt16T:
        case BinT:
        case HexT:
        case ByteT:
        case AsciiT:
        case Bit0T:
        case Bit1T:
        case Bit2T:
        case Bit3T:
        case Bit4T:
        case Bit5T:
        case Bit6T:
        case Bit7T:
        case Bit8T:
        case Bit9T:
        case Bit10T:
        case Bit11T:
        case Bit12T:
        case Bit13T:
        case Bit14T:
        case Bit15T:
          result = ValueItemDataType.BitWidth16;
          break;

        case UInt32T:
        case SInt32T:
        case Iq24T:
        case FloatT:
          result = ValueItemDataType.BitWidth32;
          break;

        case VisibleStringT:
          result = ValueItemDataType.String;
          break;
      }

      return result;
    }

    /// <summary>
    /// Formats with the invariant culture, so the output does not depend on the machine's regional
    /// settings.
    /// </summary>
    public static string ToValueString<T>(this string dataType, TypeCode typeCode, T dataValue)
    {
      return dataType.ToValueString<T>(typeCode, dataValue, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Turns a raw value into text for the given type name. Each case acts only when typeCode is
    /// the TypeCode its cast expects; otherwise the result stays empty, as it does for an unknown
    /// name. The value is unboxed through object, so dataValue must really hold that exact type: a
    /// typeCode of UInt16 with an int inside throws InvalidCastException.
    /// </summary>
    public static string ToValueString<T>(this string dataType, TypeCode typeCode, T dataValue, CultureInfo cultureInfo)
    {
      string result = string.Empty;

      switch (dataType)
      {
        case UInt8T:
          // UINT8 keeps only the low byte of the 16-bit word, so 0x1234 becomes 0x34 and is shown
          // as "52".
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            value = (ushort)(value & 0xff);
            result = value.ToString("D", cultureInfo);
          }
          break;
        case UInt16T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = value.ToString("D", cultureInfo);
          }
          break;
        case BinT:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            // BIN, BOOLEAN, BYTE and ASCII hand the 16-bit word to GridfileItemValidator for their
            // text.
            result = GridfileItemValidator.FormatBinValue(value);
          }
          break;
        case BooleanT:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = GridfileItemValidator.FormatBooleanValue(value);
          }
          break;
        case ByteT:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = GridfileItemValidator.FormatByteValue(value);
          }
          break;
        case AsciiT:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = GridfileItemValidator.FormatToAsciiValue(value);
          }
          break;
        case Bit0T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            // Shows bit 0 as "0" or "1"; the BIT cases that follow differ only in the bit number
            // passed.
            result = MaskedBitString(value, 0);
          }
          break;
        case Bit1T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 1);
          }
          break;
        case Bit2T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 2);
          }
          break;
        case Bit3T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 3);
          }
          break;
        case Bit4T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 4);
          }
          break;
        case Bit5T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 5);
          }
          break;
        case Bit6T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 6);
          }
          break;
        case Bit7T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 7);
          }
          break;
        case Bit8T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 8);
          }
          break;
        case Bit9T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 9);
          }
          break;
        case Bit10T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 10);
          }
          break;
        case Bit11T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 11);
          }
          break;
        case Bit12T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 12);
          }
          break;
        case Bit13T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 13);
          }
          break;
        case Bit14T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 14);
          }
          break;
        case Bit15T:
          if (typeCode == TypeCode.UInt16)
          {
            ushort value = (ushort)(object)dataValue;
            result = MaskedBitString(value, 15);
          }
          break;

        // SINT16 expects TypeCode.Int16, not UInt16 like the cases above.
        case SInt16T:
          {
            if (typeCode == TypeCode.Int16)
            {
              short value = (short)(object)dataValue;
              result = value.ToString("D", cultureInfo);
            }
          }
          break;

        case UInt32T:
          if (typeCode == TypeCode.UInt32)
          {
            uint value = (uint)(object)dataValue;
            result = value.ToString("D", cultureInfo);
          }
          break;

        case SInt32T:
          if (typeCode == TypeCode.Int32)
          {
            int value = (int)(object)dataValue;
            result = value.ToString("D", cultureInfo);
          }
          break;

        // HEX reads a signed short, but X4 prints its two's complement bits, so -1 gives "0xFFFF"
        // and 255 gives "0x00FF".
        case HexT:
          {
            if (typeCode == TypeCode.Int16)
            {
              short value = (short)(object)dataValue;
              result = "0x" + value.ToString("X4", cultureInfo);
            }
          }
          break;

        // The string passes through unchanged; a null string yields null rather than an empty
        // string.
        case VisibleStringT:
          if (typeCode == TypeCode.String)
          {
            string value = (string)(object)dataValue;
            result = value;
          }
          break;

        case Iq24T:
          {
            // IQ24 expects the raw Int32 and scales it, so 16777216 becomes 1.0, shown in exponent
            // notation as "1.00000e+000".
            if (typeCode == TypeCode.Int32)
            {
              int value = (int)(object)dataValue;
              float floatVal = value * FactorIq24ToFloat;
              result = floatVal.ToString("e5", cultureInfo);
            }
          }
          break;
        case FloatT:
          if (typeCode == TypeCode.Single)
          {
            var value = (float)(object)dataValue;
            // Uses exponent notation with five decimals, e.g. 0.5f gives "5.00000e-001".
            result = value.ToString("e5", cultureInfo);
          }
          break;
      }

      return result;
    }

    /// <summary>
    /// Gives the CLR type that holds a value of this type name: UInt16 for the single-register
    /// names, including UINT8 and the BIT names; Int16 for SINT16 and HEX; UInt32 and Int32 for the
    /// 32-bit integers; Single for FLOAT and IQ24; string for VISIBLE_STRING. An unknown name
    /// returns null.
    /// </summary>
    public static Type ToType(this string dataType)
    {
      Type result = null;
      switch (dataType)
      {
        case UInt8T:
        case UInt16T:
        case BooleanT:
        case BinT:
        case ByteT:
        case AsciiT:
        case Bit0T:
        case Bit1T:
        case Bit2T:
        case Bit3T:
        case Bit4T:
        case Bit5T:
        case Bit6T:
        case Bit7T:
        case Bit8T:
        case Bit9T:
        case Bit10T:
        case Bit11T:
        case Bit12T:
        case Bit13T:
        case Bit14T:
        case Bit15T:
          result = typeof(UInt16);
          break;

        case SInt16T:
        case HexT:
          result = typeof(Int16);
          break;

        case UInt32T:
          result = typeof(UInt32);
          break;

        case SInt32T:
          result = typeof(Int32);
          break;

        case FloatT:
        case Iq24T:
          result = typeof(Single);
          break;

        case VisibleStringT:
          result = typeof(string);
          break;
      }

      return result;
    }

    #region helper methods

    /// <summary>
    /// Extracts one bit as "0" or "1". For value 0x0008 and bit 3, the mask is 8 and (8 &amp; 8)
    /// &gt;&gt; 3 is 1, so the result is "1"; the same value with bit 2 gives "0".
    /// </summary>
    private static string MaskedBitString(ushort value, ushort bitNumber)
    {
      int bitMask = 1 << bitNumber;
      int bitValue = (value & bitMask) >> bitNumber;
      return $"{bitValue}";
    }

    #endregion
  }
}
