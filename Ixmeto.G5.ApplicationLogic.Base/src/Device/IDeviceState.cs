using System.Collections;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The state of a device: its incidents per board, beside the common state.
    /// </summary>
    public interface IDeviceState : IState
    {
        BitArray GetIncidentMask(byte callerId = 0);
        bool HasBoardIncident(ushort boardId, byte callerId = 0);
    }
}
