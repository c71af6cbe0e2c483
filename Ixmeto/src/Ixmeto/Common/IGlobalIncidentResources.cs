using System;

namespace Ixmeto.Common
{
	/// <summary>
	/// Every lookup except GetIncidentGroup needs group and code together; a code alone is not
	/// unique.
	/// </summary>
	public interface IGlobalIncidentResources
	{
		string GetIncidentName(UInt16 incidentGroup, UInt16 incidentCode);
		string GetIncidentGroup(UInt16 incidentGroup);
		string GetErrorCode(UInt16 incidentGroup, UInt16 incidentCode);
		string GetIncidentDescription(UInt16 incidentGroup, UInt16 incidentCode);
		string GetIncidentReason(UInt16 incidentGroup, UInt16 incidentCode);
		string GetIncidentRemedy(UInt16 incidentGroup, UInt16 incidentCode);
		string GetIncidentInternalInformation(UInt16 incidentGroup, UInt16 incidentCode);
	}

	[Serializable]
	public enum IncidentType
	{
		/// <summary>
		/// Invalid is 0, the default value of an unset IncidentType.
		/// </summary>
		Invalid,
		Error,
		Warning,
		Event,
		/// <summary>
		/// The device reports type 0 when there is no incident to read.
		/// </summary>
		NoIncident = Invalid,
		/// <summary>
		/// A device type value that names no member; outside the device's 0..7.
		/// </summary>
		NotDefined = -1
	}
}
