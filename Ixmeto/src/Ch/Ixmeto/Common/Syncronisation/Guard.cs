using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace Ch.Ixmeto.Common.Syncronisation
{
    /// <summary>
    /// Holds at most one lock on a ReaderWriterLockSlim for the lifetime of the instance; meant for
    /// a using block so that Dispose releases what the constructor took.
    /// </summary>
    public class Guard : LockBase, IDisposable
    {
        private ReaderWriterLockSlim _lock = null;

        /// <summary>
        /// ctor - Aquires a read lock
        /// </summary>
        /// <param name="lockObject">The RW lock slim object</param>
        /// <exception cref="System.ArgumentNullException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The object is already locked</exception>
        public Guard(ReaderWriterLockSlim lockObject)
        {
            Aquire(lockObject, AccessT.EReadAccess);
        }

        /// <summary>
        /// ctor - Aquires a lock of the given access type
        /// </summary>
        /// <param name="lockObject">The RW lock slim object</param>
        /// <exception cref="System.ArgumentNullException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The object is already locked</exception>
        public Guard(ReaderWriterLockSlim lockObject, AccessT access)
        {
            Aquire(lockObject, access);
        }

        /// <summary>
        /// ctor - Aquires a lock of the given access type
        /// </summary>
        /// <param name="lockObject">The RW lock slim object</param>
        /// <exception cref="System.ArgumentNullException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The object is already locked</exception>
        public Guard(ReaderWriterLockSlim lockObject, AccessT access, int timeout)
        {
            // The timeout must be set before Aquire, because Aquire reads Timeout; otherwise
            // LockBase.DefaultTimeout (500 ms) is used.
            Timeout = timeout;
            Aquire(lockObject, access);
        }


        private void Aquire(ReaderWriterLockSlim lockObject, AccessT access)
        {
            string stackTrace;

            if (lockObject == null)
            {
                // The call stack goes into the exception message so that a null lock can be traced
                // to the caller.
                stackTrace = StackTraceHelper.GetCallStackForIxmetoFunctions(new StackTrace());
                throw new ArgumentNullException("lockObject", stackTrace);
            }

            _lock = lockObject;

            // Both flags are reset so that only the lock taken by this call is released in
            // Dispose.
            WriteLockTaken = false;
            ReadLockTaken = false;

            if (access == AccessT.EReadAccess)
            {
                // Any access value other than EReadAccess falls through to the write path below.
                if (!_lock.TryEnterReadLock(Timeout))
                {
                    stackTrace = StackTraceHelper.GetCallStackForIxmetoFunctions(new StackTrace());
                    // When the timeout runs out the constructor throws, so no Guard instance
                    // exists and nothing needs to be released.
                    throw new SynchronizationLockException(String.Format("object already locked. By _lock.TryEnterReadLock({0}).{1}Call stack:{1}{2}", Timeout, Environment.NewLine, stackTrace));
                }

                ReadLockTaken = true;
                return;
            }

            if (!_lock.TryEnterWriteLock(Timeout))
            {
                stackTrace = StackTraceHelper.GetCallStackForIxmetoFunctions(new StackTrace());
                throw new SynchronizationLockException(String.Format("object already locked. By _lock.TryEnterWriteLock({0}).{1}Call stack:{1}{2}", Timeout, Environment.NewLine, stackTrace));
            }

            WriteLockTaken = true;
            return;
        }

        public virtual void Dispose()
        {
            // Both checks are required: the lock must be held by the current thread and it must
            // have been taken by this guard. Dispose therefore has to run on the thread that
            // acquired the lock.
            if (_lock.IsWriteLockHeld && WriteLockTaken)
            {
                _lock.ExitWriteLock();
            }

            if (_lock.IsReadLockHeld && ReadLockTaken)
            {
                _lock.ExitReadLock();
            }
        }
    }

    /// <summary>
    /// Shared timeout and taken-flags for Guard and LockList; the timeout is in milliseconds as
    /// passed to TryEnter*Lock.
    /// </summary>
    public abstract class LockBase
    {
        public const int DefaultTimeout = 500;
        private int _timeout;

        protected bool ReadLockTaken;
        protected bool WriteLockTaken;

        protected int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
        protected LockBase()
        {
            Timeout = DefaultTimeout;
            ReadLockTaken = false;
            WriteLockTaken = false;
        }

        [Serializable]
        public enum AccessT
        {
            EReadAccess = 0,
            EWriteAccess = 1
        }
    }
}
