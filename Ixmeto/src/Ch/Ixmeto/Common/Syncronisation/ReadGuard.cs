/*
 * Guard that takes a read lock when constructed, optionally with its own millisecond timeout, and
 * releases it on Dispose.
 */
using System.Threading;

namespace Ch.Ixmeto.Common.Syncronisation {
    public class ReadGuard : Guard {
        public ReadGuard(ReaderWriterLockSlim lockObject) : base(lockObject, AccessT.EReadAccess) {
        }

        public ReadGuard(ReaderWriterLockSlim lockObject, int timeout) : base(lockObject, AccessT.EReadAccess, timeout) {
        }
    }
}
