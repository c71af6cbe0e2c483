/*
 * Item counterparts of the PFC-specific getters, added to the inherited maximum, minimum and
 * reference items.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcControlMonitoring : IModuleControlMonitoring
{
    ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0);

    ValueItem GetControlSlopeMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
