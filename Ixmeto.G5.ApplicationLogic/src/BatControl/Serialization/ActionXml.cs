// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

    /// <summary>
    /// XML form of one action: type and function as attributes, and its arguments as a nested
    /// table.
    /// </summary>
    public class ActionXml
    {
        /// <summary>
        /// Written as the Type attribute, using the enum member name.
        /// </summary>
        [XmlAttribute("Type")]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// Written as the Function attribute, using the enum member name.
        /// </summary>
        [XmlAttribute("Function")] 
        public ActionFunction Function { get; set; }

        /// <summary>
        /// Serialized as an ActionArgumentTable wrapper element with one ActionArgument child per
        /// entry.
        /// </summary>
        [XmlArray(ElementName = "ActionArgumentTable")]
        [XmlArrayItem(typeof(ActionArgumentValueTableEntry), ElementName = "ActionArgument" )]
        public List<ActionArgumentValueTableEntry> ActionArgumentValueTable { get; set; } = new List<ActionArgumentValueTableEntry>();
    }
}
