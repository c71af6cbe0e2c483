/*
 * Converts a sequence in both directions between the domain DTO and the XML-structure DTO that the
 * sequence repository loads and saves.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface ISequenceDomainModelDtoConverter
{
    SequenceDomainModelXmlStructureDto ConvertToXml(SequenceDomainModelDto sequenceDomainModelDto);
    SequenceDomainModelDto ConvertToDomain(SequenceDomainModelXmlStructureDto sequenceDomainModelXmlStructureDto);
}
