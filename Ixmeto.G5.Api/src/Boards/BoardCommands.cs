using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Allows the execution of commands in a device or "board" attached to a device.
  /// </summary>
  public sealed class BoardCommands : Commands
  {
    private BoardCommands()
    {
    }
    /// <summary>
    /// The logger is not used in this constructor.
    /// </summary>
    internal BoardCommands(ICommands commands, ILogging logger)
    {
      CommandsInterface = commands;
    }

    /// <summary>
    /// Only the flag and the caller id change; the command interface is kept across reconnects.
    /// </summary>
    protected internal override void SetConnection(bool connected, byte callerId)
    {
      Initialized = connected;
      CallerId = callerId;
    }
  }
}
