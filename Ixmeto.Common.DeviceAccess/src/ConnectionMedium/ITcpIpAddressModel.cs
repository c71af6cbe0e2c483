namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// An editable IP address with its caption.
    /// </summary>
    public interface ITcpIpAddressModel
    {
        string Caption { get; set; }

        string IpAddress { get; set; }

        bool IpAddressEnabled { get; set; }

        event TcpIpAddressModel.RefreshIpAddressDelegate OnRefreshIpAddress;
    }
}
