/*
 * A fluent builder for IBlock. Each setter and adder returns the creator so that calls chain, and
 * CreateBlock ends the chain and returns the block.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IBlockCreator
{
    IBlockCreator SetEnableBlock(bool enable);
    IBlockCreator SetBlockFunction(BlockFunction blockFunction);
    IBlockCreator AddArgumentValue(BlockFunctionArgumentID argumentID, double value);
    IBlockCreator AddArgumentValues(Dictionary<BlockFunctionArgumentID, double> argumentValueDictionary);
    /// <summary>
    /// Unlike SetApplyRipple, this also takes the ripple amplitude and frequency values along with
    /// the apply flag.
    /// </summary>
    IBlockCreator AddRipple(double amplitudeA, double frequencyHz, bool apply);
    IBlockCreator SetApplyRipple(bool apply);
    IBlockCreator AddBlockAction(IAction action);
    IBlockCreator AddBlockActions(List<IAction> actions);
    IBlockCreator AddOrStopCriterion(IOrStopCriterion orStopCriterion);
    IBlockCreator AddOrStopCriteria(List<IOrStopCriterion> orStopCriteria);
    IBlock CreateBlock();
}
