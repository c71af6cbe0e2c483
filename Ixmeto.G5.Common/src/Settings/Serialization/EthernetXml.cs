/*
 * Serialized shape of a connection's Ethernet settings. It has a Version attribute, a
 * connect-by-name flag stored as text, target and host names and addresses, ports and an answer
 * timeout. Names default to empty and both addresses to the all-zero IPv4 text, so a new record is
 * complete.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public class EthernetXml
   {
      private static readonly Version ClassVersion = new Version(0, 0, 0, 2);

      /// <summary>
      /// EthernetSettings uses this as the parse default for port text.
      /// </summary>
      public const int DefaultPortNumber = 2000;
      /// <summary>
      /// The initializers below repeat 2000 as literals, so changing these constants does not
      /// change a new record's defaults.
      /// </summary>
      public const int EthernetConnectionAnswerTimeoutDefault = 2000;

      private const string KeyVersion = "Version";
      private const string KeyConnectByName = "ConnectByName";
      private const string KeyTargetName = "TargetName";
      private const string KeyTargetIpAddress = "TargetIpAddress";
      private const string KeyTargetPort = "TargetPort";
      private const string KeyHostIpAddress = "HostIpAddress";
      private const string KeyHostName = "HostName";
      private const string KeyHostPort = "HostPort";
      private const string KeyAnswerTimeout = "AnswerTimeout";

      [XmlAttribute(KeyVersion)]
      public string FileVersion { get; set; } = ClassVersion.ToString();

      [XmlIgnore]
      public bool ConnectByName { get; set; } = false;

      [XmlElement(KeyConnectByName)]
      public string ConnectByNameText
      {
         get => ConnectByName.Serialize();

         // Empty or unparsable text sets false.
         set => ConnectByName = value.DeserializeCaseInsensitive();
      }

      [XmlElement(KeyTargetName)]
      public string TargetName { get; set; } = string.Empty;

      [XmlElement(KeyTargetIpAddress)]
      public string TargetIpAddress { get; set; } = "0.0.0.0";

      [XmlElement(KeyTargetPort)]
      public int TargetPortNr { get; set; } = 2000;

      [XmlElement(KeyHostIpAddress)]
      public string HostIpAddress { get; set; } = "0.0.0.0";

      [XmlElement(KeyHostName)]
      public string HostName { get; set; } = string.Empty;

      /// <summary>
      /// Has no initializer, so it starts at 0, unlike the target port's 2000.
      /// </summary>
      [XmlElement(KeyHostPort)]
      public int HostPortNr { get; set; }

      [XmlElement(KeyAnswerTimeout)]
      public int AnswerTimeout { get; set; } = 2000;
   }
}
