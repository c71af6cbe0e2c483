/*
 * Forwards per-channel scope setup to the board's channel-settings object: enabling or disabling a
 * channel, the address it samples, and its data type. The application's ValueType and the device's
 * ScopeDataType are converted into each other by their integer values. The board arrives through
 * SetBoard and is dropped when the connection reports a disconnect, after which every call is a
 * silent no-op until SetBoard is called again. The constructor subscribes to the connection event
 * and Dispose removes that subscription. Each device call passes 0 as its final argument.
 */
using System;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using ValueType = Ixmeto.Common.DeviceControl.Models.Parameters.ValueType;

namespace Ixmeto.G5.Control.Models.Scope
{
    public class ParameterScopeChannelSettings : IParameterScopeChannelSettings
    {
        private readonly IScopeConfiguration _scopeConfiguration;
        private readonly ITopConIo _topConIo = null;
        private bool _disposed = false;

        private IBoard _board = null;

        public ParameterScopeChannelSettings(ITopConIo topConIo, IScopeConfiguration scopeConfiguration)
        {
            _scopeConfiguration = scopeConfiguration;
            // Fixed from configuration at construction rather than read from the board; the setter
            // is private and only this line assigns it in this class.
            MaxScopeChannels = (ushort)_scopeConfiguration.ScopeMaximalChannels;
            _topConIo = topConIo ?? throw new ArgumentNullException("topConIo");
            // The event holds a reference to this object, so it stays reachable from the
            // connection until Dispose unsubscribes.
            _topConIo.OnConnectionChanged += TopConIo_OnConnectionChanged;
        }

        public void SetBoard(IBoard board)
        {
            _board = board;
        }

        private void TopConIo_OnConnectionChanged(ITopConIo topConIo)
        {
            // Only a disconnect changes the board here; a reconnect leaves it null, so SetBoard
            // has to be called again.
            if (!topConIo.IsConnected)
            {
                _board = null;
            }
        }

        public byte CallerId { get; set; }
        public ushort MaxScopeChannels { get; private set; }

        public void EnableChannel(ushort channelNo, bool enable)
        {
            if (enable)
            {
                _board?.ScopeChannelSettings?.EnableChannel(channelNo, 0);
            }
            else
            {
                _board?.ScopeChannelSettings?.DisableChannel(channelNo, 0);
            }
        }

        public void WriteAddressForChannelInBoard(ushort channelNo, uint addressValue)
        {
            _board?.ScopeChannelSettings?.SetAddress(channelNo, addressValue, 0);
        }

        public void WriteChannelDataType(ushort channelNo, ValueType dataTypeValue)
        {
            // If the integer has no ScopeDataType counterpart, nothing is written and the caller
            // gets no error.
            if (EnumParser.TryParseEnum((int)dataTypeValue, out ScopeDataType scopeDataType))
            {
                _board?.ScopeChannelSettings?.SetChannelDataType(channelNo, scopeDataType, 0);
            }
        }

        public ValueType ReadChannelDataType(ushort channelNo)
        {
            // Nullable because either null-conditional step can short-circuit when the board or
            // its channel settings are missing.
            ScopeDataType? channelScopeDataType = _board?.ScopeChannelSettings?.GetChannelDataType(channelNo, 0);

            // Matching is by number, so a device type maps to the ValueType member with the same
            // integer value.
            if (channelScopeDataType != null && EnumParser.TryParseEnum((int)channelScopeDataType, out ValueType channelDataType))
                return channelDataType;

            // With no board, or a device type with no ValueType match, the caller gets Unknown.
            return ValueType.Unknown;
        }

        private void Dispose(bool calledFromDispose)
        {
            if (calledFromDispose)
            {
                _topConIo.OnConnectionChanged -= TopConIo_OnConnectionChanged;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // After the first call the flag makes further Dispose calls do nothing.
            if (!_disposed)
            {
                // Do not change this code. Put clean-up code in Dispose(bool calledFromDispose) above.
                Dispose(true);
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        ~ParameterScopeChannelSettings()
        {
            // Passes false, so the finalizer never touches the connection's event.
            Dispose(false);
        }
    }
}
