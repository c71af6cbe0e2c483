/*
 * Provides start, stop, pause and resume controls for a sequence, along with its current
 * SequenceState.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface ISequenceCommands
{
    SequenceState SequenceState { get; }
    void StartSequence();
    void StopSequence();
    void PauseSequence();
    void ResumeSequence();
}
