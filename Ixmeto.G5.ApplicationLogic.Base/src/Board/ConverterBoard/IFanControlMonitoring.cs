/*
 * Monitoring counterpart of IFanControl, giving the optional-fan flag as a ValueItem.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IFanControlMonitoring
{
    ValueItem GetOptionalFanInstalledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
