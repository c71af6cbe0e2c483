/*
 * Wraps the standard TryParse calls for float and int, plus a string pass-through, around one
 * culture fixed at construction; each method returns success as a bool and the value through an
 * out parameter.
 */
using System;
using System.Globalization;

namespace Ch.Ixmeto.Common.Utilities
{
  public class StringParser
  {
    private readonly CultureInfo _cultInfo;

    private StringParser() { }
    public StringParser(CultureInfo cultInfo)
    {
      _cultInfo = cultInfo;

    }

    public bool ParseStringToFloat(string input, out float parsedValue)
    {
      try
      {
        // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
        // whitespace but no thousands separators, so "1,234.5" fails.
        return float.TryParse(input, NumberStyles.Float, _cultInfo, out parsedValue);
      }
      catch (Exception)
      {
        parsedValue = float.NaN;
        return false;
      }
    }

    public bool ParseStringToInt(string input, out int parsedValue)
    {
      try
      {
        return int.TryParse(input, NumberStyles.Integer, _cultInfo, out parsedValue);
      }
      catch (Exception)
      {
        parsedValue = 0;
        return false;
      }
    }

    public bool ParseStringToString(string input, out string parsedValue)
    {
      try
      {
        // Null input gives an empty string and false rather than null.
        if (input == null)
        {
          parsedValue = string.Empty;
          return false;
        }

        // string.ToString(IFormatProvider) returns the same string, so the culture does not change
        // the text.
        parsedValue = input.ToString(_cultInfo);
        return true;
      }
      catch (Exception)
      {
        parsedValue = input;
        return false;
      }
    }
  }
}
