using System;
using System.Threading;

namespace Ch.Ixmeto.Common.Syncronisation
{
    /// <summary>
    /// Unpaired acquire/release helpers; the caller must call the matching Release on the same
    /// thread, since nothing releases the lock automatically.
    /// </summary>
    public static class SyncHelper
    {
        /// <summary>
        /// 50 ms, shorter than the 500 ms default that Guard and LockList use.
        /// </summary>
        private const int DefaultTimeout = 50; //in ms

        /// <summary>
        /// Aquires a read lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <param name="timeout">Timeout value in ms</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The read lock could not be entered within the timeout</exception>
        public static void AquireReadLock(ReaderWriterLockSlim lockObject, int timeout)
        {
            // Throws ArgumentException here, while the Release methods throw ArgumentNullException
            // for the same case.
            if (lockObject == null)
                throw new ArgumentException("lockObject");

            // A timeout of 0 only tests the lock once; -1 waits indefinitely, as
            // ReaderWriterLockSlim defines.
            if (!lockObject.TryEnterReadLock(timeout))
            {
                throw new SynchronizationLockException("Object already locked");
            }
        }

        /// <summary>
        /// Aquires a read lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The read lock could not be entered within the timeout</exception>
        public static void AquireReadLock(ReaderWriterLockSlim lockObject)
        {
            AquireReadLock(lockObject, DefaultTimeout);
        }

        /// <summary>
        /// Releases a read lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">Thrown by lockObject.ExitReadLock</exception>
        public static void ReleaseReadLock(ReaderWriterLockSlim lockObject)
        {
            // ExitReadLock throws SynchronizationLockException if the current thread holds no read
            // lock.
            if (lockObject == null)
                throw new ArgumentNullException("lockObject");

            lockObject.ExitReadLock();
        }

        /// <summary>
        /// Aquires a write lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <param name="timeout">Timeout value in ms</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The write lock could not be entered within the timeout</exception>
        public static void AquireWriteLock(ReaderWriterLockSlim lockObject, int timeout)
        {
            // Throws ArgumentException here, while ReleaseWriteLock throws ArgumentNullException.
            if (lockObject == null)
                throw new ArgumentException("lockObject");

            if (!lockObject.TryEnterWriteLock(timeout))
            {
                throw new SynchronizationLockException("Object already locked");
            }
        }

        /// <summary>
        /// Aquires a write lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">The write lock could not be entered within the timeout</exception>
        public static void AquireWriteLock(ReaderWriterLockSlim lockObject)
        {
            AquireWriteLock(lockObject, DefaultTimeout);
        }

        /// <summary>
        /// Releases a write lock of an ReaderWriterLockSlim object
        /// </summary>
        /// <param name="lockObject">Lock object reference</param>
        /// <exception cref="System.ArgumentException">lockObject is null</exception>
        /// <exception cref="System.Threading.SynchronizationLockException">Thrown by lockObject.ExitWriteLock</exception>
        public static void ReleaseWriteLock(ReaderWriterLockSlim lockObject)
        {
            // ExitWriteLock throws SynchronizationLockException if the current thread holds no
            // write lock.
            if (lockObject == null)
                throw new ArgumentNullException("lockObject");

            lockObject.ExitWriteLock();
        }

    }
}
