/*
 * Converts action criteria between their interface form and their XML serialization classes, in
 * both directions and at two levels. Or-stop criteria map to ActionCriterionXml, and the stop
 * criteria inside them map to CompareDefinitionXml. Each conversion has a single-item overload and
 * a list overload.
 */
using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.BatControl.Serialization;


namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IActionCriterionXmlConverter
    {
        List<ActionCriterionXml> ConvertToActionCriterionXml(List<IOrStopCriterion> actionInterfaceCriterionList);

        ActionCriterionXml ConvertToActionCriterionXml(IOrStopCriterion actionInterfaceCriterion);

        List<IOrStopCriterion> ConvertToOrStopCriterion(List<ActionCriterionXml> actionCriteriaXmlList);

        IOrStopCriterion ConvertToOrStopCriterion(ActionCriterionXml actionCriterionXml);

        /// <summary>
        /// The XML side of a stop criterion is a compare definition, so the two names refer to the
        /// same condition.
        /// </summary>
        List<IStopCriterion> ConvertToStopCriterion(List<CompareDefinitionXml> compareDefinitionXmlList);

        IStopCriterion ConvertToStopCriterion(CompareDefinitionXml compareDefinition);

        List<CompareDefinitionXml> ConvertToCompareDefinitionXml(List<IStopCriterion> compareDefinitionList);

        CompareDefinitionXml ConvertToCompareDefinitionXml(IStopCriterion compareDefinition);
    }
}
