/*
 * Holds the target IP address and port that concrete connection managers use. Updates to either
 * are checked before they are stored. It also raises a connected event when a derived class asks
 * for it. Connecting, disconnecting and the connection check are left to derived classes.
 */
using System;
using System.Net;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core;

public abstract class TargetConnectionManagerBase : ITargetConnectionManager
{
   public const int DefaultTargetPortNr = 2013;
   protected readonly ILogging Log = new LoggingProvider().GetLogger("ConnectionManager");
   protected string TargetIp { get; set; }
   protected int TargetPort { get; set; }
   public event EventHandler TopConDeviceConnected;


   protected TargetConnectionManagerBase()
   {
      TargetIp = "192.168.1.200";
      TargetPort = DefaultTargetPortNr;
   }

   /// <summary>
   /// The state argument is unused. The signature fits callback delegates such as TimerCallback. If
   /// a subscriber throws, the exception is logged, and handlers later in the invocation list are
   /// not called.
   /// </summary>
   protected void NotifyOnConnectedEvent(object state)
   {
      try
      {
         TopConDeviceConnected?.Invoke(this, EventArgs.Empty);
      }
      catch (Exception e)
      {
         Log.LogError("NotifyOnConnectedEvent: caught exception " + e.Message);
      }
   }

   /// <summary>
   /// Both getters always report success and return the stored value.
   /// </summary>
   public (bool, string) GetG5TargetIpAddress()
   {
      return (true, TargetIp);
   }

   public bool SetG5TargetIpAddress(string targetIp)
   {
      // A string that IPAddress cannot parse, such as a host name, is rejected, and the previous
      // address is kept.
      if (IPAddress.TryParse(targetIp, out _))
      {
         TargetIp = targetIp;
         return true;
      }

      Log.LogWarning("ConnectionManager: invalid target ip passed " + targetIp + ".");
      return false;
   }

   public (bool, int) GetG5TargetPortNumber()
   {
      return (true, TargetPort);
   }

   public bool SetG5TargetPortNumber(int targetPortNumber)
   {
      // Zero and negative values are rejected and the old port is kept. No upper limit is checked
      // here.
      if (targetPortNumber <= 0)
      {
         Log.LogWarning($"ConnectionManager: invalid target portnumber passed {targetPortNumber}.");
         return false;
      }
      TargetPort = targetPortNumber;
      return true;
   }

   #region Abstract Functions: ITargetConnectionManager   
   public abstract bool IsConnectedToTopConDevice();
   public abstract bool ConnectToTopConDevice();
   public abstract bool DisconnectFromTopConDevice();
   #endregion Abstract Functions
}
