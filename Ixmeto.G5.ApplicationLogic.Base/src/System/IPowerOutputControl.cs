/*
 * Declares Get/Set pairs for the voltage and current filter control parameter and cut-off
 * frequency, and for the power overshoot maximum level and time. It also declares switching of the
 * power itself. Setters return bool.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl;
namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IPowerOutputControl {
        float GetVoltageFilterControlParameter(byte callerId = 0);
        bool SetVoltageFilterControlParameter(float value, byte callerId = 0);
        float GetVoltageFilterCutOffFrequency(byte callerId = 0);
        bool SetVoltageFilterCutOffFrequency(float value, byte callerId = 0);
        float GetCurrentFilterControlParameter(byte callerId = 0);
        bool SetCurrentFilterControlParameter(float value, byte callerId = 0);
        float GetCurrentFilterCutOffFrequency(byte callerId = 0);
        bool SetCurrentFilterCutOffFrequency(float value, byte callerId = 0);
        float GetPowerOvershootMaximumLevel(byte callerId = 0);
        bool SetPowerOvershootMaximumLevel(float value, byte callerId = 0);
        float GetPowerOvershootMaximumTime(byte callerId = 0);
        bool SetPowerOvershootMaximumTime(float value, byte callerId = 0);
        /// <summary>
        /// Unlike every other member in these interfaces, the three power members give callerId no
        /// default, so each caller must pass one explicitly.
        /// </summary>
        bool EnablePower(byte callerId);
        bool DisablePower(byte callerId);
        bool IsPowerEnabled(byte callerId);
    }
}
