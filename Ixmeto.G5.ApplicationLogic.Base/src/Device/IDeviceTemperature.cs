/*
 * Declares read-outs of the temperatures a device measures, from the case, PCB, processor units,
 * thermocouple, DC output current sensing and HMI. Each is returned as a float, and each call
 * takes a callerId that defaults to 0.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The temperatures a device measures.
    /// </summary>
    public interface IDeviceTemperature
    {
        float GetCaseTemperature(byte callerId = 0);
        float GetPcbTemperature(byte callerId = 0);
        float GetProcessorMpuTemperature(byte callerId = 0);
        float GetProcessorGpuTemperature(byte callerId = 0);
        float GetProcessorIvaTemperature(byte callerId = 0);
        float GetProcessorDspTemperature(byte callerId = 0);
        float GetProcessorCoreTemperature(byte callerId = 0);
        float GetThermocoupleTemperature(byte callerId = 0);
        /// <summary>
        /// Reads the thermocouple's raw value, beside the temperature returned above.
        /// </summary>
        float GetThermocoupleTemperatureRawValue(byte callerId = 0);
        float GetDcOutputCurrentShuntTemperature(byte callerId = 0);
        float GetDcOutputCurrentNtcTemperature(byte callerId = 0);
        float GetHmiTemperature(byte callerId = 0);
        /// <summary>
        /// The HMI temperature is the only one with a setter.
        /// </summary>
        bool SetHmiTemperature(float temperature, byte callerId = 0);
    }
}
