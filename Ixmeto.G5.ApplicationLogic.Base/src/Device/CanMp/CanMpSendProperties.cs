/*
 * Immutable set of three send flags, IsSyncId, IsSync and IsCyclic, fixed at construction and
 * exposed through ICanMpSendProperties.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public class CanMpSendProperties : ICanMpSendProperties
    {
        public CanMpSendProperties(bool isSyncId, bool isSync, bool isCyclic)
        {
            IsSyncId = isSyncId;
            IsSync = isSync;
            IsCyclic = isCyclic;
        }

        public bool IsSyncId { get; }

        public bool IsSync { get; }

        public bool IsCyclic { get; }
    }
}
