/*
 * Guard that takes a write lock when constructed, optionally with its own millisecond timeout, and
 * releases it on Dispose.
 */
using System.Threading;

namespace Ch.Ixmeto.Common.Syncronisation {
    public class WriteGuard : Guard {
        public WriteGuard(ReaderWriterLockSlim lockObject) : base(lockObject, AccessT.EWriteAccess) {
        }

        public WriteGuard(ReaderWriterLockSlim lockObject, int timeout) : base(lockObject, AccessT.EWriteAccess, timeout) {
        }
    }
}
