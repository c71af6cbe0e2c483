/*
 * Copies the UTC time read from the device's settings broker onto the HMI hardware module. The
 * broker is looked up in the service provider on every call, while the hardware helper is injected
 * once. The caller gets back only a success flag.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;

namespace Ixmeto.G5.WebAPI.Core;

public class RealTimeSynchronizer : IRealTimeSynchronizer
{
   private IHmiHwModuleHelper HmiHwHelper { get; }
   private IServiceProvider ServiceProvider { get; }

   protected readonly ILogging Log = new LoggingProvider().GetLogger("Settings");

   public RealTimeSynchronizer(IServiceProvider serviceProvider, IHmiHwModuleHelper hmiHwHelper)
   {
      HmiHwHelper = hmiHwHelper;
      ServiceProvider = serviceProvider;
   }

   public bool SetG5TimeToHmi()
   {
      bool result = false;

      try
      {
         // If no ISettingsValueBroker is registered, nothing is logged and false is returned.
         if (ServiceProvider.GetService(typeof(ISettingsValueBroker)) is ISettingsValueBroker settingsValueBroker)
         {
            (bool success, ulong utcTime) = settingsValueBroker.GetUtcTime();
            if (success)
            {
               // The result depends only on the hardware write, and the time is logged whether or
               // not that write succeeded.
               result = HmiHwHelper.SetUtcTime(utcTime);
               Log.LogError($"RealTimeSynchronizer - set new Time to {utcTime}");
            }
            else
            {
               Log.LogError($"RealTimeSynchronizer.SetG5TimeToHmi: could not read the rtc from the TopconDevice.");
            }
         }
      }
      catch (Exception e)
      {
         // An exception from the lookup, the read or the write is logged here, and the method
         // returns false.
         Log.LogError($"RealTimeSynchronizer.SetG5TimeToHmi: Could not set system time {e}.");
      }

      return result;
   }
}
