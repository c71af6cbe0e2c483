namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <inheritdoc />
    public class AcGridLimit : IAcGridLimit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcGridLimit" /> class.
        /// </summary>
        /// <param name="valueLimit">The value limit.</param>
        /// <param name="delayLimit">The delay limit.</param>
        /// <param name="notificationOption">The notification option.</param>
        public AcGridLimit(ILimit valueLimit, ILimit delayLimit, LimitNotificationOption notificationOption)
        {
            // Stores the three parts as given, with no check for null or range. All properties are
            // get-only, so an instance never changes after construction.
            ValueLimit = valueLimit;
            DelayLimit = delayLimit;
            NotificationOption = notificationOption;
        }

        /// <inheritdoc />
        public ILimit ValueLimit { get; }

        /// <inheritdoc />
        public ILimit DelayLimit { get; }

        /// <inheritdoc />
        public LimitNotificationOption NotificationOption { get; }
    }
}
