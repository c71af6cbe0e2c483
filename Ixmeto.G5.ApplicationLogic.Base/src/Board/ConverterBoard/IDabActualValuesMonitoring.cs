/*
 * Provides DAB measurement items: a current for each ControlLoop, and one load voltage with no
 * loop argument.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabActualValuesMonitoring
{
    ValueItem GetCurrentValueItem(ControlLoop controlLoop, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetDabLoadVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
