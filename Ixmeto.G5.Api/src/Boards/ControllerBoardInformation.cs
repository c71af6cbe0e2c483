/*
 * Adds the DSP firmware read-out to the common board information, with the same argument 0 and
 * exception wrapping as the base getters.
 */
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the methods to provide the firmware versions of the
  /// controller board
  /// </summary>
  public sealed class ControllerBoardInformation : BoardInformation
  {
    public Version GetDspFirmwareVersion()
    {
      try
      {
        // If the stored object does not implement IControllerBoardFirmwareVersions, the cast gives
        // null and the method returns null rather than throwing.
        return (FirmwareVersions as IControllerBoardFirmwareVersions)?.GetDspFirmwareVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    internal ControllerBoardInformation(IFirmwareVersions firmwareVersion, ILogging logger, byte callerId) :
        base(firmwareVersion, logger, callerId)
    {
    }
  }
}
