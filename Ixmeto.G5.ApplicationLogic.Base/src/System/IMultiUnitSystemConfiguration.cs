/*
 * Adds the write side to the multi-unit configuration reads inherited from
 * IMultiUnitSystemConfigurationBase, so an implementer must supply both. Each setter or toggle
 * returns bool and takes an optional callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IMultiUnitSystemConfiguration : IMultiUnitSystemConfigurationBase {
        /// <summary>
        /// Device limitation and the matrix midpoint connection are each switched by an
        /// Enable/Disable pair rather than a bool setter. Their state is read back through the
        /// inherited Is methods.
        /// </summary>
        bool EnableDeviceLimitation(byte callerId = 0);
        bool DisableDeviceLimitation(byte callerId = 0);
        bool SetNumberOfActiveDevices(ushort nDevices, byte callerId = 0);
        bool SetOperatingMode(OperatingMode operatingMode, byte callerId = 0);
        bool EnableMatrixMidpointConnection(byte callerId = 0);
        bool DisableMatrixMidpointConnection(byte callerId = 0);
        bool SetNumberOfParallelDevices(ushort nDevices, byte callerId = 0);
        bool SetNumberOfSerialDevices(ushort nDevices, byte callerId = 0);
    }
}
