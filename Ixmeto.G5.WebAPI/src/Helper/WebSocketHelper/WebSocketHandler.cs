/*
 * Base class for WebSocket handlers. OnConnectedAsync registers a socket with the shared
 * WebSocketConnectionManager, OnDisconnectedAsync removes it, and the send methods push text to
 * one socket or to every registered one. Subclasses set InstanceType, which is only used as a log
 * prefix, and implement ReceiveAsync for incoming frames. The cancellation token given to
 * OnConnectedAsync is kept in a single field and reused by every later send, so all sends use the
 * token from the most recent connection. The connect, disconnect and single-socket send methods
 * log exceptions instead of throwing them.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Helper.WebSocketHelper
{
    public abstract class WebSocketHandler : IValuePropagator
    {
        #region Memmber
        /// <summary>
        /// One logger with a fixed category is shared by all subclasses; InstanceType is what tells
        /// them apart in messages.
        /// </summary>
        protected readonly ILogging Log = new LoggingProvider().GetLogger("WebSocketHandler");
        /// <summary>
        /// Each OnConnectedAsync call overwrites this. Before any connection it holds the default
        /// token, which never cancels.
        /// </summary>
        private CancellationToken _cancelToken { get; set; }
        #endregion Member

        #region Properties
        protected WebSocketConnectionManager WebSocketConnectionManager { get; set; }
        /// <summary>
        /// Each subclass constructor assigns this. If it is left unset, log lines start with an
        /// empty prefix, because concatenating null gives an empty string.
        /// </summary>
        protected virtual string InstanceType { get; set; }
        #endregion Properties

        #region Ctor
        public WebSocketHandler(WebSocketConnectionManager webSocketConnectionManager)
        {
            this.WebSocketConnectionManager = webSocketConnectionManager;
        }
        #endregion Ctor

        #region Public methods
        /// <summary>
        /// Exceptions are logged and swallowed, so the middleware still enters its receive loop if
        /// registration fails. The awaited completed task only keeps the method async.
        /// </summary>
        public virtual async Task OnConnectedAsync(WebSocket socket, CancellationToken cancelToken)
        {
            try
            {
                _cancelToken = cancelToken;
                this.WebSocketConnectionManager.AddSocket(socket);
                Log.LogInfo(InstanceType + " socket(" + this.WebSocketConnectionManager.GetId(socket) + ") connected");
                await Task.CompletedTask;
            }
            catch(Exception e)
            {
                Log.LogError($"{InstanceType}.OnConnected caught exception {e}");
            }
        }

        public virtual async Task OnDisconnectedAsync(WebSocket socket, CancellationToken cancelToken)
        {
            try
            {
                // The socket is removed by the id the manager gives for it. The token passed to
                // this call governs the removal, not the stored field.
                await this.WebSocketConnectionManager.RemoveSocketAsync(this.WebSocketConnectionManager.GetId(socket), cancelToken).ConfigureAwait(false);
                Log.LogInfo(InstanceType + " socket(" + this.WebSocketConnectionManager.GetId(socket) + ") disconnected");
            }
            catch (Exception e)
            {
                Log.LogError($"{InstanceType}.OnDisconnected caught exception {e}");
            }
        }

        public async Task SendMessageAsync(WebSocket socket, string message)
        {
            try
            {
                // Sockets that are closing or closed are skipped without a message, and no debug
                // line is written for them.
                if (socket.State != WebSocketState.Open)
                    return;
                // ASCII encoding gives one byte per character, so message.Length is the exact byte
                // count. Characters outside ASCII are sent as '?', so "né" goes out as the two
                // bytes of "n?".
                await socket.SendAsync(buffer: new ArraySegment<byte>(array: System.Text.Encoding.ASCII.GetBytes(message),
                                                                         offset: 0,
                                                                         count: message.Length),
                                            messageType: WebSocketMessageType.Text,
                                            endOfMessage: true,
                                            cancellationToken: _cancelToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Log.LogError($"WebSocketHandler {InstanceType} SendMessageAsync caught exception {e}");
            }
            // This runs after the catch as well, so a send that threw is still logged as sent.
            Log.LogDebug($"{InstanceType} socket({this.WebSocketConnectionManager.GetId(socket)}) sent: {message}");
        }

        public async Task SendMessageAsync(string socketId, string message)
        {
            // Looks the id up in the manager and then delegates to the socket overload, so the
            // same state check and error logging apply.
            await SendMessageAsync(this.WebSocketConnectionManager.GetSocketById(socketId), message).ConfigureAwait(false);
        }

        public async Task SendMessageToAllAsync(string message)
        {
            // Sends go out one after another, each awaited in turn, so one slow client delays all
            // the clients after it.
            foreach (var pair in this.WebSocketConnectionManager.GetAll())
            {
                if (pair.Value.State == WebSocketState.Open)
                    await SendMessageAsync(pair.Value, message).ConfigureAwait(false);
            }
            Log.LogDebug($"{InstanceType} SendMessageToAllAsync: {message}");
        }
        #endregion Public methods

        #region Abstract methods
        /// <summary>
        /// The middleware calls this for each text or binary frame. The buffer is reused between
        /// calls, and only its first result.Count bytes belong to the current frame.
        /// </summary>
        public abstract Task ReceiveAsync(WebSocket socket, WebSocketReceiveResult result, byte[] buffer);
        #endregion Abstract methods
    }
}
