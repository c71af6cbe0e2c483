/*
 * Monitoring counterpart of IPfcManualControl. It has mode, per-phase duty cycle and per-phase
 * phase items beside the inherited manual-control item, and callerId defaults to zero.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcManualControlMonitoring :IModuleManualControlMonitoring
{
    ValueItem GetManualControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDutyCycleValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);
    ValueItem GetPhaseValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency,byte callerId = 0);

}
