/*
 * Item for the manual-control flag, shared by the PFC and DAB manual monitoring interfaces.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IModuleManualControlMonitoring
{
    ValueItem GetManualControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
