/*
 * Serialized support file export settings: the last export path, null until set, and a maximum
 * incident export count that defaults to 500.
 */
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public class SupportFileExportXml
   {
      private const string KeyMaximumIncidentExportCount = "MaximumIncidentExportCount";
      private const string KeyLastUsedExportPath = "LastUsedExportPath";

      [XmlElement(KeyLastUsedExportPath)]
      public string LastUsedExportPath { get; set; }

      [XmlElement(KeyMaximumIncidentExportCount)]
      public uint MaximumIncidentExportCount { get; set; } = 500;
   }
}
