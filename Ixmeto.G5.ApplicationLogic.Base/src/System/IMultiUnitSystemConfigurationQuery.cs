/*
 * Extends the read-only configuration view with a count of detected devices. None of the
 * interfaces here declares a setter for that count.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IMultiUnitSystemConfigurationQuery : IMultiUnitSystemConfigurationBase {
        ushort GetNumberOfDetectedDevices(byte callerId = 0);
    }
}
