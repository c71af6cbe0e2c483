/*
 * Accepts WebSocket upgrade requests and keeps each connection inside Invoke for its whole
 * lifetime, passing frames to one injected WebSocketHandler. The flow is: accept, call
 * OnConnectedAsync, then loop, sending text and binary frames to ReceiveAsync and a Close frame to
 * OnDisconnectedAsync. Invoke returns only when the socket leaves the Open state or an exception
 * ends the loop.
 */
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Ixmeto.G5.WebAPI.Helper.WebSocketHelper;

namespace Ixmeto.G5.WebAPI.Middlewares
{
    public class WebSocketManagerMiddleware
    {
        private readonly RequestDelegate _next;
        private WebSocketHandler _webSocketHandler { get; set; }
        private Microsoft.Extensions.Logging.ILogger _logger;

        public WebSocketManagerMiddleware(RequestDelegate next, WebSocketHandler webSocketHandler, ILogger<WebSocketManagerMiddleware> logger)
        {
            _next = next;
            _webSocketHandler = webSocketHandler;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                // Requests that are not WebSocket upgrades return at once, and _next is not called
                // for them.
                if (!context.WebSockets.IsWebSocketRequest)
                {
                    return;
                }

                _logger.LogInformation($"Now Listening on (local: {context.Connection.LocalIpAddress} for Remote  {context.Connection.RemoteIpAddress})");
                // RequestAborted goes to the handler and to every receive. An aborted request
                // cancels the pending receive, and the resulting exception lands in the catch
                // below.
                var cancelToken = context.RequestAborted;
                var socket = await context.WebSockets.AcceptWebSocketAsync().ConfigureAwait(false);

                await _webSocketHandler.OnConnectedAsync(socket, cancelToken).ConfigureAwait(false);

                _logger.LogInformation($"Middleware for {_webSocketHandler.GetType()} start receiving..");

                await Receive(cancelToken, socket, async (result, buffer) =>
                {
                    // Only a Close frame leads to OnDisconnectedAsync. After it the socket state
                    // is no longer Open, so the loop ends.
                    if (result.MessageType == WebSocketMessageType.Text || result.MessageType == WebSocketMessageType.Binary)
                    {
                        await _webSocketHandler.ReceiveAsync(socket, result, buffer).ConfigureAwait(false);
                        return;
                    }
                    else if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await _webSocketHandler.OnDisconnectedAsync(socket, cancelToken).ConfigureAwait(false);
                        return;
                    }
                }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Any exception, cancellation included, ends the connection here without a call to
                // OnDisconnectedAsync.
                _logger.LogError($"--- ({_webSocketHandler.GetType()}) caught Exception : {e}");
            }

            _logger.LogInformation($"--- ({_webSocketHandler.GetType()}) ending..");
        }

        //Receive Task: Contains the Main Loop for the web socket. Receives one message at a time while the web socket is open and passes it on to the given handler func.
        private async Task Receive(CancellationToken cancelToken, WebSocket socket, Func<WebSocketReceiveResult, byte[], Task> handleMessage)
        {
            // One 4 KB buffer serves every receive on this connection. Each result holds at most
            // 4096 bytes, so a 10,000-byte message needs at least three results, such as 4096,
            // 4096 and 1808, and each is passed on separately.
            var buffer = new byte[1024 * 4];
            while (socket.State == WebSocketState.Open)
            {
                var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), cancelToken).ConfigureAwait(false);

                // The handler is awaited before the next receive, so it has to finish reading the
                // buffer before the buffer is overwritten.
                await handleMessage(result, buffer).ConfigureAwait(false);
            }       //while (socket.State == WebSocketState.Open)
        }
    }
}
