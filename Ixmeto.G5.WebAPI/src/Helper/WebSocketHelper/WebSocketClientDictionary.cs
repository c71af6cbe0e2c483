/*
 * Thread-safe map from string keys to WebSocket instances; it adds nothing to ConcurrentDictionary
 * itself.
 */
using System.Collections.Concurrent;
using System.Net.WebSockets;

namespace Ixmeto.G5.WebAPI.Helper.WebSocketHelper
{

    public class WebSocketClientDictionary : ConcurrentDictionary<string, WebSocket>
    {
        #region Ctor
        public WebSocketClientDictionary() { }
        #endregion Ctor
    }
}
