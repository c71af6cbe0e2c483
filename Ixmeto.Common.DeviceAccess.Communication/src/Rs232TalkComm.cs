namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// This class represents the target device communication channel.
    /// It hand over all RS232 Talk commands.
    /// </summary>
    /// <remarks>
    /// This class implements the "Singleton" pattern.<br />
    /// The class cannot be created (using the new() operator),
    /// because the constructor is private. To use this class, refer
    /// to the existing instance by using 'Rs232TalkComm.Instance()'
    /// </remarks>
    public class Rs232TalkComm : SerialTalkCommunication
    {
        /// <summary>
        /// Singleton instance.
        /// Use this reference to access this class.
        /// </summary>
        private static Rs232TalkComm _inst; // = null

        /// <summary>
        /// Private constructor to prevent a direct instantiation (to implement singleton pattern).
        /// </summary>
        private Rs232TalkComm()
        {
        }

        /// <summary>
        /// A dedicated static lock object makes sure that concurrent first calls to Instance()
        /// still create only one instance.
        /// </summary>
        private static readonly object SingletonLock = new object();

        /// <summary>
        /// This static method returns the existing instance of this class.
        /// </summary>
        /// <returns>Existing instance of the <see cref="Rs232TalkComm" />class.</returns>
        public static Rs232TalkComm Instance()
        {
            // The whole check-and-create step runs under the lock, so two threads cannot both see
            // null and each build an instance.
            lock (SingletonLock)
            {
                // If no instance exists, create a new one...
                if (_inst == null)
                {
                    _inst = new Rs232TalkComm();
                }

                // ... return the existing instance in any case!
                return _inst;
            }
        }
    }
}
