/*
 * Serialized shape of the connection list settings. It holds a Version attribute and a refresh
 * flag stored as text. It also holds a COM port range that defaults to 1 through 100, and the
 * connection records as Connection items inside a Connections element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ixmeto.G5.Common.Settings.Serialization
{
   public class ConnectionsXml
   {
      private static readonly Version ClassVersion = new Version(0, 0, 0, 1);

      private const string KeyVersion = "Version";
      private const string KeyRefreshConnectionList = "RefreshConnectionList";
      private const string KeyComPortStart = "ComPortStart";
      private const string KeyComPortEnd = "ComPortEnd";
      private const string KeyConnections = "Connections";
      private const string KeyConnection = "Connection";

      [XmlAttribute(KeyVersion)]
      public string FileVersion { get; set; } = ClassVersion.ToString();

      [XmlIgnore]
      public bool RefreshConnectionList { get; set; }

      [XmlElement(KeyRefreshConnectionList)]
      public string RefreshConnectionListText
      {
         get => RefreshConnectionList.Serialize();
         set => RefreshConnectionList = value.DeserializeCaseInsensitive();
      }

      [XmlElement(KeyComPortStart)]
      public int ComPortStart { get; set; } = 1;

      [XmlElement(KeyComPortEnd)]
      public int ComPortEnd { get; set; } = 100;

      /// <summary>
      /// The setter is private, so XmlSerializer reads the list through the getter and adds the
      /// parsed items to it.
      /// </summary>
      [XmlArray(KeyConnections)]
      [XmlArrayItem(KeyConnection)]
      public List<ConnectionXml> ConnectionList { get; private set; } = new List<ConnectionXml>();

      /// <summary>
      /// Adds one default ConnectionXml only when the list is empty; Connections calls this before
      /// it wraps the entries.
      /// </summary>
      internal void EnsureConnection()
      {
         if (!ConnectionList.Any()) ConnectionList.Add(new ConnectionXml());
      }
   }
}
