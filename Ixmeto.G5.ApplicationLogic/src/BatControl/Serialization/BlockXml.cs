// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Base.System.BatControl.Enum;

    /// <summary>
    /// XML form of one block. Its scalar settings are attributes, and its arguments, actions and
    /// criteria are nested lists converted by BlockXmlConverter.
    /// </summary>
    public class BlockXml
    {
        [XmlAttribute("Function")] 
        public BlockFunction Function { get; set; }

        /// <summary>
        /// Written as the Enabled attribute, with the boolean value.
        /// </summary>
        [XmlAttribute("Enabled")] 
        public bool Enabled { get; set; }

        [XmlAttribute("ApplyRipple")]
        public bool ApplyRipple { get; set; }

        /// <summary>
        /// Serialized as a BlockArgumentTable wrapper element with one Entry child per argument.
        /// </summary>
        [XmlArray(ElementName = "BlockArgumentTable")]
        [XmlArrayItem(typeof(BlockArgumentValueTableEntry), ElementName = "Entry" )]
        public List<BlockArgumentValueTableEntry> BlockArgumentValueTable { get; set; } = new List<BlockArgumentValueTableEntry>();

        /// <summary>
        /// Serialized as a BlockActions wrapper element with Action children, in the same shape
        /// that ActionXml uses elsewhere.
        /// </summary>
        [XmlArray(ElementName = "BlockActions")]
        [XmlArrayItem(typeof(ActionXml), ElementName = "Action")]
        public List<ActionXml> BlockActionsXml { get; set; } = new List<ActionXml>();

        /// <summary>
        /// Serialized as a BlockActionCriteria wrapper element with one Criterion child per item.
        /// </summary>
        [XmlArray(ElementName = "BlockActionCriteria" )]
        [XmlArrayItem(typeof(ActionCriterionXml), ElementName = "Criterion")]
        public List<ActionCriterionXml > BlockActionCriteriaXml { get; set; } = new List<ActionCriterionXml>();
    }
}
