/*
 * Serialized shape of serial port settings with a Version attribute. ComPort starts at 0, BaudRate
 * at 921600 and AnswerTimeout at 1000.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public class SerialXml
   {
      private static readonly Version ClassVersion = new Version(0, 0, 0, 2);

      public const int AnswerTimeoutDefault = 1000;
      /// <summary>
      /// SerialSettings also puts this value last in its default list of offered baud rates.
      /// </summary>
      public const int BaudRateDefault = 921600;

      private const string KeyVersion = "Version";
      private const string KeyComPort = "ComPort";
      private const string KeyBaudRate = "BaudRate";
      private const string KeyAnswerTimeout = "AnswerTimeout";

      [XmlAttribute(KeyVersion)]
      public string FileVersion { get; set; } = ClassVersion.ToString();

      [XmlElement(KeyComPort)]
      public int ComPort { get; set; }

      [XmlElement(KeyBaudRate)]
      public int BaudRate { get; set; } = BaudRateDefault;

      [XmlElement(KeyAnswerTimeout)]
      public int AnswerTimeout { get; set; } = AnswerTimeoutDefault;
   }
}
