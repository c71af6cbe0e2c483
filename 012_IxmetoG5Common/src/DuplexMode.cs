using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum DuplexMode
    {
        HalfDuplex = 0,
        FullDuplex = 1
    }
}
