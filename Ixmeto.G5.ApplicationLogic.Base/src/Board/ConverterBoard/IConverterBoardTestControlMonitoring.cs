/*
 * Exposes the test-control settings as ValueItem objects at a chosen update frequency. Unlike the
 * control interface, voltage on and voltage off each get a separate item, and the board state has
 * its own item.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardTestControlMonitoring
{
    ValueItem GetIndependentControlValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    
    ValueItem GetDcLevelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    ValueItem GetPowerBoardValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    ValueItem GetVoltageOnValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetVoltageOffValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

    /// <summary>
    /// Test mode has only one item, named after the enable call rather than the IsTestModeEnabled
    /// query.
    /// </summary>
    ValueItem GetEnableTestModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
}
