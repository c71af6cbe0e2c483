/*
 * Monitoring counterpart of IDabControl. The inherited items cover maximum, minimum and reference,
 * and the added items match the DAB-specific getters one for one at a chosen update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabControlMonitoring : IModuleControlMonitoring
{
    ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0);

    ValueItem GetControlSlopeMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetLoadCurrentLimitationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetOutputCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
