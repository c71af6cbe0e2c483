namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// State of a scanned connection (see ConnectionBase.ConnectionState).
    /// </summary>
    public enum ConnectionState
    {
        Unknown,
        Ready,
        Busy,
        Error,
        NoResponse,
        NotAvailable,
        Locked,
    }
}
