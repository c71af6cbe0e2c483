/*
 * Returns records describing interfaces, one at a time by ActiveInterfaceId or all at once.
 * Gathering all of them takes a CancellationToken. It also offers a uint change counter.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System.Collections.Generic;
    using global::System.Threading;
    using Ixmeto.G5.Common;

    public interface IActiveInterfaceInformation
    {
        IActiveInterfaceInformationData GetActiveInterfaceInformationData(ActiveInterfaceId id, byte callerId = 0);

        IList<IActiveInterfaceInformationData> GetAllActiveInterfaceInformationData(CancellationToken cancellationToken, byte callerId = 0);

        uint GetChangeCounter(byte callerId = 0);
    }
}
