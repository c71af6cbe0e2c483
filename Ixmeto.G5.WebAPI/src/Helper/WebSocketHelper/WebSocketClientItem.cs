/*
 * Puts an HTTP context, its WebSocket and a caller name together in one settable record.
 */
using Microsoft.AspNetCore.Http;
using System.Net.WebSockets;

namespace Ixmeto.G5.WebAPI.Helper.WebSocketHelper
{

    public class WebSocketClientItem
    {
        public HttpContext Context { get; set; }
        public WebSocket WebSocket { get; set; }
        public string CallerName { get; set; }
    }
}
