namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// A device channel with every Talk command set: base access, parameter access (V2) and the
    /// target-addressed commands (V3).
    /// </summary>
    public interface IDeviceCommunication : IDeviceCommunicationBase, ITalkCommunication, ITalkCommunicationV2, ITalkCommunicationV3
    {
    }
}
