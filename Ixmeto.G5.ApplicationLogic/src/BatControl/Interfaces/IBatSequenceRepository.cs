/*
 * Defines loading and saving of a sequence as an XML-structure DTO by file path. Each call returns
 * a bool, and properties expose success, failure text and the loaded DTO.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;
using System.IO;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IBatSequenceRepository
{
    bool OperationSuccessful { get; }
    string OperationFailedInfo { get; }
    SequenceDomainModelXmlStructureDto LoadedSequenceDomainModelXmlStructureDto { get; }

    bool Load(string pathAndFilename, FileMode fileMode = FileMode.Open);
    bool Save(string pathAndFilename, SequenceDomainModelXmlStructureDto sequenceDomainModelDto, FileMode fileMode = FileMode.OpenOrCreate);
}
