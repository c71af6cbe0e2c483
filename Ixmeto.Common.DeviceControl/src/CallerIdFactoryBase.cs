using Ch.Ixmeto.Common.Syncronisation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// "Central location" for caller IDs.<para></para>
    /// To provide possibility for multiple tasks receiving IO-, system- and parameter value item changed messages.<para></para>
    /// <para></para>
    /// Callers that are not regiserted will never be successfully identified in device on return messages.<para></para>
    /// Caller should register at application start if they want to be able to receive return messages from devices.
    /// </summary>
    public class CallerIdFactoryBase : ICallerIdFactory
    {
        /// <summary>
        /// Recursion is allowed so that a thread already holding the lock can re-enter it through
        /// another member of this class without deadlocking.
        /// </summary>
        private readonly System.Threading.ReaderWriterLockSlim LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Contains all id's that are assigned to callers.
        /// </summary>
        private readonly Dictionary<byte, string> CallerIds = new Dictionary<byte, string>();

        /// <summary>
        /// Initializes a new instance of <see cref="CallerIdFactoryBase"/>.
        /// </summary>
        public CallerIdFactoryBase()
        {
            // The dictionary is empty at this point already; clearing it has no effect on a new
            // instance.
            CallerIds.Clear();
        }

        /// <summary>
        /// Gets caller id. Assignes new caller id if not already done with same caller name.
        /// </summary>
        public byte RequestCallerId(string callerName)
        {
            byte result;

            using (new WriteGuard(LockObject))
            {
                // Matching is by value, so this is a linear scan over at most 255 entries; a null
                // callerName matches only an entry registered under null.
                List<KeyValuePair<byte, string>> searchResults = CallerIds.Where(entry => entry.Value == callerName).ToList();
                switch (searchResults.Count)
                {
                    case 0:
                        // IDs are handed out densely as the current count, so the first caller
                        // gets 0, the second 1, and so on up to 254. No entry is ever removed, so
                        // the next ID never collides with an existing key, and the value 255 is
                        // never assigned.
                        if (CallerIds.Count < byte.MaxValue)
                        {
                            result = (byte)CallerIds.Count;
                            CallerIds.Add(result, callerName);
                            break;
                        }
                        throw new InvalidOperationException("Maximum number of registerd callers reached: "+
                            $"{byte.MaxValue}.");
                    // Asking again with the same name returns the ID that was already assigned
                    // instead of taking a new slot.
                    case 1:
                        result = searchResults.First().Key;
                        break;
                    // Only reachable if the same name ends up under two keys; this method adds a
                    // name only after finding no match, so it cannot create that state by itself.
                    default:
                        throw new InvalidOperationException("Caller "+
                            $"{callerName}"+
                            " is registered more thaan once.");
                };
            }
            return (result);
        }

        /// <summary>
        /// Gets the caller name that is assigned to the given id.
        /// </summary>
        public string GetCallerName(byte callerId)
        {
            // An unknown ID yields an empty string rather than null or an exception.
            string result = string.Empty;
            using (new ReadGuard(LockObject))
            {
                if (CallerIds.ContainsKey(callerId))
                {
                    result = CallerIds[callerId];
                }
            }
            return (result);
        }

        /// <summary>
        /// Tests if a caller is registered.
        /// </summary>
        public bool IsCallerRegistered(string callerName)
        {
            bool result;
            using (new ReadGuard(LockObject))
            {
                result = CallerIds.Where(entry => entry.Value == callerName).ToList().Any();
            }
            return (result);
        }

        /// <summary>
        /// Tests if a caller id is alredy assigned.
        /// </summary>
        public bool IsCallerIdRegistered(byte callerId)
        {
            using (new ReadGuard(LockObject))
            {
                return (CallerIds.ContainsKey(callerId));
            }
        }
    }
}
