using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Limit notification option
    /// </summary>
    [Flags]
    public enum LimitNotificationOption
    {
        /// <summary>
        /// No error or warning message will be issued.
        /// </summary>
        None = 0,

        /// <summary>
        /// An error message will be issued.
        /// CAUTION: the output will be disabled if this limit switch is violated.
        /// </summary>
        Error = 1,

        /// <summary>
        /// A warning message will be issued.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// An error and warning message will be issued. 
        /// </summary>
        ErrorAndWarning = 3
    }
}
