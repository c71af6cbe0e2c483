using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum DuplexMode
    {
        HalfDuplex = 0,
        FullDuplex = 1,
        /// <summary>
        /// A duplex mode read that is none of the above.
        /// </summary>
        Unknown = 255,
    }
}
