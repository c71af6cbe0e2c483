/*
 * Translates a whole battery sequence between the domain DTO and the XML-serializable structure,
 * in both directions. The scalar settings are copied directly, and the version moves between
 * System.Version and its string form. Each of the three lists goes to its own injected converter:
 * actions to the action converter, criteria to the criterion converter and blocks to the block
 * converter. A list is converted only when it has items, so an empty list leaves the target's own
 * initial value in place.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using System;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    /// <summary>
    /// Converts a complete Battery sequence between Domain Model (Dto) and Xml compatible structure
    /// </summary>
    public class SequenceDomainModelDtoConverter : ISequenceDomainModelDtoConverter
    {
        private IActionXmlConverter _actionXmlConverter { get; }
        private IActionCriterionXmlConverter _actionCriterionXmlConverter { get; }
        private IBlockXmlConverter _blockXmlConverter { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actionXmlConverter"></param>
        /// <param name="actionCriterionXmlConverter"></param>
        /// <param name="blockXmlConverter"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public SequenceDomainModelDtoConverter(IActionXmlConverter actionXmlConverter, IActionCriterionXmlConverter actionCriterionXmlConverter, IBlockXmlConverter blockXmlConverter)
        {
            // All three converters are required; a null one throws here, so the two convert
            // methods can call them without further checks.
            _actionXmlConverter = actionXmlConverter ?? throw new ArgumentNullException(nameof(actionXmlConverter), $"{nameof(actionXmlConverter)} is null");
            _actionCriterionXmlConverter = actionCriterionXmlConverter ?? throw new ArgumentNullException(nameof(actionCriterionXmlConverter), $"{nameof(actionCriterionXmlConverter)} is null");
            _blockXmlConverter = blockXmlConverter ?? throw new ArgumentNullException(nameof(blockXmlConverter), $"{nameof(blockXmlConverter)} is null");
        }

        /// <summary>
        /// Converts a SequenceDomainModelxmlStructureDto from file to a SequenceDomainModelDto
        /// </summary>
        /// <param name="sequenceDomainModelXmlStructureDto"></param>
        /// <returns></returns>
        public SequenceDomainModelDto ConvertToDomain(SequenceDomainModelXmlStructureDto sequenceDomainModelXmlStructureDto)
        {
            var sequenceDomainModelDto = new SequenceDomainModelDto
            {
                ContinuousProcessing = sequenceDomainModelXmlStructureDto.ContinuousProcessing,
                Repetitions = sequenceDomainModelXmlStructureDto.Repetitions,
                SequenceStartMode = sequenceDomainModelXmlStructureDto.SequenceStartMode,
                SequenceName = sequenceDomainModelXmlStructureDto.SequenceName,
                XmlVersion = System.Version.Parse(  sequenceDomainModelXmlStructureDto.XmlVersion)
            };

            //sequence actions
            if (sequenceDomainModelXmlStructureDto.SequenceActions.Count > 0)
            {
                // Runs only for a non-empty list; with zero actions the assignment is skipped and
                // SequenceActions keeps the value the new DTO was created with.
                sequenceDomainModelDto.SequenceActions = _actionXmlConverter.ConvertToIAction(sequenceDomainModelXmlStructureDto.SequenceActions);
            }

            //sequence criteria
            if (sequenceDomainModelXmlStructureDto.SequenceOrActionCriteria.Count > 0)
            {
                // The XML side calls these ActionCriteria and the domain side calls them
                // OrStopCriteria; the criterion converter maps one list onto the other.
                sequenceDomainModelDto.SequenceOrStopCriteria = _actionCriterionXmlConverter.ConvertToOrStopCriterion(sequenceDomainModelXmlStructureDto.SequenceOrActionCriteria);
            }

            // blocks
            if (sequenceDomainModelXmlStructureDto.Blocks.Count > 0)
            {
                sequenceDomainModelDto.Blocks = _blockXmlConverter.ConvertToBlock(sequenceDomainModelXmlStructureDto.Blocks);
            }
            return sequenceDomainModelDto;
        }

        /// <summary>
        /// Converts a SequenceDomainModelDto to a SequenceDomainModelxmlStructureDto to save to File
        /// </summary>
        /// <param name="sequenceDomainModelDto"></param>
        /// <returns></returns>
        public SequenceDomainModelXmlStructureDto ConvertToXml(SequenceDomainModelDto sequenceDomainModelDto)
        {
            var sequenceDomainModelXmlStructureDto = new SequenceDomainModelXmlStructureDto
            {
                ContinuousProcessing = sequenceDomainModelDto.ContinuousProcessing,
                Repetitions = sequenceDomainModelDto.Repetitions,
                SequenceStartMode = sequenceDomainModelDto.SequenceStartMode,
                SequenceName = sequenceDomainModelDto.SequenceName,
                XmlVersion = sequenceDomainModelDto.XmlVersion.ToString()
            };

            //sequence actions
            if (sequenceDomainModelDto.SequenceActions.Count > 0)
            {
                // Same empty-list rule as in ConvertToDomain: with no actions the structure keeps
                // its initial empty list, and XmlSerializer writes it as an empty SequenceActions
                // element.
                sequenceDomainModelXmlStructureDto.SequenceActions = _actionXmlConverter.ConvertToXmlAction(sequenceDomainModelDto.SequenceActions);
            }

            //sequence criteria
            if (sequenceDomainModelDto.SequenceOrStopCriteria.Count > 0)
            {
                sequenceDomainModelXmlStructureDto.SequenceOrActionCriteria = _actionCriterionXmlConverter.ConvertToActionCriterionXml(sequenceDomainModelDto.SequenceOrStopCriteria);
            }

            // blocks
            if (sequenceDomainModelDto.Blocks.Count > 0)
            {
                sequenceDomainModelXmlStructureDto.Blocks = _blockXmlConverter.ConvertToBlockXml(sequenceDomainModelDto.Blocks);
            }
            return sequenceDomainModelXmlStructureDto;
        }
    }
}
