/*
 * Extends fan control with per-mount settings. The minimum and maximum fan speeds and
 * temperatures, and the current speed, are read or set for each FanMountType. Temperature offsets
 * are read per sensor location, and the HMI temperature offset and the external fan frequency each
 * have a getter and a setter.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// FanMountType has two values, Static at 0 and Optional at 1, and every per-mount method takes
    /// one of them.
    /// </summary>
    [Serializable]
    public enum FanMountType
    {
        Static = 0,
        Optional = 1
    }

    public interface IDeviceFanControl : IFanControl
    {        
        float GetMinimumFanSpeed(FanMountType fanMountType, byte callerId = 0);
        bool SetMinimumFanSpeed(FanMountType fanMountType, float fanSpeed, byte callerId = 0);
        float GetMaximumFanSpeed(FanMountType fanMountType, byte callerId = 0);
        bool SetMaximumFanSpeed(FanMountType fanMountType, float fanSpeed, byte callerId = 0);
        float GetMinimumFanTemperature(FanMountType fanMountType, byte callerId = 0);
        bool SetMinimumFanTemperature(FanMountType fanMountType, float temperature, byte callerId = 0);
        float GetMaximumFanTemperature(FanMountType fanMountType, byte callerId = 0);
        bool SetMaximumFanTemperature(FanMountType fanMountType, float temperature, byte callerId = 0);
        float GetFanSpeed(FanMountType fanMountType, byte callerId = 0);           
        /// <summary>
        /// Sensor offsets can only be read here, while the HMI offset has both a getter and a
        /// setter.
        /// </summary>
        float GetTemperatureOffset(TemperatureSensorLocation temperatureSensor, byte callerId = 0);
        float GetHmiTemperatureOffset(byte callerId = 0);
        bool SetHmiTemperatureOffset(float offset, byte callerId = 0);
        float GetExternalFanFrequency(byte callerId = 0);
        bool SetExternalFanFrequency(float frequency, byte callerId = 0);
    }
}
