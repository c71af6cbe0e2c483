/*
 * Declares read-only queries on the output controller: its ControllerStatus, plus flags for
 * whether the sense-voltage limit, sense-power limit and current derating are active. None of them
 * has a setter.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IOutputControl  {
        ControllerStatus GetControllerStatus(byte callerId = 0);
        bool IsSenseVoltageLimitActive(byte callerId = 0);
        bool IsSensePowerLimitActive(byte callerId = 0);
        bool IsCurrentDeratingActive(byte callerId = 0);
    }
}
