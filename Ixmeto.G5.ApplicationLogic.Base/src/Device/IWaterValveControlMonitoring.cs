/*
 * Defines serializable enums for valve state, four pull strength steps and temperature sensor
 * location. It also declares a contract that returns ValueItems for valve enable, pull strength,
 * temperature voltages, minimum on time and availability.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum WaterValveState
    {
        Off = 0,
        On = 1
    }

    [Serializable]
    public enum WaterValvePullStrength
    {
        Strength0 = 0,
        Strength1 = 1,
        Strength2 = 2,
        Strength3 = 3
    }

    [Serializable]
    public enum TemperatureSensorLocation
    {
        Case,
        Pcb,
        Shunt
    }

    public interface IWaterValveControlMonitoring
    {
        ValueItem GetEnableValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetPullStrengthValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// The On and Off voltage items each also take a WaterValveState, so the item returned
        /// depends on both the method called and that argument.
        /// </summary>
        ValueItem GetTemperatureVoltageOnValueItem(WaterValveState waterValveState, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetTemperatureVoltageOffValueItem(WaterValveState waterValveState, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetMinimumOnTimeValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        ValueItem GetIsWaterValveAvailableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
