/*
 * Provides Load and Save for SequenceDomainModelDtoVxxx files with the same overwrite and
 * file-exists flags, but exposes no loaded DTO and no version query.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface ISerializeFileHandlerVxxx
{
    bool OperationSuccessful { get; }
    string OperationFailedInfo { get; }

    bool Load(string pathAndFilename);
    bool Save(string pathAndfilename, SequenceDomainModelDtoVxxx sequenceDomainModelDtoVxxX, bool overwriteExistingFile, bool fileAlreadyExists);
}
