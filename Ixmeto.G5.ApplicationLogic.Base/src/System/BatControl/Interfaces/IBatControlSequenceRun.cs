/*
 * Declares sequence run control: reading the run state, repetition number and active block ID, and
 * sending a SequenceCommand such as start, pause or stop.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlSequenceRun
    {
        SequenceState GetSequenceRunState(byte callerId = 0);

        void SetSequenceRunCommand(SequenceCommand command, byte callerId = 0);

        ushort GetSequenceRunRepetitionNr(byte callerId = 0);

        short GetSequenceRunActiveBlockId(byte callerId = 0);
    }
}
