/*
 * Monitoring counterpart of IDabTestControl. Its load simulation, per-loop current simulation and
 * test state items sit beside the inherited module-control and simulation items.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabTestControlMonitoring : IModuleTestControlMonitoring
{
    ValueItem GetLoadSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    ValueItem GetCurrentSimulationValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0);
    
    ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
