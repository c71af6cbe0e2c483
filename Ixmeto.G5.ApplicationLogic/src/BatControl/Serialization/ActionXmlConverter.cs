// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
    using System.Collections.Generic;
    using System.Linq;

    /// <inheritdoc />
    public class ActionXmlConverter : IActionXmlConverter
    {
        /// <summary>
        /// Produces one entry per dictionary pair, in the dictionary's enumeration order. An empty
        /// dictionary gives an empty list.
        /// </summary>
        public List<ActionArgumentValueTableEntry> ConvertToXmlActionArguments(Dictionary<Base.System.BatControl.Enum.ActionFunctionArgumentID, double> actionInterfaceArgValueTable)
        {
            return actionInterfaceArgValueTable.Select(keyValuePair => new ActionArgumentValueTableEntry {ID = keyValuePair.Key, Value = keyValuePair.Value}).ToList();
        }

        /// <summary>
        /// Maps actions one-to-one in list order through the single-action overload.
        /// </summary>
        public List<ActionXml> ConvertToXmlAction(List<IAction> actionInterfaceList)
        {
            List<ActionXml> actionXmlList = new List<ActionXml>();
            foreach (IAction action in actionInterfaceList)
            {
                actionXmlList.Add(ConvertToXmlAction(action));
            }
            return actionXmlList;
        }

        /// <summary>
        /// Copies ActionType and Function and rebuilds the argument table as a list of entries.
        /// </summary>
        public ActionXml ConvertToXmlAction(IAction actionInterface)
        {
            return new ActionXml() {ActionType = actionInterface.ActionType, Function = actionInterface.Function, ActionArgumentValueTable = this.ConvertToXmlActionArguments(actionInterface.ActionArgumentValueTable)};
        }


        /// <summary>
        /// Rebuilds the argument dictionary from the XML entries. If a file lists the same
        /// ArgumentID twice, the Dictionary constructor throws ArgumentException, so that action
        /// cannot be converted.
        /// </summary>
        public Dictionary<Base.System.BatControl.Enum.ActionFunctionArgumentID, double> ConvertToIActionArguments(
            List<ActionArgumentValueTableEntry> xmlActionArgValueTable)
        {
            Dictionary<Base.System.BatControl.Enum.ActionFunctionArgumentID, double> actionInterfaceArgValueTable = new Dictionary<Base.System.BatControl.Enum.ActionFunctionArgumentID, double>(
                xmlActionArgValueTable.Select(keyValuePair => new KeyValuePair<Base.System.BatControl.Enum.ActionFunctionArgumentID, double>(keyValuePair.ID, keyValuePair.Value)));
            return actionInterfaceArgValueTable;
        }

        /// <summary>
        /// Maps XML actions one-to-one in document order through the single-action overload.
        /// </summary>
        public List<IAction> ConvertToIAction( List<ActionXml> actionXmlList)
        {
            List<IAction> actionList = new List<IAction>();
            foreach (ActionXml action in actionXmlList)
            {
                actionList.Add(ConvertToIAction(action));
            }
            return actionList;
        }

        /// <summary>
        /// Builds a new Action with the type, the function and a freshly built argument dictionary.
        /// </summary>
        public IAction ConvertToIAction( ActionXml actionXml)
        {
            return new Action
            {
                ActionType = actionXml.ActionType,
                Function = actionXml.Function,
                ActionArgumentValueTable = this.ConvertToIActionArguments(actionXml.ActionArgumentValueTable)
            };


        }
    }
}
