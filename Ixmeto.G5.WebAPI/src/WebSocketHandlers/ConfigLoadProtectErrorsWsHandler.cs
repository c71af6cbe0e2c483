/*
 * Concrete WebSocketHandler that keeps the base connect and send logic. It logs and prints each
 * received frame as '<id> said: <text>' and sends no reply.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixmeto.G5.WebAPI.Helper.WebSocketHelper;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

namespace Ixmeto.G5.WebAPI.WebSocketHandlers
{
    public sealed class ConfigLoadProtectErrorsWsHandler : WebSocketHandler, IConfigLoadProtectErrorsValuePropagator
    {
        public ConfigLoadProtectErrorsWsHandler(WebSocketConnectionManager webSocketConnectionManager)
            : base(webSocketConnectionManager)
        {
            InstanceType = "ConfigLoadProtectErrorsWsHandler";
            Log.LogInfo($"ConfigLoadProtectErrorsWsHandler ctor");
        }

        public override async Task ReceiveAsync(WebSocket socket, WebSocketReceiveResult result, byte[] buffer)
        {
            var socketId = this.WebSocketConnectionManager.GetId(socket);
            // Only the first result.Count bytes are decoded because the middleware reuses one
            // buffer. For example, a 3-byte frame that follows a 10-byte one yields just the 3 new
            // bytes.
            var message = $"{socketId} said: {System.Text.Encoding.UTF8.GetString(buffer, 0, result.Count)}";
            Log.LogInfo(InstanceType + ":ReceiveAsync: " + message);
            Console.WriteLine($"Received {message}");
            await Task.CompletedTask;
        }
    }
}
