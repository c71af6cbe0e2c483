using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum ConnectionSpeed
    {
        Mbps10 = 0,
        Mbps100 = 1,
        Mbps1000 = 2,
        /// <summary>
        /// No connection speed (no link or a value read that is none of the above).
        /// </summary>
        None = 255,
    }
}
