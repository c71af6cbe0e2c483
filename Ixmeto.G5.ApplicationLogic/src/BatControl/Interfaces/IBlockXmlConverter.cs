/*
 * Converts blocks and their argument tables in both directions, singly or as lists. The domain
 * form uses IBlock and a dictionary keyed by argument ID, while the XML form uses BlockXml and a
 * list of BlockArgumentValueTableEntry.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IBlockXmlConverter
{
    List<BlockArgumentValueTableEntry> ConvertToBlockXmlArguments(Dictionary<BlockFunctionArgumentID, double> blockArgumentValueTable);
    Dictionary<BlockFunctionArgumentID, double> ConvertToBlockArguments(List<BlockArgumentValueTableEntry> xmlBlockArgumentValueTable);
    List<BlockXml> ConvertToBlockXml(List<IBlock> blocks);
    BlockXml ConvertToBlockXml(IBlock block);
    List<IBlock> ConvertToBlock(List<BlockXml> blockXmlList);
    IBlock ConvertToBlock(BlockXml blockXml);
}
