/*
 * Monitoring counterpart of IDabManualControl. It adds mode, duty cycle, phase and phase shift
 * items to the inherited manual-control item. Here callerId defaults to zero, unlike in the
 * control interface.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabManualControlMonitoring : IModuleManualControlMonitoring
{
    ValueItem GetManualControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDutyCycleValueItem(ControlLoop controlLoop, DoublePhase phase,IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetPhaseValueItem(ControlLoop controlLoop, DoublePhase phase,IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetPhaseShiftValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
