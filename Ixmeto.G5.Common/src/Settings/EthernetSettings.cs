/*
 * Exposes one connection's Ethernet settings as properties that read and write an EthernetXml
 * record directly, so changes show up when that record is serialized. The constructor rejects a
 * null record. Every property depends on the record passed in, and the port can also be set from
 * text.
 */
using System;

using Ch.Ixmeto.Common.Utilities;

using Ixmeto.G5.Common.Settings.Serialization;

namespace Ixmeto.G5.Common.Settings
{
   public class EthernetSettings
   {
      public bool ConnectByName            
      {
         get => SettingsData.ConnectByName;
         set => SettingsData.ConnectByName = value;
      }

      public string TargetName
      {
         get => SettingsData.TargetName;
         set => SettingsData.TargetName = value;
      }
     
      public string TargetIpAddress
      {
         get => SettingsData.TargetIpAddress;
         set => SettingsData.TargetIpAddress = value;
      }

      public int TargetPortNr
      {
         get => SettingsData.TargetPortNr;
         set => SettingsData.TargetPortNr = value;
      }

      public string HostIpAddress
      {
         get => SettingsData.HostIpAddress;
         set => SettingsData.HostIpAddress = value;
      }

      public string HostName
      {
         get => SettingsData.HostName;
         set => SettingsData.HostName = value;
      }

      public int HostPortNr { get => SettingsData.HostPortNr;
         set => SettingsData.HostPortNr = value; }

      public int AnswerTimeout
      {
         get => SettingsData.AnswerTimeout;
         set => SettingsData.AnswerTimeout = value;
      }

      internal EthernetXml SettingsData { get; private set; }

      public EthernetSettings(EthernetXml settingsData)
      {
         SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
      }

      public void SetTargetPortNr(string port)
      {
         // Null or empty text leaves the current port untouched. Any other text is parsed by
         // StringHelper.Parse, with EthernetXml.DefaultPortNumber (2000) passed as its default
         // argument.
         if (!string.IsNullOrEmpty(port))
         {
            TargetPortNr = StringHelper.Parse(port, EthernetXml.DefaultPortNumber);
         }
      }
   }
}
