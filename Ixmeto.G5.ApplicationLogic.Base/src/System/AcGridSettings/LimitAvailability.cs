using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Limit availability
    /// </summary>
    [Flags]
    public enum LimitAvailability
    {
        /// <summary>
        /// No limit can be customized. The enum is a flag set, so Limit1AndLimit2 equals Limit1 |
        /// Limit2 (1 | 2 = 3). Check for a limit with HasFlag instead of testing for equality.
        /// </summary>
        None = 0,
        /// <summary>
        /// Limit 1
        /// </summary>
        Limit1 = 1,

        /// <summary>
        /// Limit 2
        /// </summary>
        Limit2 = 2,

        /// <summary>
        /// Limit 1 and Limit 2 are possible.
        /// </summary>
        Limit1AndLimit2 = 3
    }
}
