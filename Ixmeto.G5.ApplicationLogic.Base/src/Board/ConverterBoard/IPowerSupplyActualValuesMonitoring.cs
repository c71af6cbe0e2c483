/*
 * Declares one query that returns a value item for the power supply 24 voltage, built for the
 * requested update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IPowerSupplyActualValuesMonitoring
    {
        ValueItem GetPowerSupply24VoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
