/*
 * Concrete, sealed WebSocketHandler whose ReceiveAsync logs each incoming frame with its socket id
 * and prints it to the console. It never replies and changes no state.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Helper.WebSocketHelper;

namespace Ixmeto.G5.WebAPI.WebSocketHandlers
{
    public sealed class ControlWsHandler : WebSocketHandler, IControlValuePropagator
    {
        public ControlWsHandler(WebSocketConnectionManager webSocketConnectionManager)
            : base(webSocketConnectionManager)
        {
            // This is assigned in the constructor because the base class uses InstanceType in
            // every connect, disconnect and send log line.
            InstanceType = "ControlWsHandler";
            Log.LogInfo($"ControlWsHandler ctor");
        }

        public override async Task ReceiveAsync(WebSocket socket, WebSocketReceiveResult result, byte[] buffer)
        {
            var socketId = this.WebSocketConnectionManager.GetId(socket);
            // Binary frames are decoded as UTF-8 as well.
            var message = $"{socketId} said: {System.Text.Encoding.UTF8.GetString(buffer, 0, result.Count)}";
            Log.LogInfo("ControlWsHandler:ReceiveAsync: " + message);
            Console.WriteLine($"Received {message}");
            await Task.CompletedTask;
        }
    }
}
