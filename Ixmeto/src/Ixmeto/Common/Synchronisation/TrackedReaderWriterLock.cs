/*
 * Holds an internal class whose only member is an empty parameterless constructor.
 */
namespace Ixmeto.Common.Synchronisation
{
    internal class TrackedReaderWriterLock
    {
        public TrackedReaderWriterLock()
        {
        }
    }
}
