/*
 * Describes how a CAN message is sent, as three read-only flags.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public interface ICanMpSendProperties
    {
        bool IsSyncId { get; }

        bool IsSync { get; }

        bool IsCyclic { get; }
    }
}
