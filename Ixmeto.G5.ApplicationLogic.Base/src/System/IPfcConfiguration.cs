/*
 * Declares PFC configuration reads for the minimum, nominal and maximum AC input frequency, none
 * of which has a setter. It also declares an Enable/Disable/Is triplet for power limit system
 * synchronization. Each member takes an optional callerId.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IPfcConfiguration {
        float GetMinimumAcInputFrequency(byte callerId = 0);
        float GetNominalAcInputFrequency(byte callerId = 0);
        float GetMaximumAcInputFrequency(byte callerId = 0);
        bool IsPowerLimitSystemSynchronizationEnabled(byte callerId = 0);
        bool EnablePowerLimitSystemSynchronization(byte callerId = 0);
        bool DisablePowerLimitSystemSynchronization(byte callerId = 0);
    }
}
