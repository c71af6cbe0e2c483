/*
 * Defines the numbered steps of a PFC test, a set of bit flags for manual PFC control, and an
 * interface that adds value items to module test monitoring. The value items cover the simulated
 * DC bus voltage, per-phase voltage and current, the frequency, and the test state.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// The values run from 0 to 9 with no gaps. They name the steps from Off up to On, then the
    /// steps back down to OpenRelais.
    /// </summary>
    [Serializable]
    public enum PfcTestState
    {
        Off = 0,
        LockPll = 1,
        PrechargeCircuit = 2,
        CloseRelais = 3,
        SwitchControllerOn = 4,
        ChargeCircuit = 5,
        On = 6,
        SwitchControllerOff = 7,
        WaitForLowCurrent = 8,
        OpenRelais = 9
    }

    [Serializable,Flags]
    public enum PfcManualControlMode : ushort
    {
        AllOff = 0,
        Precharge = 1, 
        PwmL1 = 2,
        PwmL2 = 4,
        PwmL3 = 8,
        /// <summary>
        /// AllOn is 15, which is Precharge, PwmL1, PwmL2 and PwmL3 combined, so each bit can also
        /// be set alone.
        /// </summary>
        AllOn = 15,
    }

    public interface IPfcTestControlMonitoring : IModuleTestControlMonitoring
    {
        ValueItem GetDcBusVoltageSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetVoltageSimulationValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentSimulationValueItem(TriplePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFrequencySimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
