/*
 * Stores websockets under freshly generated GUID strings and finds them by id or by socket;
 * removal takes the socket out of the table before it is closed.
 */
using System;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace Ixmeto.G5.WebAPI.Helper.WebSocketHelper
{
    /// <summary>
    /// Keeps the connected websockets of one handler under a unique id each.
    /// </summary>
    public class WebSocketConnectionManager
    {
        private readonly WebSocketClientDictionary _sockets = new WebSocketClientDictionary();

        public WebSocket GetSocketById(string id)
        {
            return _sockets.TryGetValue(id, out WebSocket socket) ? socket : null;
        }

        public WebSocketClientDictionary GetAll()
        {
            // Returns the table itself, so callers see later adds and removes.
            return _sockets;
        }

        public string GetId(WebSocket socket)
        {
            // Linear search; a socket not in the table gives null, the key of the default pair.
            return _sockets.FirstOrDefault(p => p.Value == socket).Key;
        }

        public void AddSocket(WebSocket socket)
        {
            _sockets.TryAdd(Guid.NewGuid().ToString(), socket);
        }

        public async Task RemoveSocketAsync(string id, CancellationToken cancelToken)
        {
            // Only Open or CloseReceived sockets get a close handshake; others are just dropped
            // from the table.
            if (id != null && _sockets.TryRemove(id, out WebSocket socket) &&
                (socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseReceived))
            {
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closed by the WebSocketManager", cancelToken).ConfigureAwait(false);
            }
        }
    }
}
