namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Shared holder of the current channel, so that items created before a (re)connect use the
    /// channel set later.
    /// </summary>
    public class CommChannelProxy
    {
        public IDeviceCommunication CommChannel { get; set; }
    }
}
