// Project:         ApplicationLogic Bat Control Domain Model

using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Xml.Serialization;

    /// <summary>
    /// Holds one key/value pair of an action's argument dictionary as an XML element.
    /// ActionXmlConverter builds one entry per pair.
    /// </summary>
    public class ActionArgumentValueTableEntry
    {
        /// <summary>
        /// Written as the ArgumentID attribute. XmlSerializer writes the enum member name, and an
        /// unknown name fails deserialization.
        /// </summary>
        [XmlAttribute("ArgumentID")]
        public ActionFunctionArgumentID ID { get; set; }

        /// <summary>
        /// The double value, written as the Value attribute.
        /// </summary>
        [XmlAttribute("Value")]
        public double Value { get; set; }
    }
}
