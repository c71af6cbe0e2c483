/*
 * Writes the two global scope settings, the number of samples per channel and the time base
 * multiplier, to the board's general-settings object, passing 0 as the final argument. Values are
 * passed through unchanged with no range check here. The board is set through SetBoard and cleared
 * when the connection reports a disconnect, so writes without a board are silently skipped. The
 * constructor subscribes to the connection event and Dispose removes the subscription, after which
 * repeated calls do nothing.
 */
using System;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.Control.Models.Scope
{
    public class ParameterScopeGeneralSettings : IParameterScopeGeneralSettings
    {
        private readonly IScopeConfiguration _scopeConfiguration;
        private readonly ITopConIo _topConIo;

        private bool _disposed;
        private IBoard _board = null;

        public ParameterScopeGeneralSettings(ITopConIo topConIo, IScopeConfiguration scopeConfiguration)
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
            // Only a disconnect clears the board; after reconnecting, SetBoard must be called
            // again.
            if (!topConIo.IsConnected)
            {
                _board = null;
            }
        }

        public void WriteSamplePointsInBoard(ushort samplePointsValue)
        {
            // Skipped without error when the board or its general settings are missing.
            _board?.ScopeGeneralSettings?.SetNumberOfSamplesPerChannel(samplePointsValue, 0);
        }

        public void WriteTimeBaseMultiplierInBoard(uint timeBaseMultiplierValue)
        {
            _board?.ScopeGeneralSettings?.SetTimeBaseMultiplier(timeBaseMultiplierValue, 0);
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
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

        ~ParameterScopeGeneralSettings()
        {
            Dispose(false);
        }
    }
}
