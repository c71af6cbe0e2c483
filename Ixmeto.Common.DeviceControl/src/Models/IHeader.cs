/*
 * XML header fields. Date uses DataType date, so only the calendar date is written, without the
 * time.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models
{
    public interface IHeader
    {
        [XmlElement(Namespace = "", DataType = "date")]
        DateTime Date { get; set; }

        [XmlElement(Namespace = "")]
        string Name { get; set; }

        [XmlAttribute]
        [XmlElement(Namespace = "")]
        string Version { get; set; }
    }
}
