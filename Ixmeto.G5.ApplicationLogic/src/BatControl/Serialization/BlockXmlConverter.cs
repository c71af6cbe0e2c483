// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <inheritdoc />
    public class BlockXmlConverter : IBlockXmlConverter
    {
        /// <summary>
        /// Set once in the constructor and used for the block's own action list.
        /// </summary>
        private IActionXmlConverter _actionXmlConverter { get; }

        /// <summary>
        /// Set once in the constructor and used for the block's OR stop criteria. It carries its
        /// own action converter, which need not be the same instance as the one above.
        /// </summary>
        private IActionCriterionXmlConverter _actionCriterionXmlConverter { get; }

        /// <summary>
        /// Both converters are required, and either one being null fails construction with
        /// ArgumentNullException.
        /// </summary>
        public BlockXmlConverter(IActionXmlConverter actionXmlConverter, IActionCriterionXmlConverter actionCriterionXmlConverter)
        {
            _actionXmlConverter = actionXmlConverter ?? throw new ArgumentNullException("actionXmlConverter", "actionXmlConverter is null");
            _actionCriterionXmlConverter = actionCriterionXmlConverter ?? throw new ArgumentNullException("actionCriterionXmlConverter", "actionCriterionXmlConverter is null");
        }

        /// <summary>
        /// Produces one XML entry per dictionary pair, in enumeration order. An empty dictionary
        /// gives an empty list.
        /// </summary>
        public List<BlockArgumentValueTableEntry> ConvertToBlockXmlArguments(Dictionary<Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum.BlockFunctionArgumentID, double> blockArgumentValueTable)
        {
            return blockArgumentValueTable.Select(keyValuePair => new BlockArgumentValueTableEntry {BlockFunctionArgumentID = keyValuePair.Key, ArgumentValue  = keyValuePair.Value}).ToList();
        }

        /// <summary>
        /// Rebuilds the block argument dictionary. A duplicate ArgumentID in the XML makes the
        /// Dictionary constructor throw ArgumentException.
        /// </summary>
        public Dictionary<Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum.BlockFunctionArgumentID, double> ConvertToBlockArguments(List<BlockArgumentValueTableEntry> xmlBlockArgumentValueTable)
        {
            return new Dictionary<Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum.BlockFunctionArgumentID, double>(
                xmlBlockArgumentValueTable.Select(keyValuePair => new KeyValuePair<Base.System.BatControl.Enum.BlockFunctionArgumentID, double>(keyValuePair.BlockFunctionArgumentID, keyValuePair.ArgumentValue)));
        }

        /// <summary>
        /// Maps blocks one-to-one, keeping sequence order. A null list throws in the foreach.
        /// </summary>
        public List<BlockXml> ConvertToBlockXml(List<IBlock> blocks)
        {
            List<BlockXml> blockXmlList = new List<BlockXml>();

            foreach (IBlock block in blocks)
            {
                blockXmlList.Add(ConvertToBlockXml(block));
            }

            return blockXmlList;
        }

        /// <summary>
        /// Copies Enabled, Function and ApplyRipple directly. The argument table is converted here,
        /// while the actions and criteria are delegated to the injected converters.
        /// </summary>
        public BlockXml ConvertToBlockXml(IBlock block)
        {
            return new BlockXml()
            {
                Enabled = block.Enabled, Function = block.Function,
                BlockArgumentValueTable = this.ConvertToBlockXmlArguments(block.BlockArgumentValueTable),
                ApplyRipple = block.ApplyRipple,
                BlockActionsXml = this._actionXmlConverter.ConvertToXmlAction(block.BlockActions),
                BlockActionCriteriaXml = this._actionCriterionXmlConverter.ConvertToActionCriterionXml(block.OrStopCriteria),
            };
        }

        /// <summary>
        /// Inverse of the list overload above: one IBlock per XML block, in document order.
        /// </summary>
        public List<IBlock> ConvertToBlock(List<BlockXml> blockXmlList)
        {
            List<IBlock> blockList = new List<IBlock>();
            foreach (BlockXml blockXml in blockXmlList)
            {
                blockList.Add(ConvertToBlock(blockXml));
            }

            return blockList;
        }


        /// <summary>
        /// Builds a new Block with the same fields as ConvertToBlockXml, in reverse. Stop criteria
        /// read back this way get new ElementIDs and LogicalGroupNumber 0.
        /// </summary>
        public IBlock ConvertToBlock(BlockXml blockXml)
        {
            return new Block
            {
                Enabled = blockXml.Enabled,
                Function = blockXml.Function,
                BlockArgumentValueTable = this.ConvertToBlockArguments(blockXml.BlockArgumentValueTable),
                ApplyRipple = blockXml.ApplyRipple,
                BlockActions = this._actionXmlConverter.ConvertToIAction(blockXml.BlockActionsXml),
                OrStopCriteria = this._actionCriterionXmlConverter.ConvertToOrStopCriterion(blockXml.BlockActionCriteriaXml),
            };
        }
    }
}
