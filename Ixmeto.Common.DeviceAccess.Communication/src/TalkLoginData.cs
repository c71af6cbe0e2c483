using System;
using Ch.Ixmeto.Common.Syncronisation;
using System.Threading;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Has all login related data of talk device
    /// </summary>
    public class TalkLoginData
    {
        #region Fields

        /// <summary>
        ///     Talk Version of the communication address space of the master.
        /// </summary> 
        private byte _talkVersion;
        /// <summary>
        ///     Size of the communication address space (number of available addresses).
        /// </summary>
        private byte _addressSize;
        /// <summary>
        ///     Size of a single data.
        /// </summary>
        private byte _dataSize;
        /// <summary>
        ///     Number of addresses which represents a single data.
        /// </summary>
        private byte _addrIncr;
        /// <summary>
        ///     Big endian / Little endian, defaults to 0xFF
        /// </summary>
        private byte _talkSizeHigh;
        /// <summary>
        ///     Data size of the whole communication address space in byte.
        /// </summary>
        private byte _talkSize;
        /// <summary>
        ///     Master device type identifier.
        /// </summary>
        private short _devType;
        /// <summary>
        ///     Master device version identifier.
        /// </summary>
        private short _devVersion;
        /// <summary>
        ///     Flash device type identifier.
        /// </summary>
        private short _flashType;
        /// <summary>
        ///     Flash base address. Addr. of the master's parameter containing the flash code and slot.
        /// </summary>
        private uint _flashAddr;
        /// <summary>
        ///     Description of the current area (should fit in one telegram of max. 16 bytes).
        /// </summary> 
        private string _description;

        /// <summary>
        /// Shared by all accessors of this instance. ReadGuard and WriteGuard take it for the
        /// duration of a using block.
        /// </summary>
        internal ReaderWriterLockSlim LockObject;
        #endregion

        #region Properties
        /// <summary>
        ///     Talk version of the communication address space.
        /// </summary>
        public byte TalkVersion
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _talkVersion; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _talkVersion = value; }
            }
        }
       
        /// <summary>
        ///     Address size
        /// </summary>
        public byte AddressSize
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _addressSize; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _addressSize = value; }
            }
        }
        /// <summary>
        ///     Size of a single data
        /// </summary>
        public byte DataSize
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _dataSize; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _dataSize = value; }
            }
        }
        /// <summary>
        ///     Address increment as a replacement for "if only one byte is a data"
        /// </summary>
        public byte AddrIncr
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _addrIncr; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _addrIncr = value; }
            }
        }
        /// <summary>
        ///     Defaults to 0xFF
        /// </summary>
        public byte TalkSizeHigh
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _talkSizeHigh; }
            }
        }
        /// <summary>
        ///     Sets the talk size high value from the lower 4 bits of the given size.
        /// </summary>
        /// <param name="size"></param>
        public void SetTalkSizeHigh(short size)
        {
            using (new WriteGuard(LockObject))
            {
                // Only the low nibble is kept, so the stored value is always 0..15. For example,
                // 0x123 becomes 0x03. The 0xFF default lies outside that range and cannot come
                // back once this method has been called.
                size &= 0xF;
                byte value = (byte)size;
                _talkSizeHigh = value;
            }
        }
        /// <summary>
        ///     Data size of the whole communication address space.
        /// </summary>
        public byte TalkSize
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _talkSize; }
            }
           set
            {
                using (new WriteGuard(LockObject)) { _talkSize = value; }
            }
        }
        /// <summary>
        ///     Device type of the master
        /// </summary>
        public short DevType
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _devType; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _devType = value; }
            }
        }
        /// <summary>
        ///     Device version of the master
        /// </summary>
        public short DevVersion
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _devVersion; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _devVersion = value; }
            }
        }
        /// <summary>
        ///     Flash device type identifier
        /// </summary>
        public short FlashType
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _flashType; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _flashType = value; }
            }
        }
        /// <summary>
        ///     Flash base address
        /// </summary>
        public uint FlashAddr
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _flashAddr; }
            }
            set
            {
                using (new WriteGuard(LockObject)) { _flashAddr = value; }
            }
        }
        /// <summary>
        ///     Description of the area (can be empty string).
        /// </summary>
        /// <exception cref="ArgumentException">When set a value longer than 16 characters.</exception>
        public string Description
        {
            get
            {
                using (new ReadGuard(LockObject)) { return _description; }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    // The limit is inclusive: 16 characters are accepted and 17 throw. On a throw
                    // the old description stays unchanged, and disposing the guard releases the
                    // write lock.
                    if (value.Length <= 16)
                    {
                        _description = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value of " + value.Length + " is too big (max is 16)");
                    }
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor which initializes default values
        /// </summary>
        public TalkLoginData()
        {
            // The lock must be created before any property assignment, because every setter enters
            // a WriteGuard on it. Recursion is allowed, so a thread that already holds the lock
            // can take it again.
            LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            TalkVersion = 0;
            AddressSize = 0;
            DataSize = 0;
            AddrIncr = 0;
            // Assigned to the field directly because there is no setter, and SetTalkSizeHigh would
            // mask 0xFF down to 0x0F.
            _talkSizeHigh = 0xFF;
            TalkSize = 0x00;
            DevType = 0;
            DevVersion = 0;
            FlashType = 0;
            FlashAddr = 0;
            Description = string.Empty;

        }

        public TalkLoginData(TalkLoginData source)
        {
            // The copy gets its own lock and never shares the source's. This keeps the two
            // instances independently lockable.
            LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            // Each value is read from the source under a separate read lock. The copy is therefore
            // built field by field, not as one atomic snapshot.
            TalkVersion = source.TalkVersion;
            AddressSize = source.AddressSize;
            DataSize = source.DataSize;
            AddrIncr = source.AddrIncr;
            // Copied from the field so that the source's TalkSizeHigh, including the 0xFF default,
            // is kept exactly.
            _talkSizeHigh = source._talkSizeHigh;
            TalkSize = source.TalkSize;
            DevType = source.DevType;
            DevVersion = source.DevVersion;
            FlashType = source.FlashType;
            FlashAddr = source.FlashAddr;
            Description = source.Description;
        }
        #endregion

        #region Methods
        /// <summary>
        ///     Returns all login values as text.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Each property takes its own read lock, so the text can mix values written
            // concurrently.
            return string.Format("TalkVersion: {0}, AddressSize: {1}, DataSize: {2}, AddrIncr: {3}, TalkSizeHigh: {4}, TalkSize: {5}, DevType: {6}, DevVersion: {7}, FlashType: {8}, FlashAddr: {9}, Description: {10}", TalkVersion, AddressSize, DataSize, AddrIncr, _talkSizeHigh, TalkSize, DevType, DevVersion, FlashType, FlashAddr, Description);
        }

        protected bool Equals(TalkLoginData other)
        {

            if (_talkVersion != other._talkVersion) return false;
            if (_addressSize != other._addressSize) return false;
            if (_addressSize != other._addressSize) return false;
            if (_dataSize != other._dataSize) return false;
            if (_addrIncr != other._addrIncr) return false;
            if (_talkSize != other._talkSize) return false;
            if (_talkSizeHigh != other._talkSizeHigh) return false;
            if (_devType != other._devType) return false;
            if (_devVersion != other._devVersion) return false;
            if (_flashType != other._flashType) return false;
            if (_flashAddr != other._flashAddr) return false;
            if (!string.Equals(_description, other._description)) return false;
            return true;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance, even with the same field values.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TalkLoginData)obj);
        }

        /// <summary>
        /// The hash covers every mutable field, so it changes whenever a property is set. An
        /// instance must not be mutated while it is used as a dictionary key or set member.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiplications overflow int and wrap in the default unchecked context. The cast
            // of _flashAddr maps values above int.MaxValue to negatives; for example, 0x80000000
            // becomes int.MinValue.
            return (((((((((_talkVersion.GetHashCode() * 397 ^ _addressSize.GetHashCode()) * 397 ^ _dataSize.GetHashCode()) * 397 ^ _addrIncr.GetHashCode()) * 397 ^ _talkSize.GetHashCode()) * 397 ^ _talkSizeHigh.GetHashCode()) * 397 ^ _devType.GetHashCode()) * 397 ^ _devVersion.GetHashCode()) * 397 ^ _flashType.GetHashCode()) * 397 ^ (int)_flashAddr) * 397 ^ (_description != null ? _description.GetHashCode() : 0);
        }

        public static bool operator ==(TalkLoginData left, TalkLoginData right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it dispatches to the override above.
            return Equals(left, right);
        }

        public static bool operator !=(TalkLoginData left, TalkLoginData right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
