/*
 * Adds DAB manual settings: a control mode, a duty cycle and a phase per ControlLoop and
 * DoublePhase, and one phase shift.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IDabManualControl : IModuleManualControl
{
    /// <summary>
    /// callerId has no default on these members, so callers must pass it, unlike on the inherited
    /// members.
    /// </summary>
    DabControlMode GetManualControlMode(byte callerId);
    bool SetManualControlMode(DabControlMode manualControlMode, byte callerId);

    ushort GetDutyCycle(ControlLoop controlLoop, DoublePhase phase, byte callerId);
    bool SetDutyCycle(ControlLoop controlLoop, DoublePhase phase, ushort value, byte callerId);
    ushort GetPhase(ControlLoop controlLoop, DoublePhase phase, byte callerId);
    bool SetPhase(ControlLoop controlLoop, DoublePhase phase, ushort value, byte callerId);

    ushort GetPhaseShift(byte callerId);
    bool SetPhaseShift(ushort value, byte callerId);
}
