/*
 * Keeps a list of Connection wrappers that runs parallel to the ConnectionXml list inside a
 * ConnectionsXml record, so edits through a wrapper reach the serialized settings. The constructor
 * first makes sure the record holds at least one connection, then wraps each entry in order, so
 * wrapper index i matches record index i. Add and Reset change both lists together to keep them in
 * step. ConnectOver builds display strings for the connection at an index.
 */
using System;
using System.Collections.Generic;

using Ixmeto.G5.Common.Settings.Serialization;

namespace Ixmeto.G5.Common.Settings
{
   public class Connections
   {
      public bool RefreshConnectionList
      {
         get => SettingsData.RefreshConnectionList;
         set => SettingsData.RefreshConnectionList = value;
      }

      public int ComPortStart
      {
         get => SettingsData.ComPortStart;
         set => SettingsData.ComPortStart = value;
      }

      public int ComPortEnd
      {
         get => SettingsData.ComPortEnd;
         set => SettingsData.ComPortEnd = value;
      }

      internal ConnectionsXml SettingsData { get; private set; }

      public List<Connection> ConnectionList { get; private set; } = new List<Connection>();

      public Connections(ConnectionsXml settingsData)
      {
         SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));

         // Must run before wrapping: an empty record gets one default serial connection, so index
         // 0 always exists after construction.
         settingsData.EnsureConnection();
         InitializeConnectionList(settingsData.ConnectionList);
      }

      public void Reset()
      {
         ConnectionList.Clear();

         // Clears the record's list too, so the saved settings lose all connections, not just the
         // in-memory wrappers.
         SettingsData.ConnectionList.Clear();

         RefreshConnectionList = false;
      }

      public void Add(Connection settings)
      {
         if (settings == null)
            return;

         ConnectionList.Add(settings);

         // Adds the wrapper's own record, not a copy, so later edits through the wrapper land in
         // the saved list. A null argument is ignored.
         SettingsData.ConnectionList.Add(settings.SettingsData);
      }

      public void Add(IList<Connection> connections)
      {
         if (connections == null)
            return;

         foreach (Connection c in connections)
            Add(c);

      }

      public Connection GetConnection(uint index)
      {
         // Valid indexes run from 0 to Count minus 1; with two connections, index 2 throws
         // ArgumentException.
         if (index >= ConnectionList.Count)
            throw new ArgumentException(nameof(index));

         return ConnectionList[(int)index];
      }

      public void SetEthernetTargetPortNr(uint index, string port)
      {
         GetConnection(index).SetEthernetTargetPortNr(port);
      }

      public void ConnectOver(uint index, out string connectOver, out string connectionInfo)
      {
         // Both outputs start empty. An index out of range, or a medium text matching neither
         // constant, returns two empty strings instead of throwing.
         connectOver = connectionInfo = string.Empty;

         if (index >= ConnectionList.Count)
            return;

         var connection = ConnectionList[(int)index];
         if (connection.ConnectionMedium == ConnectionXml.ConnectionMediumValueSerial)
         {
            // For ComPort 3 this gives "COM3", with "USB" as the route label.
            connectionInfo = $"COM{connection.Serial.ComPort}";
            connectOver = "USB";
         }

         if (connection.ConnectionMedium == ConnectionXml.ConnectionMediumValueEthernet)
         {
            // Joins the target address and the port with " : ", and uses "Ethernet" as the route
            // label.
            connectionInfo = $"{connection.Ethernet.TargetIpAddress} : {connection.Ethernet.TargetPortNr}";
            connectOver = ConnectionXml.ConnectionMediumValueEthernet;
         }
      }

      private void InitializeConnectionList(List<ConnectionXml> settingsDatas)
      {
         // Clearing first means the wrappers hold only the record's entries, with nothing left
         // over.
         ConnectionList.Clear();

         foreach (ConnectionXml settingsData in settingsDatas)
            ConnectionList.Add(new Connection(settingsData));
      }
   }
}
