/*
 * Item counterparts of the IModuleControl maximum, minimum and reference, extended by the PFC and
 * DAB monitoring interfaces. callerId defaults to zero here.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IModuleControlMonitoring
{
    ValueItem GetControlMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetControlMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetControlReferenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
