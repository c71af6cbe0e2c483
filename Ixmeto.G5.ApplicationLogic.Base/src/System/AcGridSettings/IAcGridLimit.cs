using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// One side of an AC grid tolerance band. It gives the allowed range and default for both the
    /// limit value and its operating delay, along with the notification option that applies when
    /// the limit is violated.
    /// </summary>
    public interface IAcGridLimit
    {
        /// <summary>
        /// Gets the limit value.
        /// </summary>
        ILimit ValueLimit { get; }

        /// <summary>
        /// Gets the limit delay value limit.
        /// </summary>
        ILimit DelayLimit { get; }

        /// <summary>
        /// Gets the limit notification option.
        /// </summary>
        public LimitNotificationOption NotificationOption { get; }
    }
}
