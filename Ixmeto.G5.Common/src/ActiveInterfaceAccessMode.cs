using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum ActiveInterfaceAccessMode
    {
        /// <summary>
        /// Starts at 1, so default(ActiveInterfaceAccessMode) is 0 and matches no member.
        /// </summary>
        Single = 1,
        Locked = 2,
        Multi = 3,
        /// <summary>
        /// No access mode set.
        /// </summary>
        NotDefined = 0,
    }
}
