/*
 * Declares how a sequence is configured: name, start mode, repetition count, operation state and
 * an error code that can only be read. Repetition and error code are ushort, so neither can be
 * negative, and the error code is a plain number, not an enum.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlSequenceConfig
    {
        short GetFirstSequence(byte callerId = 0);

        string GetSequenceName(byte callerId = 0);

        void SetSequenceName(string sequenceName, byte callerId = 0);

        void SetNewSequence(byte callerId = 0);

        void SetSequenceStartMode(SequenceStartMode sequenceStartMode, byte callerId = 0);

        SequenceStartMode GetSequenceStartMode(byte callerId = 0);

        void SetSequenceRepetition(ushort repetition, byte callerId = 0);

        ushort GetSequenceRepetition(byte callerId = 0);

        ushort GetSequenceErrorCode(byte callerId = 0);

        SequenceOperationState GetSequenceOperationState(byte callerId = 0);

        void SetSequenceOperationState(SequenceOperationState sequenceOperationState, byte callerId = 0);
    }
}
