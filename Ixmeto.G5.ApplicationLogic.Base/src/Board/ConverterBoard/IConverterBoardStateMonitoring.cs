/*
 * Mirrors the four IConverterBoardState queries as ValueItem objects at a caller-chosen update
 * frequency. The same values can then be read through the state interface or observed through
 * monitoring.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardStateMonitoring : IStateMonitoring
{
    ValueItem GetIsOutputEnabledValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetHasPfcValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetHasSecondModuleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetIsInitializedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
