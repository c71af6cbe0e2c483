/*
 * Takes several ReaderWriterLockSlim locks in one access mode and releases them together. LockList
 * records the mode at construction; LockAndAdd enters each lock with the LockBase timeout and
 * appends it, and ReleaseAllLocks exits every recorded lock in insertion order with the matching
 * exit call. ReadLockList and WriteLockList fix the mode and add a one-argument LockAndAdd.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ch.Ixmeto.Common.Syncronisation
{
    public class LockList : LockBase //Not ment to be used, see Guard class!
    {
        internal class RWLockSlimList : List<ReaderWriterLockSlim> {
            private AccessT _accessType = AccessT.EReadAccess;

            public AccessT AccessType {
                get { return _accessType; }
                private set { _accessType = value; }
            }

            /// <summary>
            /// Throwing here forces every list to be built with an access type; the private
            /// LockList constructor does the same.
            /// </summary>
            private RWLockSlimList() {
                throw new NotSupportedException();
            }

            public RWLockSlimList(AccessT accessType) {
                this.AccessType = accessType;
            }
        }

        private LockList.RWLockSlimList _lockedObjects = null;

        private LockList.RWLockSlimList LockedObjects {
            get { return _lockedObjects; }
            set { _lockedObjects = value; }
        }

        private LockList()
        {
            throw new NotSupportedException();
        }

        public LockList(AccessT accessType)
        {
            LockedObjects = new LockList.RWLockSlimList(accessType);
        }

        //Locks the passed object and adds it to the LockedObjectsList.
        //Both list access type and the passed lockaccess type have to be the same.
        //Returns false if the passed access type does not match the access type of the lock object list.
        //Returns true otherweise.
        public Boolean LockAndAdd(ReaderWriterLockSlim lockObj, AccessT access)
        {
            if (lockObj == null)
            {
                throw new ArgumentNullException("lockObject");
            }

            // A mode mismatch returns false without touching the lock.
            if (access != LockedObjects.AccessType)
            {
                return false;
            }

            if (access == AccessT.EReadAccess)
            {
                if (lockObj.TryEnterReadLock(Timeout))
                {
                    LockedObjects.Add(lockObj);
                }
                else
                {
                    // On timeout the lock is not recorded, and locks added earlier stay held until
                    // ReleaseAllLocks is called.
                    throw new SynchronizationLockException("object already locked");
                }
            }
            else
            {
                if (lockObj.TryEnterWriteLock(Timeout))
                {
                    LockedObjects.Add(lockObj);
                }
                else
                {
                    throw new SynchronizationLockException("object already locked");
                }
            }
            return true;
        }

        public void ReleaseAllLocks()
        {
            // LockAndAdd admits only locks taken in the list's own mode, so one exit call fits
            // every entry.
            if (LockedObjects.AccessType == AccessT.EReadAccess)
            {
                foreach (ReaderWriterLockSlim lockObject in LockedObjects)
                {
                    lockObject.ExitReadLock();
                }
            }
            else
            {
                foreach (ReaderWriterLockSlim lockObject in LockedObjects)
                {
                    lockObject.ExitWriteLock() ;
                }
            }
        }
    }

    public class ReadLockList : LockList {
        public ReadLockList() : base(AccessT.EReadAccess) {
        }

        /// <summary>
        /// Discards the base method's result, which is always true here because the mode matches
        /// the list.
        /// </summary>
        public void LockAndAdd(ReaderWriterLockSlim lockObj) {
            LockAndAdd(lockObj, AccessT.EReadAccess);
        }
    }

    public class WriteLockList : LockList
    {
        public WriteLockList() : base(AccessT.EWriteAccess)
        {
        }

        public void LockAndAdd(ReaderWriterLockSlim lockObj)
        {
            LockAndAdd(lockObj, AccessT.EWriteAccess);
        }
    }
}
