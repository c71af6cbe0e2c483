/*
 * Extends module test control with PFC simulation values. DC bus voltage and frequency are single
 * floats, while voltage and current are set per TriplePhase, each with a bool-returning setter.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcTestControl : IModuleTestControl
{
    float GetDcBusVoltageSimulationValue(byte callerId = 0);
    bool SetDcBusVoltageSimulationValue(float value, byte callerId = 0);

    float GetVoltageSimulationValue(TriplePhase phase, byte callerId = 0);
    bool SetVoltageSimulationValue(TriplePhase phase, float value, byte callerId = 0);

    float GetCurrentSimulationValue(TriplePhase phase, byte callerId = 0);
    bool SetCurrentSimulationValue(TriplePhase phase, float value, byte callerId = 0);

    float GetFrequencySimulationValue(byte callerId = 0);
    bool SetFrequencySimulationValue(float value, byte callerId = 0);
    
    /// <summary>
    /// Returns the PFC-specific test state, a separate type from DabTestState and the board-wide
    /// G5State.
    /// </summary>
    PfcTestState GetState(byte callerId = 0);

}
