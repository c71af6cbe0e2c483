/*
 * Declares the reads and writes of a device's reverse polarity protection: observation level and
 * time, installation state, relay state, relay switching timings, and relay current and voltage
 * limits. Most values come as a getter plus a setter that takes the getter's type and returns a
 * bool. Installation is instead switched by two parameterless calls, and the enabled flag and
 * relay state can only be read. Every member takes a callerId that defaults to 0, the value of
 * ObjectDirectoryUtilities.ObjectIdNotUsed.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The reverse polarity protection of a device: installation, observation and relay settings.
    /// </summary>
    public interface IDeviceReversePolarityProtection
    {
        float GetObservationLevel(byte callerId = 0);
        bool SetObservationLevel(float observationLevel, byte callerId = 0);
        ushort GetObservationTime(byte callerId = 0);
        bool SetObservationTime(ushort observationTime, byte callerId = 0);
        /// <summary>
        /// Installation has no bool setter: the next two calls set it one way or the other, and
        /// this getter reads it.
        /// </summary>
        bool IsReversePolarityProtectionInstalled(byte callerId = 0);
        bool SetReversePolarityProtectionInstalled(byte callerId = 0);
        bool SetReversePolarityProtectionUninstalled(byte callerId = 0);
        bool IsReversePolarityProtectionEnabled(byte callerId = 0);
        ReversePolarityProtectionRelayState GetRelayState(byte callerId = 0);
        float GetRelayCloseMaximumVoltageDelta(byte callerId = 0);
        bool SetRelayCloseMaximumVoltageDelta(float voltage, byte callerId = 0);
        ushort GetControllerEnabledTime(byte callerId = 0);
        bool SetControllerEnabledTime(ushort time, byte callerId = 0);
        ushort GetRelaySwitchingDelay(byte callerId = 0);
        bool SetRelaySwitchingDelay(ushort delay, byte callerId = 0);
        ushort GetVoltageBelowThresholdMinimumTime(byte callerId = 0);
        bool SetVoltageBelowThresholdMinimumTime(ushort time, byte callerId = 0);
        ushort GetRelaySwitchingTimeout(byte callerId = 0);
        bool SetRelaySwitchingTimeout(ushort timeout, byte callerId = 0);
        float GetRelayOpenMaximumCurrent(byte callerId = 0);
        bool SetRelayOpenMaximumCurrent(float current, byte callerId = 0);
        float GetRelayOpenCurrentLimit(byte callerId = 0);
        bool SetRelayOpenCurrentLimit(float current, byte callerId = 0);
        float GetRelayCloseCurrentLimit(byte callerId = 0);
        bool SetRelayCloseCurrentLimit(float current, byte callerId = 0);
        float GetRelayCloseVoltageOffset(byte callerId = 0);
        bool SetRelayCloseVoltageOffset(float offset, byte callerId = 0);
    }
}
