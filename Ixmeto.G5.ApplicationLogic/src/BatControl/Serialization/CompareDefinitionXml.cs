// Project:         ApplicationLogic Bat Control Domain Model
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Xml.Serialization;

    /// <summary>
    /// XML form of a single stop comparison. It carries the only three stop-criterion fields that
    /// are saved.
    /// </summary>
    public class CompareDefinitionXml
    {
        /// <summary>
        /// Written as the Criterion attribute, using the enum member name.
        /// </summary>
        [XmlAttribute("Criterion")]
        public CompareCriterion CompareCriterion { get; set; }

        /// <summary>
        /// Written as the Operator attribute, using the enum member name.
        /// </summary>
        [XmlAttribute("Operator")]
        public CompareOperator CompareOperator { get; set; }

        /// <summary>
        /// Written as the Value attribute, in double format.
        /// </summary>
        [XmlAttribute("Value")]
        public double CompareValue { get; set; }
    }
}
