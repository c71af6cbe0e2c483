/*
 * Summarizes the device's incident history in a support export: how many incidents the history
 * holds, how many were exported, and a list of incident file references. Files are added through
 * CreateFile, and ClearContent empties the list on reset.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the Incident History reference of the Incidents
    /// </summary>
    [XmlRoot(ElementName = "IncidentHistory")]
    public class IncidentHistory : ClearableXmlNodeBase
    {
        /// <summary>
        /// The XML element names differ from the property names; renaming the elements changes the
        /// file format.
        /// </summary>
        [XmlElement(ElementName = "TotalIncidentsInHistory")]
        public int NumberOfIncidentsInHistory { get; set; }

        [XmlElement(ElementName = "TotalIncidentsExported")]
        public int NumberOfIncidentsExported { get; set; }

        [XmlArray("IncidentFiles")]
        [XmlArrayItem(typeof(IncidentFile), ElementName = "IncidentFile")]
        public List<IncidentFile> IncidentFiles { get; set; } = new List< IncidentFile >();

        public IncidentHistory(XmlNodeBase parent) : base(parent)
        {
        }

        private IncidentHistory()
        {
        }

        /// <summary>
        /// Clears only the file list; the two counts keep their values.
        /// </summary>
        public override void ClearContent()
        {
            IncidentFiles.Clear();
        }

        /// <summary>
        /// Creates an IncidentFile with this node as parent, appends it to IncidentFiles and
        /// returns it so the caller can set its Url.
        /// </summary>
        public IncidentFile CreateFile()
        {
            return CreateChild(IncidentFiles, (p) => new IncidentFile(p));
        }
    }
}
