/*
 * Exposes the speed of a given Fan as a ValueItem at a chosen update frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IFanActualValuesMonitoring
{
    ValueItem GetFansSpeedValueItem(Fan fan, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
