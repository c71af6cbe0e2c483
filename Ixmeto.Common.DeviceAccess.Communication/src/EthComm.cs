namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// This class represents the target device communication channel.
    /// It hand over all Ethernet Talk commands.
    /// </summary>
    /// <remarks>
    /// This class implements the "Singleton" pattern.<br />
    /// The class cannot be created (using the new() operator),
    /// because the constructor is private. To use this class, refer
    /// to the existing instance by using 'EthComm.Instance()'
    /// </remarks>
    public class EthComm : EthernetCommunication
    {
        /// <summary>
        /// Singleton instance.
        /// Use this reference to access this class.
        /// </summary>
        private static EthComm _inst; // = null

        /// <summary>
        /// Private constructor to prevent a direct instantiation (to implement singleton pattern).
        /// </summary>
        private EthComm()
        {
        }

        /// <summary>
        /// A dedicated lock object makes sure that concurrent first calls to Instance() still
        /// create only one EthComm.
        /// </summary>
        private static readonly object SingletonLock = new object();
        /// <summary>
        /// This static method returns the existing instance of this class.
        /// </summary>
        /// <returns>Existing instance of the <see cref="EthComm" />class.</returns>
        public static EthComm Instance()
        {
            lock (SingletonLock)
            {
                // If no instance exists, create a new one...
                if (_inst == null)
                {
                    // The instance is created at most once under the lock and is shared for the
                    // whole process afterwards.
                    _inst = new EthComm();
                }

                // ... return the existing instance in any case!
                return _inst;
            }
        }
    }
}
