/*
 * Builds a sequence by adding blocks, sequence-level actions and OR stop criteria, and exposes the
 * result as a DTO.
 */
namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface ISequenceDomainModel
    {
        void AddBlock(IBlock block);
        void AddSequenceAction(IAction action);
        void AddSequenceOrStopCriterion(IOrStopCriterion orStopCriterion);
        SequenceDomainModelDto SequenceDomainModelDto { get; }
    }
}
