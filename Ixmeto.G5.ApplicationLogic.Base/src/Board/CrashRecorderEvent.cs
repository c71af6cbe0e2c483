#region Usings
using System;
#endregion

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  /// <summary>
  /// Immutable snapshot of one crash event. Ordering compares time stamps only, so two events with
  /// equal time stamps compare as equal even when other fields differ.
  /// </summary>
  public class CrashRecorderEvent : ICrashRecorderEvent, IComparable<ICrashRecorderEvent>
  {
    #region ICrashRecorderEvent
    /// <inheritdoc />
    public CrashRecorderEventType EventType { get; }

    /// <inheritdoc />
    public ulong TimeStamp { get; }

    /// <inheritdoc />
    public uint ErrorCode { get; }

    /// <inheritdoc />
    public Version FirmwareVersion { get; }
    #endregion

    #region Constructor
    /// <summary>
    /// Constructor of <see cref="CrashRecorderEvent"/>.
    /// </summary>
    /// <param name="type">Type of the event.</param>
    /// <param name="timeStamp">Timestamp of the event.</param>
    /// <param name="errorCode">Error code.</param>
    /// <param name="firmwareVersion">Firmware version.</param>
    public CrashRecorderEvent(CrashRecorderEventType type, ulong timeStamp, uint errorCode, uint firmwareVersion)
    {
      EventType = type;
      TimeStamp = timeStamp;
      ErrorCode = errorCode;
      // BitConverter uses the host byte order. On a little-endian host, byte 3 is the most
      // significant, so 0x01020304 gives version 1.2.3.4.
      var versionBytes = BitConverter.GetBytes(firmwareVersion);
      FirmwareVersion = new Version(versionBytes[3], versionBytes[2], versionBytes[1], versionBytes[0]);
    } 
    #endregion

    #region IComparable
    /// <summary>
    /// Compares the event with another event by their time stamps.
    /// </summary>
    /// <param name="crashRecorderEvent">The event to compare with.</param>
    /// <returns>The relative order of both events.</returns>
    public int CompareTo(ICrashRecorderEvent crashRecorderEvent)
    {
      // A null event sorts before any instance, as IComparable expects.
      if(crashRecorderEvent == null)
      {
        return 1;
      }

      return TimeStamp.CompareTo(crashRecorderEvent.TimeStamp);
    }
    #endregion
  }
}
