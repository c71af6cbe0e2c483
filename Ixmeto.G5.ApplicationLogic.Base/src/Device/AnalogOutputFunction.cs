/*
 * Lists the quantities an analog output can represent: system and device measurements, range
 * limits, and a user-defined value.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum AnalogOutputFunction
    {
        None = 0,
        SystemOutputVoltage = 1,
        SystemSenseVoltage = 2,
        SystemOutputCurrent = 3,
        SystemOutputPower = 4,
        DeviceOutputVoltage = 5,
        DeviceSenseVoltage = 6,
        DeviceOutputCurrent = 7,
        DeviceOutputPower = 8,
        RangeMaximum = 9,
        RangeMaximum50Percent = 10,
        RangeMinimum = 11,
        RangeMinimum50Percent = 12,
        UserDefined = 13,
        /// <summary>
        /// SystemSensePower is 14, placed after UserDefined, so the system values do not form one
        /// numeric block.
        /// </summary>
        SystemSensePower = 14,
    }
}
