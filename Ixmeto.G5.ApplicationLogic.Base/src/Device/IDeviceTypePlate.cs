/*
 * Declares reads of a device's type plate: the serial number, the rated AC input voltage, current,
 * power and frequency, and the rated DC output voltage, current, power, internal resistance,
 * conductance and load resistance. Only the serial number can be written. DC output current and
 * power are read per Quadrant, and every member takes a callerId that defaults to 0.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The type plate of a device: serial number and the rated AC input and DC output values.
    /// </summary>
    public interface IDeviceTypePlate
    {
        string GetSerialNumber(byte callerId = 0);
        bool SetSerialNumber(string serialNumber, byte callerId = 0);
        float GetAcInputMinimumVoltageRmsValueItem(byte callerId = 0);
        float GetAcInputNominalVoltageRms(byte callerId = 0);
        float GetAcInputMaximumVoltageRms(byte callerId = 0);
        float GetAcInputMaximumCurrentRms(byte callerId = 0);
        float GetAcInputMaximumPowerRms(byte callerId = 0);
        float GetAcInputMinimumFrequency(byte callerId = 0);
        float GetAcInputNominalFrequency(byte callerId = 0);
        float GetAcInputMaximumFrequency(byte callerId = 0);
        float GetDcOutputMaximumNominalVoltage(byte callerId = 0);
        float GetDcOutputMinimumNominalVoltage(byte callerId = 0);
        /// <summary>
        /// The Quadrant picks which of the per-quadrant ratings is returned, so one call returns
        /// one quadrant.
        /// </summary>
        float GetDcOutputNominalCurrent(Quadrant quadrant, byte callerId = 0);
        float GetDcOutputMaximumCurrent(Quadrant quadrant, byte callerId = 0);
        float GetDcOutputNominalPower(Quadrant quadrant, byte callerId = 0);
        float GetDcOutputMaximumInternalResistance(byte callerId = 0);
        float GetDcOutputMinimumInternalResistance(byte callerId = 0);
        float GetDcOutputMaximumInternalConductance(byte callerId = 0);
        float GetDcOutputMinimumInternalConductance(byte callerId = 0);
        float GetDcOutputMaximumLoadResistance(byte callerId = 0);
        float GetDcOutputMinimumLoadResistance(byte callerId = 0);
        /// <summary>
        /// Returns the serial number as a uint rather than as the string returned by
        /// GetSerialNumber.
        /// </summary>
        uint GetCompactedSerialNumber(byte callerId = 0);
    }
}
