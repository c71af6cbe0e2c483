/*
 * Reads typed values out of XML scope files and writes a numeric map back to text. Every typed
 * getter first fetches an element's text through GetString and then converts it with the shared
 * FileIOCulture, handing its own default to the conversion. ReadValue searches the whole document
 * instead of one element's direct children, and ReadDate and ReadScopeFileType build on it.
 * GetString(Dictionary) writes the "key|value;key|value" text that GetDoubleDictionary parses,
 * using the same culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Ch.Ixmeto.Common;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.Extensions;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    public class BaseFileManager
    {
        /// <summary>
        /// Read once when the type is first used and shared by every parse and format below, so
        /// numbers written by GetString(Dictionary) are read back by GetDoubleDictionary with the
        /// same separators.
        /// </summary>
        private static readonly CultureInfo FileIOCulture = LocalizationSettingsBase.FileIOCultureInfo;
        public static string GetString(XElement element, string name, string defaultValue = "")
        {
            string value = defaultValue;
            // Only direct children are searched, and only the first child with this name counts.
            XElement node = element.Elements(name).FirstOrDefault();
            if (node != null)
            {
                value = node.Value;
            }
            // A child that exists but is empty also yields defaultValue, so a missing node and an
            // empty node read the same.
            value = string.IsNullOrEmpty(value) ? defaultValue : value;
            return value;
        }

        public static int GetInt(XElement element, string name, int defaultValue = 0)
        {
            // An empty string goes to the conversion, which gets this method's defaultValue as its
            // fallback.
            return GetString(element, name, "").ToInt32(defaultValue, FileIOCulture);
        }

        public static uint GetUInt32(XElement element, string name, uint defaultValue = 0)
        {
            return GetString(element, name, "").ToUInt32(FileIOCulture, defaultValue);
        }

        public static bool GetBoolean(XElement element, string name, bool defaultValue = false)
        {
            return GetString(element, name, "").ParseToBoolean(defaultValue);
        }

        public static int GetInt(XAttribute attribute)
        {
            // The attribute must not be null, since its Value is read directly; the fallback
            // passed is 0.
            return attribute.Value.ToInt32(0, FileIOCulture);
        }

        public static float GetFloat(XElement element, string name, float defaultValue = 0.0f)
        {
            return GetString(element, name, "").ToFloat(FileIOCulture, defaultValue);
        }

        public static Dictionary<double, double> GetDoubleDictionary(XElement element, string name)
        {
            Dictionary<double, double> dictionary = new Dictionary<double, double>();
            string value = GetString(element, name);
            if (value != string.Empty)
            {
                // Expected text looks like "1|2;3|4"; a trailing ';' gives an empty last piece,
                // which has no '|' and is skipped.
                string[] pairs = value.Split(';');
                if (pairs.Length > 0)
                {
                    for (int i = 0; i < pairs.Length; i++)
                    {
                        string[] values = pairs[i].Split('|');
                        if (values.Length == 2)
                        {
                            double value1 = values[0].ParseToDouble(FileIOCulture, double.NaN);
                            double value2 = values[1].ParseToDouble(FileIOCulture, double.NaN);
                            // Pairs whose key or value does not parse are dropped instead of
                            // failing the whole read.
                            if (!double.IsNaN(value1) && !double.IsNaN(value2))
                            {
                                // Dictionary.Add throws ArgumentException if the same key appears
                                // twice in the text.
                                dictionary.Add(value1, value2);
                            }
                        }
                    }
                }
            }
            return dictionary;
        }

        public static string GetString(Dictionary<double, double> values)
        {
            string value = string.Empty;
            int count = 0;
            foreach (KeyValuePair<double, double> item in values)
            {
                // The count finds the last entry so no trailing ';' is written; for {1:2, 3:4} the
                // result is "1|2;3|4", and an empty dictionary gives an empty string.
                if (count == values.Count - 1)
                {
                    value += string.Format("{0}|{1}", item.Key.ToString(FileIOCulture), item.Value.ToString(FileIOCulture));
                }
                else
                {
                    value += string.Format("{0}|{1};", item.Key.ToString(FileIOCulture), item.Value.ToString(FileIOCulture));
                }
                count++;
            }
            return value;
        }

        public static string ReadValue(XDocument document, string value)
        {
            string result = string.Empty;
            if (document.Root != null)
            {
                // Searches all descendants of the root in document order, not the root itself, and
                // takes the first element whose name matches without a namespace.
                XElement node = (from i in document.Root.Descendants()
                                 where i.Name == value
                                 select i).FirstOrDefault();
                if (node != null)
                {
                    result = node.Value;
                }
            }
            return result;
        }

        public static DateTime ReadDate(XDocument document, string value)
        {
            // An empty result, from a missing root or node, goes to the conversion with
            // DateTime.MinValue as its fallback.
            return ReadValue(document, value).ToDateTime(FileIOCulture, DateTime.MinValue);
        }

        public static ScopeFileType ReadScopeFileType(XDocument document, string value)
        {
            ScopeFileType scopeFileType = ScopeFileType.None;
            string v = ReadValue(document, value);
            // Matching is exact and case-sensitive; any other text, including the empty string
            // from a missing node, throws NotSupportedException.
            switch (v)
            {
                case "ScopeFile":
                    scopeFileType = ScopeFileType.ScopeFile;
                    break;
                case "CrashRecordFile":
                    scopeFileType = ScopeFileType.CrashRecordFile;
                    break;
                default:
                    throw new NotSupportedException();
            }
            return scopeFileType;
        }
    }
}
