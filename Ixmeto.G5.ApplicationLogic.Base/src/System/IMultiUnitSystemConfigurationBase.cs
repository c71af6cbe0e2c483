/*
 * Declares the read-only view of a multi-unit system configuration, which
 * IMultiUnitSystemConfiguration extends with setters and IMultiUnitSystemConfigurationQuery
 * extends with a detected-device count. Every member takes an optional callerId that defaults to
 * 0.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IMultiUnitSystemConfigurationBase {
        bool IsDeviceLimitationEnabled(byte callerId = 0);
        ushort GetNumberOfActiveDevices(byte callerId = 0);
        OperatingMode GetOperatingMode(byte callerId = 0);
        bool IsMatrixMidpointConnectionEnabled(byte callerId = 0);
        ushort GetNumberOfParallelDevices(byte callerId = 0);
        ushort GetNumberOfSerialDevices(byte callerId = 0);
    }
}
