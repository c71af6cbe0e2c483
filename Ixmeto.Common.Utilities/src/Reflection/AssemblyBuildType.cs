/*
 * Names the build kinds of an assembly; the values follow declaration order, so Release is zero.
 */
using System;

namespace Ixmeto.Common.Utilities.Reflection
{
    [Serializable]
    public enum AssemblyBuildType
    {
        Release,
        Beta,
        Draft,
        Undefined,
        Debug
    }
}
