// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Interfaces;
    using Base.System.BatControl.Enum;
    using ApplicationLogic.BatControl.Serialization;
    using System.Runtime.CompilerServices;
    using Ixmeto.Common.Logging;
    using Base.System.BatControl.Logging;


    /// <inheritdoc />
    public class SequenceDomainModel : ISequenceDomainModel
    {
        /// <inheritdoc />
        public SequenceDomainModelDto SequenceDomainModelDto { get; } = new SequenceDomainModelDto();

        /// <summary>
        /// Appends to the Blocks list of the DTO exposed by SequenceDomainModelDto, so blocks keep
        /// the order of the calls. Duplicates and null are not rejected. If a caller replaces the
        /// DTO's Blocks list through its setter, later calls add to the new list.
        /// </summary>
        public void AddBlock(IBlock block)
        {
            SequenceDomainModelDto.Blocks.Add(block);
        }

        /// <summary>
        /// Adds to SequenceActions of the same DTO, in call order and with no duplicate check.
        /// </summary>
        public void AddSequenceAction(IAction action)
        {
            SequenceDomainModelDto.SequenceActions.Add(action);
        }

        /// <summary>
        /// Adds to SequenceOrStopCriteria of the same DTO, in call order and with no duplicate
        /// check.
        /// </summary>
        public void AddSequenceOrStopCriterion(IOrStopCriterion orStopCriterion)
        {
            SequenceDomainModelDto.SequenceOrStopCriteria.Add(orStopCriterion);
        }
    }
}
