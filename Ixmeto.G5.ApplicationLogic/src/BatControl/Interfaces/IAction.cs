/*
 * One action: its type, the function it runs, and a table of numeric arguments keyed by argument
 * ID. All three are read-write, and the table is replaced as a whole through its setter.
 */
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IAction
    {
        ActionType ActionType
        {
            get; set;
        }

        ActionFunction Function
        {
            get; set;
        }

        Dictionary<ActionFunctionArgumentID, double> ActionArgumentValueTable
        {
            get; set;
        }
    }
}
