// Project:         ApplicationLogic Bat Control Domain Model
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.Xml.Serialization;

    /// <summary>
    /// Holds one key/value pair of a block's argument dictionary as an XML element, built and read
    /// by BlockXmlConverter.
    /// </summary>
    public class BlockArgumentValueTableEntry
    {
        /// <summary>
        /// Written as the ArgumentID attribute, using the enum member name.
        /// </summary>
        [XmlAttribute("ArgumentID")]
        public BlockFunctionArgumentID BlockFunctionArgumentID { get; set; }

        /// <summary>
        /// Written as the Value attribute, in double format.
        /// </summary>
        [XmlAttribute("Value")]
        public double ArgumentValue{ get; set; }
    }
}
