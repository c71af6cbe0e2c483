using System;
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   /// <summary>
   /// Root of the common settings file; both child sections start as defaults, so a file without
   /// them still loads.
   /// </summary>
   public class ApplicationSettingsCommonXml
   {
      private static readonly Version ClassVersion = new Version(0, 0, 0, 2);

      private const string KeyCommonVersion = "CommonVersion";
      private const string KeyConnectionSettings = "ConnectionSettings";
      private const string KeySupportFileExportSettings = "SupportFileExportSettings";

      [XmlAttribute(KeyCommonVersion)]
      public string CommonFileVersion { get; set; } = ClassVersion.ToString();

      [XmlElement(KeyConnectionSettings)]
      public ConnectionsXml ConnectionsXml { get; set; } = new ConnectionsXml();

      [XmlElement(KeySupportFileExportSettings)]
      public SupportFileExportXml SupportFileExportXml { get; set; } = new SupportFileExportXml();
   }
}
