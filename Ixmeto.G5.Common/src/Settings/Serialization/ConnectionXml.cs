/*
 * Serialized shape of one connection: a Version attribute, the medium as text, three flags, and
 * nested serial and Ethernet records. Each flag is a bool marked XmlIgnore, paired with a string
 * property that XmlSerializer writes instead; the pair converts through
 * BooleanXmlSerializationExtension. A new record is a serial connection with every flag false.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public class ConnectionXml
   {
      private static readonly Version ClassVersion = new Version(0, 0, 0, 2);

      /// <summary>
      /// Connection writes only these two texts, and Connections compares the medium against them
      /// exactly, so other spellings match neither.
      /// </summary>
      public const string ConnectionMediumValueSerial = "Serial";
      public const string ConnectionMediumValueEthernet = "Ethernet";

      private const string KeyVersion = "Version";
      private const string KeyConnectionMedium = "ConnectionMedium";
      private const string KeyEnableWatchdog = "EnableWatchdog";
      private const string KeyAutoReconnect = "AutoReconnect";
      private const string KeyAbortOnError = "AbortOnError";
      private const string KeySerialSettings = "SerialSettings";
      private const string KeyEthernetSettings = "EthernetSettings";

      [XmlAttribute(KeyVersion)]
      public string FileVersion { get; set; } = ClassVersion.ToString();

      [XmlElement(KeyConnectionMedium)]
      public string ConnectionMedium { get; set; } = ConnectionMediumValueSerial;

      [XmlIgnore]
      public bool EnableWatchdog { get; set; } = false;

      [XmlElement(KeyEnableWatchdog)]
      public string EnableWatchdogText
      {
         get => EnableWatchdog.Serialize();
         // Empty or unparsable text such as "yes" sets the flag to false, not to its previous
         // value. The other two flags behave the same way.
         set => EnableWatchdog = value.DeserializeCaseInsensitive();
      }

      [XmlIgnore]
      public bool AutoReconnect { get; set; } = false;

      [XmlElement(KeyAutoReconnect)]
      public string AutoReconnectText
      {
         get => AutoReconnect.Serialize();
         set => AutoReconnect = value.DeserializeCaseInsensitive();
      }

      [XmlIgnore]
      public bool AbortOnError { get; set; } = false;

      [XmlElement(KeyAbortOnError)]
      public string AbortOnErrorText
      {
         get => AbortOnError.Serialize();
         set => AbortOnError = value.DeserializeCaseInsensitive();
      }
      /// <summary>
      /// Connection and its wrappers hold these nested objects themselves, so replacing one of them
      /// after a wrapper exists cuts that wrapper off.
      /// </summary>
      [XmlElement(KeySerialSettings)]
      public SerialXml Serial { get; set; } = new SerialXml();

      [XmlElement(KeyEthernetSettings)]
      public EthernetXml Ethernet { get; set; } = new EthernetXml();
   }
}
