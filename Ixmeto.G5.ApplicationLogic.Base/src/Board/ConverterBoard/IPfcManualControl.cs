/*
 * Adds PFC manual settings: a PfcManualControlMode, plus a duty cycle and a phase per TriplePhase
 * as ushort values. These members give callerId no default, so every call must pass it.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IPfcManualControl :IModuleManualControl
{
    PfcManualControlMode GetManualControlMode(byte callerId);
    bool SetManualControlMode(PfcManualControlMode manualControlMode, byte callerId);

    ushort GetDutyCycle(TriplePhase phase, byte callerId);
    bool SetDutyCycle(TriplePhase phase, ushort value, byte callerId);
    ushort GetPhase(TriplePhase phase, byte callerId);
    bool SetPhase(TriplePhase phase, ushort value, byte callerId);
}
