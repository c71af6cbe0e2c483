// ReSharper disable once CheckNamespace
namespace Ixmeto.G5.DeviceControl
{
    public class TopConIoManagerWrapper
    {
        /// <summary>
        /// Because the property is virtual, a subclass can return a different manager; the
        /// constructor captures the shared singleton.
        /// </summary>
        public virtual ITopConIoManager TopConIoManagerInstance { get; }

        public TopConIoManagerWrapper() => TopConIoManagerInstance = TopConIoManager.Instance;
    }
}
