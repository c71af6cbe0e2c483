/*
 * Writes booleans as XmlConvert text, "true" or "false". Reads them back with bool.Parse, which
 * ignores case and surrounding white space. Null, empty or unparsable text such as "1" gives the
 * default.
 */
using System;
using System.Xml;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public static class BooleanXmlSerializationExtension
   {
      public static string Serialize(this bool value)
      {
         return XmlConvert.ToString(value);
      }

      public static bool DeserializeCaseInsensitive(this string value, bool defaultValue = false)
      {
         if (string.IsNullOrEmpty(value))
            return defaultValue;

         try
         {
            return bool.Parse(value);
         } catch(FormatException)
         {
            return defaultValue;
         }
      }
   }
}
