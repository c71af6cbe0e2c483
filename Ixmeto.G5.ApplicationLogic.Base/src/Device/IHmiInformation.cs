using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The HMIs known to a device and the information data of each.
    /// </summary>
    public interface IHmiInformation
    {
        ushort GetNumberOfHmiDevices(byte callerId = 0);
        IList<IHmiInformationData> GetHmiInformation(CancellationToken cancellationToken, byte callerId = 0);
        IHmiInformationData GetHmiInformation(ushort hmiId, byte callerId = 0);
    }
}
