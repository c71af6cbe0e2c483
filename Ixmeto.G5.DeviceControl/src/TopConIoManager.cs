/*
 * A process-wide singleton that builds one TopCon5Io from shared helper, factory, caller-id and
 * logger instances and hands it out to callers.
 */
using System;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.DeviceControl
{
    public class TopConIoManager : ITopConIoManager
    {
        private readonly ITopConIo topConIo;
        /// <summary>
        /// Lazy defers construction until the first Instance access. In its default thread-safe
        /// mode, it runs the factory only once, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<TopConIoManager> TopConIoInstance = new Lazy<TopConIoManager>(() =>
        {
            return new TopConIoManager();
        });

        private TopConIoManager()
        {
            topConIo = new TopCon5Io(ValueItemHelper.Instance,
                ValueItemFactory.Instance,
                RealValueItemFactory.Instance,
                CallerIdFactory.GetInstance(),
                TopControl5DeviceControlLogging.Instance.AssemblyLogger);
        }
        public static ITopConIoManager Instance => TopConIoInstance.Value;

        public ITopConIo GetTopConIo() => topConIo;
    }
}
