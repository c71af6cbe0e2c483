/*
 * Exposes temperature value items, each built for a requested update frequency. PFC sensors are
 * chosen by triple phase, and buck sensors by double phase. The PCB, ambient, magnetics and DAB
 * primary magnetics sensors take no selector.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface ITemperatureActualValuesMonitoring
    {
        ValueItem GetPfcTemperatureValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// DAB temperatures need two selectors, a control loop and a double phase, while every
        /// other method here takes at most one.
        /// </summary>
        ValueItem GetDabTemperatureValueItem(ControlLoop controlLoop, DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetBuckTemperatureValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPcbTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetAmbientTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMagneticsTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDabMagneticsPrimaryTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
