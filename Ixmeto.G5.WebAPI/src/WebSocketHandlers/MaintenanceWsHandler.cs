/*
 * Appends the bytes of each incoming WebSocket frame to a file named after the socket's connection
 * id, so the file fills with all the frames a connection sends, in order. It sends nothing back to
 * the client.
 */
using System;
using System.Threading.Tasks;
using System.Net.WebSockets;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Helper.WebSocketHelper;
using System.IO;

namespace Ixmeto.G5.WebAPI.WebSocketHandlers
{
    public class MaintenanceWsHandler : WebSocketHandler, IMaintenanceValuePropagator
    {
        public MaintenanceWsHandler(WebSocketConnectionManager webSocketConnectionManager)
            : base(webSocketConnectionManager)
        {
            InstanceType = "MaintenanceWsHandler";
            Log.LogInfo($"MaintenanceWsHandler ctor");
        }

        public override async Task ReceiveAsync(WebSocket socket, WebSocketReceiveResult result, byte[] buffer)
        {
            // The id from the connection manager keeps each connection's frames in a separate
            // file.
            var Path = $@"c:\Temp\Out\APIDocError_{this.WebSocketConnectionManager.GetId(socket)}.pdf";
            //  open the file in Append Mode, so that the file is not overwritten everytime
            using (System.IO.FileStream fileStream = new System.IO.FileStream(Path, System.IO.FileMode.Append))
            using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
            {
                // Only result.Count bytes are written, because the buffer can be larger than the
                // data received.
                binaryWriter.Write(buffer, 0, result.Count);
            }
            await Task.CompletedTask;
        }


    }
}
