using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ch.Ixmeto.Common.Utilities
{
  public static class StringHelper
  {
    private struct TZB
    {
      public string Zone;
      public int Bias;

      public TZB(string z, int b)
      {
        Zone = z;
        Bias = b;
      }
    }

    /// <summary>
    /// Groups: 1 day, 2 month name, 3 year (two or more digits), 4 hour, 5 minute, 6 optional
    /// second, 7 zone. A leading weekday is accepted but never checked against the date. Names are
    /// case-sensitive, and the single-letter zones skip "J".
    /// </summary>
    private static readonly Regex Rfc2822 = new Regex(
      @"\s*(?:(?:Mon|Tue|Wed|Thu|Fri|Sat|Sun)\s*,\s*)?(\d{1,2})\s+(Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec)\s+(\d{2,})\s+(\d{2})\s*:\s*(\d{2})\s*(?::\s*(\d{2}))?\s+([+\-]\d{4}|UT|GMT|EST|EDT|CST|CDT|MST|MDT|PST|PDT|[A-IK-Z])",
      RegexOptions.Compiled);

    /// <summary>
    /// The placeholder at index 0 makes IndexOf return a 1-based month ("Mar" gives 3), which
    /// DateTime expects. Matching is case-sensitive, like the regex.
    /// </summary>
    private static readonly ArrayList Months = new ArrayList(new[] {"ZeroIndex", "Jan", "Feb", "Mar", "Apr", "May",
        "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"});
    /// <summary>
    /// Bias is in minutes relative to GMT, with east positive. RFCTimeZoneToGmtBias divides by 60,
    /// so "EST" gives -5 hours.
    /// </summary>
    private static TZB[] ZoneBias = new[] {
        new TZB( "GMT", 0 ),
        new TZB( "UT" , 0),
        new TZB("EST", -5 * 60),
        new TZB("EDT", -4 * 60),
        new TZB("CST", -6 * 60),
        new TZB("CDT", -5 * 60),
        new TZB("MST", -7 * 60),
        new TZB("MDT", -6 * 60),
        new TZB("PST", -8 * 60),
        new TZB("PDT", -7 * 60),
        new TZB("Z", 0),
        new TZB("A", -1 * 60),
        new TZB("B", -2 * 60),
        new TZB("C", -3 * 60),
        new TZB("D", -4 * 60),
        new TZB("E", -5 * 60),
        new TZB("F", -6 * 60),
        new TZB("G", -7 * 60),
        new TZB("H", -8 * 60),
        new TZB("I", -9 * 60),
        new TZB("K", -10 * 60),
        new TZB("L", -11 * 60),
        new TZB("M", -12 * 60),
        new TZB("N", 60),
        new TZB("O", 2 * 60),
        new TZB("P", 3 * 60),
        new TZB("Q", 4 * 60),
        new TZB( "R", 3 * 60),
        new TZB("S", 6 * 60),
        new TZB("T", 3 * 60),
        new TZB("U", 8 * 60),
        new TZB( "V", 3 * 60),
         new TZB("W", 10 * 60),
        new TZB("X", 3 * 60),
        new TZB("Y", 12 * 60),
    };

    public const double Epsilon = 1e-12;

    /// <summary>
    /// Bounds the lookup loop over ZoneBias. It must stay equal to the number of entries, which is
    /// 35. If it is larger the loop indexes past the end; if smaller, the last zones are never
    /// found.
    /// </summary>
    private const int timeZones = 35;

    public static CultureInfo AppCultureInfo
    {
      get { return LocalizationSettingsBase.AppCultureInfo; }
    }

    /// <summary>
    /// Because of double rounding errors, it cannot be assumed that e.g. (0.65d + 0.0.25 = 0.90d).
    /// In order to solve this, the equality of two doubles must be compared as below.
    /// </summary>
    public static bool DoubleEqual(double a, double b)
    {
      if (Math.Abs(a - b) < Epsilon)
        return true;
      return false;
    }

    /// <summary>
    /// Calculates the unit vector between two points.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static PointF UnitVector(PointF a, PointF b)
    {
      // When both points are equal the distance is 0 and the zero vector is returned instead of
      // dividing by zero.
      PointF result = new PointF(b.X - a.X, b.Y - a.Y);

      double d = Math.Sqrt(result.X * result.X + result.Y * result.Y);
      if (d > 0)
      {
        result = new PointF((float)(1 / d * result.X), (float)(1 / d * result.Y));
      }
      return result;
    }

    public static byte[] StringToByteArray(string str)
    {
      // Empty text also throws ArgumentNullException, not only null.
      if (string.IsNullOrEmpty(str))
      {
        throw new ArgumentNullException(nameof(str));
      }

      return new UTF8Encoding().GetBytes(str);
    }

    public static string ByteArrayToString(byte[] dBytes)
    {
      // Null and empty arrays give an empty string.
      if (dBytes == null || dBytes.Length == 0)
      {
        return string.Empty;
      }
      return new UTF8Encoding().GetString(dBytes);
    }

    /// <summary>
    /// Parses the object into a int32
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static int Parse(object value, int defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;

          case TypeCode.Boolean:
            return (bool)value ? 1 : 0;

          case TypeCode.Int32:
            return (int)value;

          default:
            if (int.TryParse(value.ToString(), NumberStyles.Any, AppCultureInfo, out var parsedVal))
            {
              return parsedVal;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a float
    /// Force a Double to string Transformation, then to a float, because of different formats.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static float Parse(object value, float defaultValueIfNull)
    {

      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;

          case TypeCode.Boolean:
            return (bool)value ? 1 : 0;

          case TypeCode.Single:
            return (float)value;

          default:
            if (float.TryParse(value.ToString(), NumberStyles.Any, AppCultureInfo, out var parsedVal))
            {
              return parsedVal;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a double
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static double Parse(object value, double defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;

          case TypeCode.Boolean:
            return (bool)value ? 1 : 0;

          case TypeCode.Double:
            return (double)value;

          default:
            if (double.TryParse(value.ToString(), NumberStyles.Any, AppCultureInfo, out var parsedValue))
            {
              return parsedValue;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a double, using the number format of the given culture
    /// </summary>
    /// <param name="value"></param>
    /// <param name="cultureInfo"></param>
    /// <param name="defaultValue"></param>
    /// <returns></returns>
    public static double Parse(object value, CultureInfo cultureInfo, double defaultValue)
    {
      if (value != null && !(value is DBNull))
      {
        if (double.TryParse(value.ToString(), NumberStyles.Any, cultureInfo, out var parsedValue))
        {
          return parsedValue;
        }
        return defaultValue;
      }

      return defaultValue;
    }

    /// <summary>
    /// Double formatting function using the AppCultureInfo as CultureInfo
    /// </summary>
    /// <param name="value"></param>
    /// <param name="format"></param>
    /// <returns></returns>
    public static double FormatDouble(double value, string format)
    {
      return Parse(string.Format(format, value), LocalizationSettingsBase.AppCultureInfo, value);
    }

    /// <summary>
    /// Parses a hexadecimal string into a long value.
    /// </summary>
    /// <param name="hex">Hex value to be parsed</param>
    /// <param name="fallBack">Default value returned if there is an exception while parsing</param>
    /// <returns>parsed value if no exception, else returns fallback</returns>
    public static long HexToDecimal(string hex, long fallBack)
    {
      try
      {
        return long.Parse(hex, NumberStyles.HexNumber);
      }
      catch
      {
        return fallBack;
      }
    }

    /// <summary>
    /// Parses the value of a string into a decimal value.
    /// </summary>
    /// <param name="hex">hex value to be parsed</param>
    /// <param name="fallBack">Default value returned if there is an exception while parsing</param>
    /// <returns>decimal number if no exception, else fallback</returns>
    public static int HexadecimalToDecimal(string hex, int fallBack)
    {
      try
      {
        return int.Parse(hex, NumberStyles.HexNumber);
      }
      catch
      {
        return fallBack;
      }
    }

    /// <summary>
    /// Parses the object into a string
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static string Parse(object value, string defaultValueIfNull)
    {
      return value != null && !(value is DBNull) ? value.ToString() : defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a long
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static long Parse(object value, long defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;
          case TypeCode.Boolean:
            return (bool)value ? 1 : 0;

          default:
            if (long.TryParse(value.ToString(), NumberStyles.Any, AppCultureInfo, out var parsedVal))
            {
              return parsedVal;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// Parses a number of string format to a float.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="cultureInfo">Culture info for parsing, might be sopecial culture for special string format to make a numeric float</param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static float Parse(string value, CultureInfo cultureInfo, float defaultValueIfNull)
    {
      return !string.IsNullOrEmpty(value)
          ? !float.TryParse(value, NumberStyles.Any, cultureInfo, out var parsedVal)
              ? defaultValueIfNull
              : parsedVal
          : defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a unsigned int
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static uint Parse(object value, uint defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;
          case TypeCode.Boolean:
            return (bool)value ? 1u : 0u;

          default:
            if (uint.TryParse(value.ToString(), NumberStyles.Any, AppCultureInfo, out var parsedVal))
            {
              return parsedVal;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// Parses the object into a bool
    /// </summary>
    /// <param name="value"></param>
    /// <param name="defaultValueIfNull"></param>
    /// <returns></returns>
    public static bool Parse(object value, bool defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;

          case TypeCode.Boolean:
            return (bool)value;

          case TypeCode.String:
            var boolString = (string)value;
            switch (boolString)
            {
              case "1":
                return true;
              case "0":
                return false;
              case "true":
                return true;
              case "True":
                return true;
              case "TRUE":
                return true;
              case "false":
                return false;
              case "False":
                return false;
              case "FALSE":
                return false;
            }

            if (bool.TryParse(value.ToString(), out var parsedVal))
            {
              return parsedVal;
            }
            return defaultValueIfNull;

          // For non-string values only the text "True" or "False" is accepted. An integer 1 gives
          // the text "1", which fails here and returns the default. TryParseToBoolean does accept
          // that case.
          default:
            if (bool.TryParse(value.ToString(), out var parsedValue))
            {
              return parsedValue;
            }
            return defaultValueIfNull;
        }
      }

      return defaultValueIfNull;
    }

    /// <summary>
    /// On failure parsedBool is always false. DBNull has empty text, so it fails. "0" and "1" are
    /// accepted only after bool.TryParse rejects them.
    /// </summary>
    public static bool TryParseToBoolean(object value, out bool parsedBool)
    {
      parsedBool = false;

      if (value != null)
      {
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return false;

          case TypeCode.Boolean:
            parsedBool = (bool)value;
            return true;

          default:
            var type = value.ToString();

            if (bool.TryParse(type, out var parsedValue))
            {
              parsedBool = parsedValue;
              return true;
            }

            if (type == "0")
            {
              parsedBool = false;
              return true;
            }

            if (type == "1")
            {
              parsedBool = true;
              return true;
            }
            return false;
        }
      }
      return false;
    }

    /// <summary>
    /// Strings and integers go through ParseToDateTime, so 20240315 is read as yyyyMMdd. An integer
    /// 0 of any width returns the default. A DateTime value is returned as is.
    /// </summary>
    public static DateTime Parse(object value, DateTime defaultValueIfNull)
    {
      if (value != null && !(value is DBNull))
      {
        string dateValue = null;
        switch (Type.GetTypeCode(value.GetType()))
        {
          case TypeCode.Empty:
            return defaultValueIfNull;

          case TypeCode.String:
            dateValue = (string)value;
            break;

          case TypeCode.Int32:
            dateValue = Convert.ToInt32(value).ToString(AppCultureInfo);
            if (dateValue == "0")
            {
              return defaultValueIfNull;
            }
            break;

          case TypeCode.Int64:
            dateValue = Convert.ToInt64(value).ToString(AppCultureInfo);
            if (dateValue == "0")
            {
              return defaultValueIfNull;
            }
            break;

          case TypeCode.UInt32:
            dateValue = Convert.ToUInt32(value).ToString(AppCultureInfo);
            if (dateValue == "0")
            {
              return defaultValueIfNull;
            }
            break;

          case TypeCode.UInt64:
            dateValue = Convert.ToUInt64(value).ToString(AppCultureInfo);
            if (dateValue == "0")
            {
              return defaultValueIfNull;
            }
            break;

          case TypeCode.DateTime:
            return (DateTime)value;

          default:
            try
            {
              dateValue = value.ToString();
            }
            catch (Exception ex)
            {
              // The exception is rethrown as a plain Exception that carries only the message, so
              // the original type and stack are lost.
              throw new Exception(ex.Message);
            }

            break;
        }

        if (dateValue != null)
        {
          var parsedDate = DateTime.Now;

          try
          {
            parsedDate = ParseToDateTime(dateValue);
          }
          catch (Exception ex)
          {
            throw new Exception(ex.Message);
          }

          if (parsedDate.Equals(DateTime.Now))
          {
            return defaultValueIfNull;
          }

          return parsedDate;
        }
      }

      return defaultValueIfNull;
    }

    public static string DecimalToHexadecimal(int value)
    {
      return $"{value:X}";
    }

    public static string DecimalToHexadecimal(uint value)
    {
      return $"{value:X}";
    }

    /// <summary>
    /// Converts an integer date (yyyyMMdd, yyyyMM or yyyy) to a DateTime
    /// </summary>
    /// <param name="dateTimeValue"></param>
    /// <returns></returns>
    public static DateTime ParseFromIxmetoDate(int dateTimeValue)
    {
      // Zero or negative values return the current UTC time rather than throwing.
      if (dateTimeValue <= 0)
      {
        return DateTime.Now.ToUniversalTime();
      }

      // 20240315 gives 15 Mar 2024, 202403 gives 1 Mar 2024 and 2024 gives 1 Jan 2024. Any other
      // digit count returns the current UTC time. An impossible month or day, such as 20241301,
      // throws ArgumentOutOfRangeException.
      var ixmetoFileDateString = dateTimeValue.ToString(AppCultureInfo).Trim();
      if (ixmetoFileDateString.Length == 8)
      {
        return new DateTime(
            int.Parse(ixmetoFileDateString.Substring(0, 4)),
            int.Parse(ixmetoFileDateString.Substring(4, 2)),
            int.Parse(ixmetoFileDateString.Substring(6, 2)), 0, 0, 0, 0);
      }

      if (ixmetoFileDateString.Length == 6)
      {
        return new DateTime(
            int.Parse(ixmetoFileDateString.Substring(0, 4)),
            int.Parse(ixmetoFileDateString.Substring(4, 2)),
            1, 0, 0, 0, 0);
      }

      if (ixmetoFileDateString.Length == 4)
      {
        return new DateTime(
            int.Parse(ixmetoFileDateString.Substring(0, 4)),
            1, 1, 0, 0, 0, 0);
      }

      return DateTime.Now.ToUniversalTime();
    }

    /// <summary>
    /// This is the inverse of the 8-digit form of ParseFromIxmetoDate: 15 Mar 2024 gives 20240315.
    /// The time of day is dropped.
    /// </summary>
    public static int ToIxmetoDate(DateTime date)
    {
      return 10000 * date.Year + 100 * date.Month + date.Day;
    }

    /// <summary>
    /// Returns DateTimeObject set to parameter string
    /// </summary>
    /// <param name="dateTimeString">string representation of a date i.e (2008/08/08)</param>
    /// <returns>DateTimeobject set to parameter</returns>
    public static DateTime ParseToDateTime(string dateTimeString)
    {
      // Null or blank input does not throw; it returns the current UTC time. Callers cannot tell
      // this apart from a real date.
      if (dateTimeString == null)
        return DateTime.Now.ToUniversalTime();
      if (dateTimeString.Trim().Length == 0)
        return DateTime.Now.ToUniversalTime();


      // Exactly eight characters are read as yyyyMMdd, so "20080808" gives 8 Aug 2008. Six
      // characters mean yyyyMM and four mean yyyy. Non-digit text here makes int.Parse throw, and
      // nothing in this method catches it.
      if (dateTimeString.Trim().Length == 8)
      {
        return new DateTime(
            int.Parse(dateTimeString.Substring(0, 4)),
            int.Parse(dateTimeString.Substring(4, 2)),
            int.Parse(dateTimeString.Substring(6, 2)), 0, 0, 0, 0);
      }

      if (dateTimeString.Trim().Length == 6)
      {
        return new DateTime(
            int.Parse(dateTimeString.Substring(0, 4)),
            int.Parse(dateTimeString.Substring(4, 2)),
            1, 0, 0, 0, 0);
      }

      if (dateTimeString.Trim().Length == 4)
      {
        return new DateTime(
            int.Parse(dateTimeString.Substring(0, 4)),
            1, 1, 0, 0, 0, 0);
      }

      // Anything that is not 4, 6 or 8 characters long is tried first as an RFC 2822 date and then
      // with DateTime.Parse in the current culture.
      var match = Rfc2822.Match(dateTimeString);
      if (match.Success)
      {
        DateTime result;

        try
        {
          var day = int.Parse(match.Groups[1].Value);
          var month = Months.IndexOf(match.Groups[2].Value);
          var year = int.Parse(match.Groups[3].Value);

          // Convert year to 19xx or 20xx if it is only 2 digits.
          // This is a spec. recommendation.
          year = year < 50 ? 2000 + year : year < 1000 ? 1900 + year : year;

          var hour = int.Parse(match.Groups[4].Value);
          var minute = int.Parse(match.Groups[5].Value);
          var second = match.Groups[6].Success ? int.Parse(match.Groups[6].Value) : 0;
          var baseZone = match.Groups[7].Value;

          var baseDateTime = new DateTime(year, month, day, hour, minute, second);

          // Adjust date for included time zone.
          // Add hours because RFCTimeZoneToGmtBias returns negated value of hours.
          result = baseDateTime.AddHours(RFCTimeZoneToGmtBias(baseZone) * -1);
        }
        catch (Exception ex)
        {
          // Any failure in building the date, such as an invalid day or month, is logged here, and
          // the current UTC time is returned instead of throwing.
          Trace.WriteLine("rfc2822 date exception:" + ex.Message);
          for (var x = 0; x < match.Groups.Count; x++)
            Console.WriteLine("Found:'" + match.Groups[x] + "' at " + match.Groups[x].Index);

          return DateTime.Now.ToUniversalTime();
        }

        return result;
      }

      DateTime fallBackResult;

      try
      {
        fallBackResult = DateTime.Parse(dateTimeString);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("rfc2822 fallback to DateTime.Parse() exception:" + ex.Message);
        return DateTime.Now.ToUniversalTime();
      }

      return fallBackResult;
    }

    private static double RFCTimeZoneToGmtBias(string zone)
    {
      // A numeric offset must start with the sign. "-0130" gives -1 - 30/60 = -1.5 hours. Hours
      // are capped at 23 and minutes at 59.
      if (zone.IndexOfAny(new[] {'+', '-'}) == 0)
      {
        // Valid Z format [+|-]hhmm
        var dir = zone.Substring(0, 1) == "-" ? -1 : 1;
        var h = zone.Substring(1).TrimEnd();
        var hours = Math.Min(23, int.Parse(h.Substring(0, 2)));
        var mins = Math.Min(59, int.Parse(h.Substring(2, 2))) / 60.0;
        return dir * (hours + mins);
      }

      // Check for valid old style timezone names.

      string earthzone = zone.ToUpper().Trim();

      for (int i = 0; i < timeZones; i++)
        if (ZoneBias[i].Zone.Equals(earthzone))
          return ((double)ZoneBias[i].Bias) / 60;

      // An unknown zone name yields 0, so the time is treated as GMT.
      return 0.0;
    }

    /// <summary>
    /// Replaces New lines in source with the parament new value
    /// </summary>
    /// <param name="source"></param>
    /// <param name="newValue"></param>
    /// <returns></returns>
    public static string ReplaceNewLines(string source, string newValue)
    {
      return source.Replace(Environment.NewLine, newValue);
    }

    /// <summary>
    /// The colour is stored as its signed ARGB integer in decimal. Opaque colours have the top bit
    /// set and so are negative.
    /// </summary>
    public static string ColorToArgb(Color color)
    {
      return string.Format("{0}", color.ToArgb().ToString(AppCultureInfo));
    }

    /// <summary>
    /// Text that does not parse gives fallback.
    /// </summary>
    public static Color ColorFromArgb(string argbValue, Color fallback)
    {
      return int.TryParse(argbValue, NumberStyles.Any, AppCultureInfo, out var value) ? Color.FromArgb(value) : fallback;
    }

    /// <summary>
    /// \w also matches digits and underscores, so "a_1 b" gives ["a_1", "b"]. A null source throws.
    /// </summary>
    public static string[] GetWords(string source)
    {
      var matchCollection = Regex.Matches(source, @"\w{1,}");

      //Alloc output buffer
      var result = new string[matchCollection.Count];

      for (var i = 0; i < matchCollection.Count; i++)
        result[i] = matchCollection[i].Value;

      return result;
    }

    /// <summary>
    /// Returns an empty string when the source has no word characters.
    /// </summary>
    public static string GetFirstWord(string source)
    {
      var result = string.Empty;

      var matchCollection = Regex.Matches(source, @"\w{1,}");

      if (matchCollection.Count > 0)
      {
        result = matchCollection[0].Value;
      }

      return result;
    }

    /// <summary>
    /// generates a Stream from the parameter string
    /// </summary>
    /// <param name="s">String to be converted also see: StringToStreamHelper</param>
    /// <returns></returns>
    public static Stream GenerateStreamFromString(string s)
    {
      if (string.IsNullOrEmpty(s))
      {
        throw new ArgumentNullException(nameof(s));
      }

      var memStream = new MemoryStream();
      var writer = new StreamWriter(memStream);
      writer.Write(s);
      writer.Flush();
      memStream.Position = 0;
      return memStream;
    }

    /// <summary>
    /// Function will generate a unique string comparing the items in the existingStrings array to the baseString.
    /// If:
    /// existingStrings = [ "Identifier", "Identifier1", "AnotherIdentifier 3" ]
    /// and:
    /// baseString = "Identifier"
    /// result will be:
    /// "Identifier2"
    /// </summary>
    /// <param name="existingStrings"></param>
    /// <param name="baseString"></param>
    /// <returns></returns>
    public static string GenerateUniqueStringWithSequenceNumber(IEnumerable<string> existingStrings, string baseString)
    {
      if (string.IsNullOrEmpty(baseString))
      {
        throw new ArgumentException("baseString is null or empty.", nameof(baseString));
      }

      // A null list means there is nothing to clash with.
      if (existingStrings == null)
      {
        return baseString;
      }

      var uniqueString = baseString;
      var uniqueNumber = 1;
      while (existingStrings.Any(s => s == uniqueString))
      {
        uniqueString = $"{baseString}{uniqueNumber}";
        uniqueNumber++;
      }

      return uniqueString;
    }

    /// <summary>
    /// Converts a double to a string with an exponent that is a multiple of 3
    /// and a rounded mantissa of at most 3 digits:
    /// 0.345678 -> 346e-3, 2.345678 -> 2e0, 2345.678 -> 2e3
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string DoubleToEngineeringFormat(double value)
    {
      if (value == 0)
      {
        return "0e0";
      }

      var exponent = (int)(Math.Floor(Math.Log10(Math.Abs(value)) / 3.0) * 3.0);
      var base10 = value * Math.Pow(10, -exponent);

      // This guards against the mantissa reaching 1000 when Log10 rounds just below a multiple of
      // 3, and keeps it under 1000.
      if (Math.Abs(base10) >= 1000)
      {
        base10 /= 1000;
        exponent += 3;
      }

      // "##0" rounds to a whole number, so 2.345678 prints as "2e0".
      return $"{base10:##0}e{exponent}";
    }

    /// <summary>
    /// Formats a value and add the appropriate si unit symbol e.g.
    /// for si unit: k, M, G, T, ...., and note that rounding is not only
    /// done by using .N1
    /// if set to zero then there will be no mantisse, i.e. 0.005 W = 1m --> poor format
    /// </summary>
    /// <param name="valueSource"></param>
    /// <param name="baseSi"></param>
    /// <returns></returns>
    public static string DoubleToAutoSiUnitSymbol(double valueSource, string baseSi)
    {
      var log10Value = Math.Log10(Math.Abs(valueSource));

      // Values of magnitude 1 or more take the large prefixes. Smaller non-zero values take the
      // small ones below.
      if (Math.Abs(valueSource) >= 1f)
      {
        var value = (int)Math.Floor(log10Value);
        switch (value)
        {
          case 0:
          case 1:
          case 2:
            return $"{valueSource.ToString(AppCultureInfo)}{baseSi}";

          case 3:
          case 4:
          case 5:
            return $"{((valueSource) / 1000).ToString(AppCultureInfo)}{"k"}{baseSi}";

          case 6:
          case 7:
          case 8:
            return
                $"{((valueSource) / (1000 * 1000)).ToString(AppCultureInfo)}{"M"}{baseSi}";

          case 9:
          case 10:
          case 11:
            return
                $"{((valueSource) / (1000 * 1000 * 1000)).ToString(AppCultureInfo)}{"G"}{baseSi}";

          case 12:
          case 13:
          case 14:
            return
                $"{((valueSource) / (1000 * 1000 * 1000 * 1000L)).ToString(AppCultureInfo)}{"T"}{baseSi}";

          case 15:
          case 16:
          case 17:
            return
                $"{((valueSource) / (1000 * 1000 * 1000 * 1000L * 1000)).ToString(AppCultureInfo)}{"P"}{baseSi}";

          case 18:
          case 19:
          case 20:
            return
                $"{((valueSource) / (1000 * 1000 * 1000 * 1000L * 1000 * 1000)).ToString(AppCultureInfo)}{"E"}{baseSi}";

          case 21:
          case 22:
          case 23:
            return
                $"{((valueSource) / 1e21).ToString(AppCultureInfo)}{"Z"}{baseSi}";

          default:
            return
                $"{((valueSource) / 1e24).ToString(AppCultureInfo)}{"Y"}{baseSi}";
        }
      }

      if (Math.Abs(valueSource) > 0)
      {
        var value = (int)Math.Floor(log10Value);
        switch (value)
        {
          case -3:
          case -2:
          case -1:
            return $"{(valueSource * 1000).ToString(AppCultureInfo)}{"m"}{baseSi}";

          case -6:
          case -5:
          case -4:
            return $"{(valueSource * (1000 * 1000)).ToString(AppCultureInfo)}{"μ"}{baseSi}";

          case -9:
          case -8:
          case -7:
            return
                $"{((valueSource) * (1000 * 1000 * 1000)).ToString(AppCultureInfo)}{"n"}{baseSi}";

          case -12:
          case -11:
          case -10:
            return
                $"{((valueSource) * (1000 * 1000 * 1000 * 1000L)).ToString(AppCultureInfo)}{"p"}{baseSi}";

          case -15:
          case -14:
          case -13:
            return
                $"{((valueSource) * (1000 * 1000 * 1000 * 1000L * 1000)).ToString(AppCultureInfo)}{"f"}{baseSi}";

          case -18:
          case -17:
          case -16:
            return
                $"{((valueSource) * 1e18).ToString(AppCultureInfo)}{"a"}{baseSi}";

          case -21:
          case -20:
          case -19:
            return
                $"{((valueSource) * 1e21).ToString(AppCultureInfo)}{"z"}{baseSi}";

          default:
            return
                $"{(valueSource * 1e24).ToString(AppCultureInfo)}{"y"}{baseSi}";
        }
      }

      // Zero, which has no logarithm, prints as "0" followed by the base unit.
      return $"{0.ToString(AppCultureInfo)}{baseSi}";
    }


    /// <summary>
    /// Scales a double to the appropriate si unit symbol e.g.
    /// for si unit: k, M, G, T, ...., and note that rounding is not only
    /// done by using .N1
    /// if set to zero then there will be no mantisse, i.e. 0.005 W = 1m --> poor format
    /// </summary>
    /// <param name="valueSource"></param>
    /// <param name="baseSi"></param>
    /// <param name="siUnit"></param>
    /// <returns>scaled double, the string siUnit describes the corresponding Si-unit </returns>
    public static double DoubleToAutoSiUnitSymbol(double valueSource, string baseSi, out string siUnit)
    {
      // A null base unit is treated as empty, so siUnit is never null.
      if (baseSi == null)
      {
        baseSi = string.Empty;
      }

      var log10Value = Math.Log10(Math.Abs(valueSource));

      if (Math.Abs(valueSource) >= 1)
      {
        var value = (int)Math.Floor(log10Value);
        switch (value)
        {
          case 0:
          case 1:
          case 2:
            siUnit = baseSi;
            return valueSource;

          case 3:
          case 4:
          case 5:
            siUnit = $"{"k"}{baseSi}";
            return valueSource / 1000;

          case 6:
          case 7:
          case 8:
            siUnit = $"{"M"}{baseSi}";
            return valueSource / (1000 * 1000);

          case 9:
          case 10:
          case 11:
            siUnit = $"{"G"}{baseSi}";
            return (valueSource) / (1000 * 1000 * 1000);

          case 12:
          case 13:
          case 14:
            siUnit = $"{"T"}{baseSi}";
            return (valueSource) / (1000 * 1000 * 1000 * 1000L);

          case 15:
          case 16:
          case 17:
            siUnit = $"{"P"}{baseSi}";
            return (valueSource) / (1000 * 1000 * 1000 * 1000L * 1000);

          case 18:
          case 19:
          case 20:
            siUnit = $"{"E"}{baseSi}";
            return (valueSource) / (1000 * 1000 * 1000 * 1000L * 1000 * 1000);

          case 21:
          case 22:
          case 23:
            siUnit = $"{"Z"}{baseSi}";
            return (valueSource) / 1e21;

          default:
            siUnit = $"{"Y"}{baseSi}";
            return (valueSource) / 1e24;
        }
      }

      if (Math.Abs(valueSource) > 0)
      {
        var value = (int)Math.Floor(log10Value);
        switch (value)
        {
          case -3:
          case -2:
          case -1:
            siUnit = $"{"m"}{baseSi}";
            return valueSource * 1000;

          case -6:
          case -5:
          case -4:
            siUnit = $"{"μ"}{baseSi}";
            return valueSource * (1000 * 1000);

          case -9:
          case -8:
          case -7:
            siUnit = $"{"n"}{baseSi}";
            return (valueSource) * (1000 * 1000 * 1000);

          case -12:
          case -11:
          case -10:
            siUnit = $"{"p"}{baseSi}";
            return (valueSource) * (1000 * 1000 * 1000 * 1000L);

          case -15:
          case -14:
          case -13:
            siUnit = $"{"f"}{baseSi}";
            return (valueSource) * (1000 * 1000 * 1000 * 1000L * 1000);

          case -18:
          case -17:
          case -16:
            siUnit = $"{"a"}{baseSi}";
            return (valueSource) * 1e18;

          case -21:
          case -20:
          case -19:
            siUnit = $"{"z"}{baseSi}";
            return (valueSource) * 1e21;

          default:
            siUnit = $"{"y"}{baseSi}";
            return valueSource * 1e24;
        }
      }

      // Zero returns 0 with the plain base unit.
      siUnit = baseSi;
      return 0.0;
    }
  }
}
