/*
 * Exposes a connection's serial port number, baud rate and answer timeout over a SerialXml record.
 * It also keeps a separate list of offered baud rates, which is not part of that record. That list
 * starts with four defaults and can be replaced from, or written to, a semicolon-separated string.
 */
using System;

using Ch.Ixmeto.Common.Utilities;

using Ixmeto.G5.Common.Settings.Serialization;

using System.Collections.Generic;
using System.Text;

namespace Ixmeto.G5.Common.Settings
{
   public class SerialSettings
   {
      public List<int> BaudRates { get; set; }

      internal SerialXml SettingsData { get; private set; }
      public int ComPort
      {
         get => SettingsData.ComPort;
         set => SettingsData.ComPort = value;
      }

      public int BaudRate
      {
         get => SettingsData.BaudRate;
         set => SettingsData.BaudRate = value;
      }

      public int AnswerTimeout
      {
         get => SettingsData.AnswerTimeout;
         set => SettingsData.AnswerTimeout = value;
      }

      public SerialSettings()
      {
         InitializeBaudRates();
      }

      public SerialSettings(SerialXml settingsData)
      {
         SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));

         InitializeBaudRates();
      }

      public void SetBaudRates(string baudRates)
      {
         // Replaces the whole list. The argument must not be null, because the string is split on
         // ';' after the list has been cleared.
         BaudRates.Clear();

         var rateItems = baudRates.Split(';');
         for (int i = 0; i < rateItems.Length; ++i)
         {
            // Each part goes to StringHelper.Parse with 0 as its default, so "9600;115200" adds
            // two entries in that order.
            BaudRates.Add(StringHelper.Parse(rateItems[i], 0));
         }
      }

      public string GetBaudRates()
      {
         StringBuilder sb = new StringBuilder();
         int num = BaudRates.Count;
         for (int i = 0; i < BaudRates.Count; i++)
         {
            sb.Append(BaudRates[i]);
            // Adds a separator after every entry but the last, so [38400, 115200] gives
            // "38400;115200". One entry gives no separator, and an empty list gives "".
            if (num > 1 && i < num - 1)
            {
               sb.Append(";");
            }
         }
         return sb.ToString();
      }

      private void InitializeBaudRates()
      {
         // Ends with SerialXml.BaudRateDefault (921600), so the default list has four entries.
         BaudRates = new List<int>() { 38400, 115200, 230400, SerialXml.BaudRateDefault };
      }
   }
}
