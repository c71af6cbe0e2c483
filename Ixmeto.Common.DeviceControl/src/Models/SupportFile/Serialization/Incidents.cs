/*
 * Holds the incidents present in the device's current state plus the reference to the incident
 * history. The history child is created in the public constructor, and current incidents are added
 * through CreateIncident. On reset, ClearContent removes the current incidents and the reset then
 * continues into the history node.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Support element containing the incidents in the current device state and the reference to incident history
    /// </summary>
    [XmlRoot(ElementName = "Incidents")]
    public class Incidents : ClearableXmlNodeBase, IIncidentData
    {
        [XmlElement(ElementName = "IncidentHistory")]
        public IncidentHistory IncidentHistory { get; set; }

        [XmlArray("CurrentIncidents")]
        [XmlArrayItem(typeof(IncidentInformation), ElementName = "Incident")]
        public List<IncidentInformation> CurrentIncidents { get; set; } = new List<IncidentInformation>();
        

        public Incidents(XmlNodeBase parent) : base(parent)
        {
            // Registered as a child of this node, so resetting Incidents also clears the history's
            // file list.
            IncidentHistory = new IncidentHistory(this);
        }

        protected Incidents()
        {
        }

        /// <summary>
        /// Empties the current incident list; the history is cleared separately by the recursive
        /// reset.
        /// </summary>
        public override void ClearContent()
        {
            CurrentIncidents.Clear();
        }

        /// <summary>
        /// Each new incident is parented to this node, appended to CurrentIncidents and returned
        /// for the caller to fill in.
        /// </summary>
        public IncidentInformation CreateIncident()
        {
            return CreateChild(CurrentIncidents, (p) => new IncidentInformation(p));
        }
    }
}
