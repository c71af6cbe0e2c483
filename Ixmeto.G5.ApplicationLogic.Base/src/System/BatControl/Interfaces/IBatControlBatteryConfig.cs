/*
 * Declares the battery settings that are read and written: operation state, name, nominal voltage,
 * rated capacity, minimum and maximum limits for voltage, current and power, and separate minimum
 * and maximum error levels for the same three quantities. Every member takes an optional caller ID
 * that defaults to 0. Each setting except the error code has a getter and setter pair.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlBatteryConfig
    {
        BatteryConfigOperationState GetBatteryOperationState(byte callerId = 0);

        void SetBatteryOperationState(BatteryConfigOperationState value, byte callerId = 0);

        /// <summary>
        /// The error code type is nested in BatControlBatteryConfig, so this interface depends on
        /// that class, and the error code has no setter.
        /// </summary>
        BatControlBatteryConfig.ErrorCode GetErrorCode(byte callerId = 0);

        string GetBatteryName(byte callerId = 0);

        void SetBatteryName(string value, byte callerId = 0);

        float GetNominalVoltage(byte callerId = 0);

        void SetNominalVoltage(float value, byte callerId = 0);

        float GetRatedCapacity(byte callerId = 0);

        void SetRatedCapacity(float value, byte callerId = 0);

        /// <summary>
        /// Limits and error levels are plain floats, and their units do not appear in the
        /// signatures.
        /// </summary>
        float GetVoltageMax(byte callerId = 0);

        void SetVoltageMax(float value, byte callerId = 0);

        float GetVoltageMin(byte callerId = 0);

        void SetVoltageMin(float value, byte callerId = 0);

        float GetCurrentMax(byte callerId = 0);

        void SetCurrentMax(float value, byte callerId = 0);

        float GetCurrentMin(byte callerId = 0);

        void SetCurrentMin(float value, byte callerId = 0);

        float GetPowerMax(byte callerId = 0);

        void SetPowerMax(float value, byte callerId = 0);

        float GetPowerMin(byte callerId = 0);

        void SetPowerMin(float value, byte callerId = 0);

        float GetMaxVoltageErrorLevel(byte callerId = 0);

        void SetMaxVoltageErrorLevel(float value, byte callerId = 0);

        float GetMinVoltageErrorLevel(byte callerId = 0);

        void SetMinVoltageErrorLevel(float value, byte callerId = 0);

        float GetMaxCurrentErrorLevel(byte callerId = 0);

        void SetMaxCurrentErrorLevel(float value, byte callerId = 0);

        float GetMinCurrentErrorLevel(byte callerId = 0);

        void SetMinCurrentErrorLevel(float value, byte callerId = 0);

        float GetMaxPowerErrorLevel(byte callerId = 0);

        void SetMaxPowerErrorLevel(float value, byte callerId = 0);

        float GetMinPowerErrorLevel(byte callerId = 0);

        void SetMinPowerErrorLevel(float value, byte callerId = 0);
    }
}
