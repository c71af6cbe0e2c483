/*
 * Validate returns a bool and also records whether validation ran, its result and a failure text.
 */
namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface ISequenceValidator
{
    bool DataValidated { get; }
    bool IsDataValid { get; }
    string ValidationFailedInfo { get; }

    bool Validate(SequenceDomainModelDto sequenceDomainModelDto);
}
