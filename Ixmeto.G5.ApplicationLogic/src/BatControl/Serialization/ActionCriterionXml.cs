// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// One criterion in XML: a set of actions plus its compare definitions.
    /// </summary>
    public class ActionCriterionXml
    {
        /// <summary>
        /// Serialized as a CriteriaActions wrapper element with one Action child per item.
        /// </summary>
        [XmlArray(ElementName = "CriteriaActions")]
        [XmlArrayItem(typeof(ActionXml), ElementName = "Action")]
        public List<ActionXml> Actions { get; set; } = new List<ActionXml>();

        /// <summary>
        /// Serialized as a CriteriaDefinitions wrapper element with one CompareDefinition child per
        /// entry.
        /// </summary>
        [XmlArray(ElementName = "CriteriaDefinitions")]
        [XmlArrayItem(typeof(CompareDefinitionXml), ElementName = "CompareDefinition")]
        public List<CompareDefinitionXml> AndCompareDefinitions { get; set; } = new List<CompareDefinitionXml>();
    }
}
