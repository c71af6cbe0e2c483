/*
 * Two enable, disable and query trios, one for module control and one for simulation, extended by
 * the PFC and DAB test interfaces.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IModuleTestControl
{
    bool EnableModuleControl(byte callerId=0);
    bool DisableModuleControl(byte callerId=0);
    bool IsModuleControlEnabled(byte callerId=0);

    bool EnableSimulation(byte callerId=0);
    bool DisableSimulation(byte callerId=0);
    bool IsSimulationEnabled(byte callerId=0);
}
