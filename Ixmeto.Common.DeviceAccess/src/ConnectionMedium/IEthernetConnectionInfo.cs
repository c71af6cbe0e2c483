namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// A connection over Ethernet: host and target endpoint.
    /// </summary>
    public interface IEthernetConnectionInfo : IConnectionInfo
    {
        int HostPortNr { get; set; }

        string HostIpAddress { get; set; }

        int TargetPortNr { get; set; }

        string TargetIpAddress { get; set; }
    }
}
