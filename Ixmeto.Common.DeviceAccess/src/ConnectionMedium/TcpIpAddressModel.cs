namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// An editable IP address; FireOnRefreshIpAddress tells listeners its current address and
    /// whether it may be edited.
    /// </summary>
    public class TcpIpAddressModel : ITcpIpAddressModel
    {
        public delegate void RefreshIpAddressDelegate(string ipAddress, bool enabled);

        public event RefreshIpAddressDelegate OnRefreshIpAddress;

        public string Caption { get; set; }

        public string IpAddress { get; set; }

        public bool IpAddressEnabled { get; set; }

        public void FireOnRefreshIpAddress()
        {
            OnRefreshIpAddress?.Invoke(IpAddress, IpAddressEnabled);
        }
    }
}
