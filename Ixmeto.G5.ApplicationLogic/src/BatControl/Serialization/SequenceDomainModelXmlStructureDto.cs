/*
 * Mirrors a complete battery sequence in the shape that XmlSerializer reads and writes, with
 * SequenceDomainModel as the root element and one element for each setting and list.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    /// <summary>
    /// Representation of a complete Battery sequence (Xml compatible structure)
    /// </summary>
    [XmlRoot(ElementName = "SequenceDomainModel")]
    public class SequenceDomainModelXmlStructureDto
    {
        [XmlElement(ElementName = "Repetitions")] public uint Repetitions { get; set; }
        [XmlElement(ElementName = "SequenceStartMode")] public SequenceStartMode SequenceStartMode { get; set; }
        [XmlElement(ElementName = "Version")] public string XmlVersion { get; set; } = "1.0.0.0";
        [XmlElement(ElementName = "SequenceName")] public string SequenceName { get; set; } = string.Empty;
        [XmlElement(ElementName = "ContinuousProcessing")] public bool ContinuousProcessing { get; set; } = true;

        [XmlArray(ElementName = "SequenceActions")]
        [XmlArrayItem(typeof(ActionXml), ElementName = "Action")]
        public List<ActionXml> SequenceActions { get; set; } = new List<ActionXml>();

        /// <summary>
        /// The element is written as SequenceActionCriteria although the property is
        /// SequenceOrActionCriteria; changing ElementName, not the property name, changes the file
        /// format.
        /// </summary>
        [XmlArray(ElementName = "SequenceActionCriteria")]
        [XmlArrayItem(typeof(ActionCriterionXml), ElementName = "ActionCriterion")]
        public List<ActionCriterionXml> SequenceOrActionCriteria { get; set; } = new List<ActionCriterionXml>();

        [XmlArray(ElementName = "Blocks")]
        [XmlArrayItem(typeof(BlockXml), ElementName = "Block")]
        public List<BlockXml> Blocks { get; set; } = new List<BlockXml>();
    }
}
