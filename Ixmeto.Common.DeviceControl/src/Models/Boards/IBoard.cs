/*
 * Describes a board for XML. Description, Type and Name are attributes and the address range is an
 * element. It also has read-only groups of varfile, scope, gridfile and parameterfile data.
 */
using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.VariableFiles;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.Boards
{
    public interface IBoard
    {
        int DeviceId { get; }
        [XmlAttribute("Description")]
        string Description { get; set; }
        [XmlAttribute("Type")]
        string Type { get; }
        [XmlAttribute("Name")]
        string Name { get; }
        /// <summary>
        /// The XML element name SlaveAddressManual differs from the property name, so files must
        /// use that tag.
        /// </summary>
        [XmlElement("SlaveAddressManual")]
        AddressRange AddressRange { get; set; }
        VarfileRelatedData VarfileRelatedData { get; }
        ScopeRelatedData ScopeRelatedData { get; }
        GridfileRelatedData GridfileRelatedData { get; }
        ParameterfileRelatedData ParameterfileRelatedData { get; }
    }
}
