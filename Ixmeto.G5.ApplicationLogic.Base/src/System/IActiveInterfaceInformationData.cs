/*
 * Read-only record for one interface: its id, group, name, description and whether it is
 * connected.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.G5.Common;

    public interface IActiveInterfaceInformationData
    {
        ActiveInterfaceId InterfaceId { get; }

        ActiveInterfaceGroupId GroupId { get; }

        string Name { get; }

        string Description { get; }

        bool IsConnected { get; }
    }
}
