using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Devices
{
  /// <summary>
  /// Implements the real time clock for the full G5 system.
  /// </summary>
  public class RealTimeClock : ApiBase
  {
    /// <summary>
    /// Shared with the owning device; the clock does not own it.
    /// </summary>
    private DeviceWorker Worker { get; set; }

    /// <summary>
    /// Gets the real time clock
    /// </summary>
    /// <returns>Returns the actual real time clock in date time format.</returns>
    public DateTime GetRealTimeClock()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Worker.GetRealTimeClock();
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Sets the real time clock of this device.
    /// </summary>
    /// <returns> Returns <c>true</c> on success and otherwise <c>false</c>.</returns>
    public bool SetRealTimeClock()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // Sets the device clock from the host's current UTC time, not local time.
        return Worker.SetRealTimeClock();
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Sets the real time clock of this device with the passed date time parameter.
    /// </summary>
    /// <returns> Returns <c>true</c> on success and otherwise <c>false</c>.</returns>
    public bool SetRealTimeClock(DateTime dateTime)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // The value is passed on as given; its DateTimeKind is not changed here.
        return Worker.SetRealTimeClock(dateTime);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    private RealTimeClock()
    { }

    internal RealTimeClock(DeviceWorker deviceWorker, ILogging logger)
        : base(logger)
    {
      Worker = deviceWorker;
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      Initialized = connected;
    }
  }
}
