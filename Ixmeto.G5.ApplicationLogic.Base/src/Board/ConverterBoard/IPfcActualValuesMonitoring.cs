/*
 * Exposes PFC measurement items. Voltage, current and their RMS values are chosen per TriplePhase.
 * Network voltage RMS, network current RMS, network frequency, DC bus voltage and the grid omega
 * item take no phase argument, so each is a single item at the chosen update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcActualValuesMonitoring
{
    ValueItem GetVoltageValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVoltageRmsValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetCurrentRmsValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetNetworkVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);
    ValueItem GetNetworkCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);
    ValueItem GetNetworkFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);
    ValueItem GetDcBusVoltageValueItem(IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);
    ValueItem GetOmegaGridValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
