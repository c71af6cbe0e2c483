/*
 * Controls discharging. A caller enables or disables it, checks readiness and whether it is
 * running, and checks whether the high-capacity stage is discharged. It also sets the stop level
 * for high-capacity voltage, the Rpp discharge time, and module discharge voltage and current.
 * Setters and the enable and disable calls return bool.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public interface IDischargeActivity
    {
        bool ReadyForDischarge(byte callerId = 0);

        float GetHighCapacityVoltageStopDischargeLevel(byte callerId = 0);

        bool SetHighCapacityVoltageStopDischargeLevel(float level, byte callerId = 0);

        uint GetRppDischargeTime(byte callerId = 0);

        bool SetRppDischargeTime(uint time, byte callerId = 0);

        bool IsHighCapacityDischarged(byte callerId = 0);

        bool EnableDischarge(byte callerId = 0);

        bool DisableDischarge(byte callerId = 0);

        bool IsDischargeEnabled(byte callerId = 0);

        bool IsDischarging(byte callerId = 0);

        float GetModuleDischargeVoltage(byte callerId = 0);

        bool SetModuleDischargeVoltage(float voltage, byte callerId = 0);

        float GetModuleDischargeCurrent(byte callerId = 0);

        bool SetModuleDischargeCurrent(float current, byte callerId = 0);
    }
}
