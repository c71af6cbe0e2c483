using System.Collections.Generic;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>List of Connections created by SearchConnections function</summary>
    public class ListOfConnections : List<ConnectionBase>
    {
    }
}
