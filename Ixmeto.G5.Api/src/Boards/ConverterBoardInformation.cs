/*
 * Adds the lookup table version read-out to the common board information, forwarding to
 * GetDabLookupTableVersion with argument 0.
 */
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the methods to provide the firmware versions of the
  /// converter board
  /// </summary>
  public sealed class ConverterBoardInformation : BoardInformation
  {
    public Version GetLookupTableVersion()
    {
      try
      {
        // When the stored object lacks IConverterBoardFirmwareVersion, the null-conditional call
        // yields null instead of an exception.
        return (FirmwareVersions as IConverterBoardFirmwareVersion)?.GetDabLookupTableVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    internal ConverterBoardInformation(IFirmwareVersions firmwareVersion, ILogging logger, byte callerId) :
        base(firmwareVersion, logger, callerId)
    {
    }
  }
}
