/*
 * Extends module test control with DAB simulation values for the load and for the current of each
 * loop.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public interface IDabTestControl : IModuleTestControl
    {
        float GetLoadSimulationValue(byte callerId = 0);
        bool SetLoadSimulationValue(float value, byte callerId = 0);
        
        float GetCurrentSimulationValue(ControlLoop controlLoop, byte callerId = 0);
        bool SetCurrentSimulationValue(ControlLoop controlLoop, float value, byte callerId = 0);

        /// <summary>
        /// Returns the DAB-specific test state, a separate type from the board-wide G5State.
        /// </summary>
        DabTestState GetState(byte callerId = 0);
    }


}
