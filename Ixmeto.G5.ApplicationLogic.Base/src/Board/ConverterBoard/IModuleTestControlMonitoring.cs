/*
 * Items for the module-control and simulation flags, extended by the PFC and DAB test monitoring
 * interfaces.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IModuleTestControlMonitoring
{
    ValueItem GetModuleControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
