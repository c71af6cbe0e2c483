namespace Ch.Ixmeto.Common.DesignPatterns.Observer
{
    /// <summary>
    /// Encapsulate the communication between observer and subject.
    /// To clarify the purpose, also the subject is passed to the observer(context).
    /// </summary>
    public class NotificationEvent
    {
        private readonly object _context;

        private readonly object _command;

        private readonly object _value;

        /// <summary>
        /// Immutable once built: all three values are set only here, exposed read-only, and may be
        /// null, as none are checked.
        /// </summary>
        public NotificationEvent(object context, object command, object value)
        {
            _context = context;
            _command = command;
            _value = value;
        }

        public object Context { get { return _context; } }

        public object Command { get { return _command; } }

        public object Value { get { return _value; } }
    }
}
