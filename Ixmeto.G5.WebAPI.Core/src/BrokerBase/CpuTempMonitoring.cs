/*
 * Reads the HMI module's CPU temperature and forwards it to the system value broker, but only
 * while the target device connection is up. The constructor sets both UpdateIntervallMs and
 * DelayMs to 15000 for the inherited periodic task. Each DoWork call makes one attempt. Every
 * failure step logs a message instead of throwing.
 */
using System;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
  /// <summary>
  /// CPU Temperature monitoring implementation
  /// Update interval is 15 s
  /// </summary>
  public class CpuTempMonitoring : PeriodicTaskBase, ICpuTempMonitoring
  {
    protected readonly ILogging Log = new LoggingProvider().GetLogger("Various");

    /// <summary>
    /// Gets the IHmiHwModuleHelper implementation
    /// </summary>
    private IHmiHwModuleHelper HmiHwHelper { get; }

    /// <summary>
    /// Gets the ISystemValueBroker implementation
    /// </summary>
    private ISystemValueBroker SystemValueBroker { get; }

    private ITargetConnectionManager ConnectionMgr { get; }



    /// <summary>
    /// Create a new instance
    /// </summary>
    public CpuTempMonitoring(IHmiHwModuleHelper hmiHwHelper, ISystemValueBroker systemValueBroker, ITargetConnectionManager connectionMgr)
    {
      HmiHwHelper = hmiHwHelper;
      SystemValueBroker = systemValueBroker;
      ConnectionMgr = connectionMgr;

      UpdateIntervallMs = 15000;
      // Copied from the interval, so both values stay at 15000 ms.
      DelayMs = UpdateIntervallMs;
    }

    ///<inheritdoc/>
    public override void DoWork(CancellationToken cancelToken)
    {
      try
      {
        // While disconnected, no read is attempted, and each run logs a warning.
        if (ConnectionMgr.IsConnectedToTopConDevice())
        {
          // The null-conditional call yields null when HmiHwHelper is null. The check below can
          // then tell a missing helper apart from a failed read, which is checked at the next
          // level.
          var temp = HmiHwHelper?.GetCpuTemperature();
          if (temp != null)
          {
            if (temp.Value.successful)
            {
              if (SystemValueBroker != null)
              {
                if (!SystemValueBroker.AnnounceHmiTempToG5Device(temp.Value.temp))
                {
                  Log.LogError($"{nameof(CpuTempMonitoring)}: announcing hmi cpu temperature to the ctr failed");
                }
              }
              else
              {
                Log.LogError($"{nameof(CpuTempMonitoring)}: no valid system value broker");
              }
            }
            else
            {
              Log.LogError($"{nameof(CpuTempMonitoring)}: Could not read the temperature from the HMI Module");
            }
          }
          else
          {
            Log.LogError($"{nameof(CpuTempMonitoring)}: no valid instance of the HMIModule Helper");
          }
        }
        else
        {
          Log.LogWarning($"{nameof(CpuTempMonitoring)}: no connection to the CTR - no action");
        }
      }
      catch (Exception e)
      {
        // Any exception from the connection manager, helper or broker ends here, so DoWork returns
        // normally. Only the message is logged; the stack trace is not.
        Log.LogError($"{nameof(CpuTempMonitoring)}: caught an exception {e.Message}");
      }
    }
  }
}
