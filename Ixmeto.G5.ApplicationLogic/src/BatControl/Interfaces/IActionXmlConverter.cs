/*
 * Converts actions between IAction and the ActionXml serialization class, both singly and as
 * lists. It also converts the argument table between a dictionary keyed by argument ID and a list
 * of entries, because the XML form stores the table as a list.
 */
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IActionXmlConverter
    {
        /// <summary>
        /// Turns each dictionary pair into one ActionArgumentValueTableEntry;
        /// ConvertToIActionArguments performs the reverse direction.
        /// </summary>
        List<ActionArgumentValueTableEntry> ConvertToXmlActionArguments(Dictionary<ActionFunctionArgumentID, double> actionInterfaceArgValueTable);

        List<ActionXml> ConvertToXmlAction(List<IAction> actionInterfaceList);

        ActionXml ConvertToXmlAction(IAction actionInterface);

        Dictionary<ActionFunctionArgumentID, double> ConvertToIActionArguments(List<ActionArgumentValueTableEntry> xmlActionArgValueTable);

        List<IAction> ConvertToIAction(List<ActionXml> actionXmlList);

        IAction ConvertToIAction(ActionXml actionXml);
    }
}
