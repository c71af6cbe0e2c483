/*
 * A save-only counterpart for SequenceDomainModelDtoVxxx, with the same bool result and the same
 * success and failure-text properties.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;
using System.IO;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IBatSequenceRepositoryVxxx
{
    bool OperationSuccessful { get; }
    string OperationFailedInfo { get; }

    bool Save(string pathAndFilename, SequenceDomainModelDtoVxxx sequenceDomainModelDtoVxx, FileMode fileMode = FileMode.OpenOrCreate);
}
