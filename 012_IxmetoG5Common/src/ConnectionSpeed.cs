using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum ConnectionSpeed
    {
        Mbps10 = 0,
        Mbps100 = 1,
        Mbps1000 = 2
    }
}
