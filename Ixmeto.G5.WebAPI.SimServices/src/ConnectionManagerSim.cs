/*
 * Holds a simulated connection flag behind a lock; connecting sets it and queues the base class
 * connected notification on the thread pool, while disconnecting clears it without any
 * notification.
 */
using System.Threading;
using Ixmeto.G5.WebAPI.Core;

namespace Ixmeto.G5.WebAPI.SimServices;

public class ConnectionManagerSim : TargetConnectionManagerBase
{
    private bool IsConnected { get; set; }
    private readonly object _lockObject = new ();

    public ConnectionManagerSim()
    {
        lock (_lockObject)
        {
            IsConnected = false;
        }
    }

    public override bool IsConnectedToTopConDevice()
    {
        lock (_lockObject)
        {
            return IsConnected;
        }
    }

    public override bool ConnectToTopConDevice()
    {
        lock (_lockObject)
        {
            IsConnected = true;
            // The notification is queued, so it runs on a pool thread rather than on the caller's
            // thread and may run after this method has returned.
            ThreadPool.QueueUserWorkItem(NotifyOnConnectedEvent);
            return true;
        }
    }

    public override bool DisconnectFromTopConDevice()
    {
        lock (_lockObject)
        {
            IsConnected = false;
            return true;
        }
    }
}
