/*
 * Export flags, where All (3) equals Factory (1) combined with Public (2).
 */
using System;

namespace Ixmeto.Common.ObjectDirectory
{
    [Serializable]
    [Flags]
    public enum ExportLevel
    {
        Factory = 1,
        Public = 2,
        All = 3
    }
}
