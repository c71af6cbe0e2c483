/*
 * Loads a sequence file, saves one, or reads its version. Save takes both an overwrite flag and a
 * file-exists flag, so the caller supplies the existence check.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface ISerializeFileHandler
{
    bool OperationSuccessful { get; }
    string OperationFailedInfo { get; }
    SequenceDomainModelDto LoadedSequenceDomainModelDto { get; }

    bool Load(string pathAndFilename);
    SerializeFileVersionInfo GetVersion(string pathAndFilename);
    bool Save(string pathAndFilename, SequenceDomainModelDto sequenceDomainModelDto, bool overwriteExistingFile, bool fileAlreadyExists);
}
