/*
 * Describes one sequence block: an enable flag, a function, argument values, a ripple switch, and
 * lists of actions and OR stop criteria.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IBlock
    {
        bool Enabled { get; set; }
        BlockFunction Function { get; set; }
        /// <summary>
        /// Dictionary keys are unique, so a block holds at most one value for each argument ID.
        /// </summary>
        Dictionary<BlockFunctionArgumentID, double> BlockArgumentValueTable { get; set; }
        bool ApplyRipple { get; set; }
        List<IAction> BlockActions { get; set; }
        List<IOrStopCriterion> OrStopCriteria { get; set; }
        void AddBlockArgumentValue(BlockFunctionArgumentID argumentId, double value);
        void AddBlockArgumentValue(Dictionary<BlockFunctionArgumentID, double> argumentValueDictionary);
    }
}
