/*
 * Fluent builder for IAction. Each setter returns the creator, so calls can be chained, and
 * CreateAction produces the configured action at the end.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IActionCreator
    {
        IActionCreator SetActionFunction(ActionFunction eFunction);

        IActionCreator SetActionType(ActionType eActionType);

        IActionCreator SetActionArgumentValueTable(Dictionary<ActionFunctionArgumentID, double> actionArgumentValueTable);

        /// <summary>
        /// Takes the one-based output number and whether that output is to be set.
        /// </summary>
        IActionCreator SetOutput(DigitalOutputNr eOutputNr, bool set);

        IAction CreateAction();
    }
}
