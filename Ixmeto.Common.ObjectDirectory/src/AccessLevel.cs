/*
 * Numbers four access levels from Standard at 0 through Factory at 3.
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    public enum AccessLevel
    {
        Standard = 0,
        Advanced = 1,
        Power = 2,
        Factory = 3
    }
}
