/*
 * Sends the scope's start, stop and per-channel read-pointer reset commands to the board's command
 * object, passing 0 as the final argument. The board comes from SetBoard and is cleared on
 * disconnect, so commands issued without a connected board are dropped silently rather than
 * failing. The connection event is subscribed in the constructor and unsubscribed by Dispose.
 */
using System;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.Control.Models.Scope
{
   public class ParameterScopeCommand : IParameterScopeCommand
   {
      private readonly IScopeConfiguration _scopeConfiguration;

      private bool _disposed;
      private IBoard _board = null;

      private readonly ITopConIo _topConIo = null;

      public ParameterScopeCommand(ITopConIo topConIo, IScopeConfiguration scopeConfiguration)
      {
         _scopeConfiguration = scopeConfiguration;
         _topConIo = topConIo ?? throw new ArgumentNullException("topConIo");
         _topConIo.OnConnectionChanged += TopConIo_OnConnectionChanged;
      }

      public byte CallerId { get; set; }

      public void SetBoard(IBoard board)
      {
         _board = board;
      }

      private void TopConIo_OnConnectionChanged(ITopConIo topConIo)
      {
         // A reconnect does not restore the board; SetBoard must be called again.
         if (!topConIo.IsConnected)
         {
            _board = null;
         }
      }

      public void StartRecording()
      {
         // Nothing happens, and nothing is reported, if there is no board or it has no command
         // object.
         _board?.ScopeCommands?.StartRecording(0);
      }

      public void StopRecording()
      {
         _board?.ScopeCommands?.StopRecording(0);
      }

      public void ResetChannelReadPointer(ushort channelNo)
      {
         _board?.ScopeCommands?.ResetChannelReadPointer(channelNo, 0);
      }

      // This code added to correctly implement the disposable pattern.
      public void Dispose()
      {
         if (!_disposed)
         {
            Dispose(true);
            GC.SuppressFinalize(this);
            // Set after the cleanup so that later calls skip both the unsubscribe and
            // SuppressFinalize.
            _disposed = true;
         }
      }

      private void Dispose(bool calledFromDispose)
      {
         if (calledFromDispose)
         {
            _topConIo.OnConnectionChanged -= TopConIo_OnConnectionChanged;
         }
      }

      ~ParameterScopeCommand()
      {
         Dispose(false);
      }
  }
}
