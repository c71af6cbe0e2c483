/*
 * Concrete WebSocketHandler exposed as IFuncGenValuePropagator. Incoming frames are only logged
 * and printed; outgoing values leave through the inherited send methods.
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
    public class FuncGenWsHandler : WebSocketHandler, IFuncGenValuePropagator
    {
        public FuncGenWsHandler(WebSocketConnectionManager webSocketConnectionManager)
            : base(webSocketConnectionManager)
        {
            InstanceType = "FuncGenWsHandler";
            Log.LogInfo($"FuncGenWsHandler ctor");
        }

        public override async Task ReceiveAsync(WebSocket socket, WebSocketReceiveResult result, byte[] buffer)
        {
            var socketId = this.WebSocketConnectionManager.GetId(socket);
            // The text is cut at result.Count, so stale bytes left in the reused buffer by an
            // earlier, longer frame never appear. An empty frame logs '<id> said: '.
            var message = $"{socketId} said: {System.Text.Encoding.UTF8.GetString(buffer, 0, result.Count)}";
            Log.LogInfo(InstanceType + ":ReceiveAsync: " + message);
            Console.WriteLine($"Received {message}");
            await Task.CompletedTask;
        }
    }
}
