/*
 * Wraps one ConnectionXml record so that reading or setting the flags and the medium text acts
 * directly on the object that gets serialized. The constructor builds the Serial and Ethernet
 * wrappers over the record's own nested SerialXml and EthernetXml, so all three share the same
 * data. The chosen medium is held twice: as an EConnectionMedium in a field, and as "Serial" or
 * "Ethernet" text in the record.
 */
using System;

using Ixmeto.Common.DeviceAccess.ConnectionMedium;

using Ixmeto.G5.Common.Settings.Serialization;

namespace Ixmeto.G5.Common.Settings
{
   /// <summary>
   /// Contains the connection settings for a specific G5 device.
   /// Handles which connection medium should be used;
   /// </summary>
   public class Connection
   {
      /// <summary>
      /// Starts at the enum's default value and changes only through SetConnectionMedium. It is
      /// never read from the record, so a loaded connection reports the default until that method
      /// is called.
      /// </summary>
      private EConnectionMedium _lastConnectionMedium;

      public string ConnectionMedium
      {
         get => SettingsData.ConnectionMedium;
         private set => SettingsData.ConnectionMedium = value;
      }

      internal ConnectionXml SettingsData { get; private set; }

      public Connection(ConnectionXml settingsData)
      {
         SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
         Serial = new SerialSettings(settingsData.Serial);
         Ethernet = new EthernetSettings(settingsData.Ethernet);
      }


      public bool EnableWatchdog
      {
         get => SettingsData.EnableWatchdog;
         set => SettingsData.EnableWatchdog = value;
      }

      public bool AutoReconnect
      {
         get => SettingsData.AutoReconnect;
         set => SettingsData.AutoReconnect = value;
      }

      public bool AbortOnError
      {
         get => SettingsData.AbortOnError;
         set => SettingsData.AbortOnError = value;
      }

      public SerialSettings Serial { get; }

      public EthernetSettings Ethernet { get; }

      public EConnectionMedium GetConnectionMedium()
      {
         return _lastConnectionMedium;
      }

      /// <summary>
      /// A medium other than Serial or Ethernet still updates the field, but it leaves the record's
      /// text as it was.
      /// </summary>
      public void SetConnectionMedium(EConnectionMedium lastConnectionMedium)
      {
         this._lastConnectionMedium = lastConnectionMedium;

         if (_lastConnectionMedium == EConnectionMedium.Serial)
         {
            ConnectionMedium = ConnectionXml.ConnectionMediumValueSerial;
         }

         if (_lastConnectionMedium == EConnectionMedium.Ethernet)
         {
            ConnectionMedium = ConnectionXml.ConnectionMediumValueEthernet;
         }
      }

      /// <summary>
      /// Passes the port text on to EthernetSettings.SetTargetPortNr; null or empty text leaves the
      /// port unchanged.
      /// </summary>
      public void SetEthernetTargetPortNr(string port)
      {
         Ethernet.SetTargetPortNr(port);
      }
   }
}
