/*
 * Declares value items that follow the type plate values of IDeviceTypePlate, one for each of its
 * 21 getters. Each item is built for the IoItemUpdateFrequencyT the caller passes, and each call
 * takes a callerId that defaults to 0. No setter is declared here, so writing the serial number
 * still goes through IDeviceTypePlate.SetSerialNumber.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Polled forms of IDeviceTypePlate: value items that follow the values.
    /// </summary>
    public interface IDeviceTypePlateMonitoring
    {
        /// <summary>
        /// This item follows the string serial number, while the last item in the list follows the
        /// uint form from GetCompactedSerialNumber.
        /// </summary>
        ValueItem GetSerialNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMinimumVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputNominalVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMaximumVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMaximumCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMaximumPowerRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputNominalFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAcInputMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMaximumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMinimumNominalVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// The three per-quadrant items take the Quadrant before the frequency, so one item follows
        /// one quadrant. Following every quadrant takes one call per Quadrant value.
        /// </summary>
        ValueItem GetDcOutputNominalCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMaximumCurrentValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputNominalPowerValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// The internal resistance, internal conductance and load resistance limits come as maximum
        /// and minimum pairs, each with its own item.
        /// </summary>
        ValueItem GetDcOutputMaximumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMinimumInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMaximumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMinimumInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMaximumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcOutputMinimumLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCompactedSerialNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
