/*
 * Builds battery sequence actions through chained calls: every setter writes into one pending
 * action held in a field and returns the creator itself, so calls such as
 * SetActionFunction(...).SetOutput(...) can be strung together. SetOutput turns an output number
 * and an on/off flag into an entry of the pending action's argument table. CreateAction hands the
 * pending action out and starts a new one, so one creator can build several actions in a row.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Exceptions;
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Creator
{
    /// <summary>
    /// Creates a Battery sequenze action
    /// </summary>
    public class ActionCreator : IActionCreator
    {
        /// <summary>
        /// SetActionArgumentValue writes these two constants as the table value for a digital
        /// output: true gives 1.0 and false gives 2.0, so changing them changes what every later
        /// SetOutput stores.
        /// </summary>
        public const double DigitOutputHigh = 1.0;
        public const double DigitOutputLow = 2.0;

        private IAction _action = new Action();

        public IActionCreator SetActionFunction(ActionFunction eFunction)
        {
            _action.Function = eFunction;
            return this;
        }

        public IActionCreator SetActionType(ActionType eActionType)
        {
            _action.ActionType = eActionType;
            return this;
        }

        public IActionCreator SetActionArgumentValueTable(Dictionary<ActionFunctionArgumentID, double> actionArgumentValueTable)
        {
            _action.ActionArgumentValueTable = actionArgumentValueTable;
            return this;
        }

        /// <summary>
        /// Each of the six enum values maps to the argument ID with the same number, so adding an
        /// output number needs both a new case here and a matching argument ID.
        /// </summary>
        public IActionCreator SetOutput(DigitalOutputNr eOutputNr, bool set)
        {
            switch(eOutputNr)
            {
                case DigitalOutputNr.Output1:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput1, set);
                    break;
                case DigitalOutputNr.Output2:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput2, set);
                    break;
                case DigitalOutputNr.Output3:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput3, set);
                    break;
                case DigitalOutputNr.Output4:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput4, set);
                    break;
                case DigitalOutputNr.Output5:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput5, set);
                    break;
                case DigitalOutputNr.Output6:
                    SetActionArgumentValue(ActionFunctionArgumentID.DigitalOutput6, set);
                    break;
                default:
                    // Any other value, such as an integer cast to DigitalOutputNr, throws before
                    // the table is touched, so the pending action stays as it was.
                    throw new BatControlConfigException($"Method SetOutput() in '{nameof(ActionCreator)}' does not implement yet EDigitalOutputNr value '{eOutputNr}'.");
            }
            return this;
        }

        private void SetActionArgumentValue(ActionFunctionArgumentID argumentID, bool set)
        {
            // Repeated calls for the same output overwrite rather than fail: SetOutput(Output2,
            // true) followed by SetOutput(Output2, false) leaves DigitalOutput2 at 2.0.
            if (_action.ActionArgumentValueTable.ContainsKey(argumentID))
            {
                _action.ActionArgumentValueTable[argumentID] = set ? DigitOutputHigh : DigitOutputLow;
            }
            else
            {
                _action.ActionArgumentValueTable.Add(argumentID, set ? DigitOutputHigh : DigitOutputLow );
            }
        }

        /// <summary>
        /// Creates an IAction instance with values of current IActionCreator
        /// </summary>
        /// <returns>IAction instance</returns>
        public IAction CreateAction()
        {
            // Returns the very instance the setters filled and then replaces the field, so later
            // setter calls go into a fresh action and cannot change the one already returned.
            var returnAction = _action; //copy
            _action = new Action();     //reset instance
            return returnAction;
        }
    }
}
