/*
 * A named address entry marked for XML as attributes, with Address typed unsignedInt and
 * SubBoardType mapped to SubBoardTypeID.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.Boards
{
    public interface IAddress
    {
        [XmlAttribute("Name")]
        string Name { get; set; }

        [XmlAttribute("Address", DataType = "unsignedInt")]
        uint Address { get; set; }

        [XmlAttribute("SubBoardTypeID")]
        string SubBoardType { get; set; }
    }
}
