using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Base of the connection configurations. While Locked is set (a login is active), the
    /// derived setters refuse changes.
    /// </summary>
    public abstract class CommunicationParameterBase
    {
        private bool _locked;
        private bool _abortOnError;

        /// <summary>
        /// Guards the configuration values; recursive, because the setters read Locked under it.
        /// </summary>
        protected readonly ReaderWriterLockSlim LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        protected readonly ILogging Logger = CommonDeviceAccessAssemblyLogging.Instance.AssemblyLogger;

        public bool Locked
        {
            get { using (new ReadGuard(LockObject)) { return _locked; } }
            set { using (new WriteGuard(LockObject)) { _locked = value; } }
        }

        /// <summary>
        /// When set, a protocol synchronization error stops all further traffic on the channel.
        /// </summary>
        public bool AbortOnError
        {
            get { using (new ReadGuard(LockObject)) { return _abortOnError; } }
            set { using (new WriteGuard(LockObject)) { _abortOnError = value; } }
        }
    }
}
