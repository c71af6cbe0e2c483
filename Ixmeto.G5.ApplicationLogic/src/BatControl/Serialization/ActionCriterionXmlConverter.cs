// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <inheritdoc />
    public class ActionCriterionXmlConverter : IActionCriterionXmlConverter
    {
        /// <summary>
        /// Get-only, so it is assigned once in the constructor. It converts the Actions list of
        /// each criterion in both directions.
        /// </summary>
        private IActionXmlConverter _actionXmlConverter { get; }

        /// <summary>
        /// The action converter must come from the caller, and a null one fails right away rather
        /// than at the first conversion.
        /// </summary>
        public ActionCriterionXmlConverter(IActionXmlConverter actionXmlConverter)
        {
            // Throws ArgumentNullException with the parameter name when no converter is passed.
            _actionXmlConverter = actionXmlConverter ?? throw new ArgumentNullException("actionXmlConverter", "actionXmlConverter is null");
        }

        /// <summary>
        /// Maps the list one-to-one and keeps its order: three criteria in give three
        /// ActionCriterionXml out. An empty list gives an empty list. A null list throws
        /// NullReferenceException in the foreach.
        /// </summary>
        public List<ActionCriterionXml> ConvertToActionCriterionXml(List<IOrStopCriterion> actionInterfaceCriterion)
        {
            List<ActionCriterionXml> actionCriterionXmlList = new List<ActionCriterionXml>();
            foreach (IOrStopCriterion action in actionInterfaceCriterion)
            {
                actionCriterionXmlList.Add(ConvertToActionCriterionXml(action));
            }
            return actionCriterionXmlList;
        }

        /// <summary>
        /// Actions go through the injected action converter. AndStopCriteria go through
        /// ConvertToCompareDefinitionXml in this class. Both lists are rebuilt, so the XML object
        /// shares no list with the source.
        /// </summary>
        public ActionCriterionXml ConvertToActionCriterionXml(IOrStopCriterion actionInterfaceCriterion)
        {
            return new ActionCriterionXml
            {
                Actions = this._actionXmlConverter.ConvertToXmlAction(actionInterfaceCriterion.Actions),
                AndCompareDefinitions = this.ConvertToCompareDefinitionXml(actionInterfaceCriterion.AndStopCriteria)
            };
        }

        /// <summary>
        /// Inverse of the list overload above: one IOrStopCriterion per XML criterion, in document
        /// order.
        /// </summary>
        public List<IOrStopCriterion> ConvertToOrStopCriterion(List<ActionCriterionXml> actionCriteriaXml)
        {
            List<IOrStopCriterion> iOrStopCriterionList = new List<IOrStopCriterion>();

            foreach (ActionCriterionXml actionCriterion in actionCriteriaXml)
            {
                iOrStopCriterionList.Add(ConvertToOrStopCriterion(actionCriterion));
            }
            return iOrStopCriterionList;
        }

        /// <summary>
        /// Builds a new OrStopCriterion. Its actions come from the injected converter and its stop
        /// criteria from ConvertToStopCriterion below.
        /// </summary>
        public IOrStopCriterion ConvertToOrStopCriterion(ActionCriterionXml actionCriterionXml)
        {

            return new OrStopCriterion
            {
                Actions =  _actionXmlConverter.ConvertToIAction(actionCriterionXml.Actions),
                AndStopCriteria = ConvertToStopCriterion(actionCriterionXml.AndCompareDefinitions)

            };
        }


        /// <summary>
        /// Converts each compare definition in order. An empty XML list gives a criterion with no
        /// stop criteria.
        /// </summary>
        public List<IStopCriterion> ConvertToStopCriterion(List<CompareDefinitionXml> compareDefinitionXmlList)
        {
            List<IStopCriterion> iCompareDefinitionList = new List<IStopCriterion>();
            foreach (CompareDefinitionXml compareDefinitionXml in compareDefinitionXmlList)
            {
                iCompareDefinitionList.Add(this.ConvertToStopCriterion(compareDefinitionXml));
            }
            return iCompareDefinitionList;
        }

        /// <summary>
        /// Only the three compare fields are copied, because CompareDefinitionXml carries nothing
        /// else. The new StopCriterion therefore gets a fresh ElementID and LogicalGroupNumber 0: a
        /// criterion saved with LogicalGroupNumber 2 comes back with 0.
        /// </summary>
        public IStopCriterion ConvertToStopCriterion(CompareDefinitionXml compareDefinitionXml)
        {
            return new StopCriterion
            {
                CompareCriterion = compareDefinitionXml.CompareCriterion,
                CompareOperator = compareDefinitionXml.CompareOperator,
                CompareValue =  compareDefinitionXml.CompareValue
            };
        }

        /// <summary>
        /// Converts each stop criterion in order through the single-item overload below.
        /// </summary>
        public List<CompareDefinitionXml> ConvertToCompareDefinitionXml(List<IStopCriterion> conditionDefinitionList)
        {
            List<CompareDefinitionXml> compareDefinitionXmlList = new List<CompareDefinitionXml>();
            foreach (IStopCriterion conditionDefinition in conditionDefinitionList)
            {
                compareDefinitionXmlList.Add(this.ConvertToCompareDefinitionXml(conditionDefinition));
            }
            return compareDefinitionXmlList;
        }

        /// <summary>
        /// Copies CompareCriterion, CompareOperator and CompareValue. The ElementID and any other
        /// member of the stop criterion are not written to XML.
        /// </summary>
        public CompareDefinitionXml ConvertToCompareDefinitionXml(IStopCriterion compareDefinition)
        {
            return new CompareDefinitionXml
            {
                CompareCriterion = compareDefinition.CompareCriterion,
                CompareOperator = compareDefinition.CompareOperator,
                CompareValue = compareDefinition.CompareValue
            };
        }

    }
}
