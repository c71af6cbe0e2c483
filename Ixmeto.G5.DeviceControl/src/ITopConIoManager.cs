/*
 * Declares a single accessor that supplies the ITopConIo used to reach a device.
 */
using System.Runtime.CompilerServices;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.DeviceControl
{
    public interface ITopConIoManager
    {
        ITopConIo GetTopConIo();
    }
}
