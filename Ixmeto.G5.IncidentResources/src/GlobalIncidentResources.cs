using System.Globalization;
using Ixmeto.Common;

namespace Ixmeto.G5.IncidentResources
{
    /// <summary>
    /// Incidents resources 
    /// </summary>
    public class GlobalIncidentResources : IGlobalIncidentResources
    {
        /// <summary>
        /// separetor between code group and incident keys
        /// </summary>
        const char SeparatorChar = '.';

        private const string IncidentNamePrefix = "INCIDENT_NAME";
        private const string IncidentDescriptionPrefix = "INCIDENT_DESCRIPTION";
        private const string IncidentReasonPrefix = "INCIDENT_REASON";
        private const string IncidentRemedyPrefix = "INCIDENT_REMEDY";
        private const string IncidentGroupPrefix = "INCIDENT_GROUP";
        private const string IncidentInternalPrefix = "INCIDENT_INTERNAL";

        private static readonly CultureInfo DefaultCulture =  new CultureInfo("en-US");

        /// <summary>
        /// Nested static class defers creating the shared IncidentResources until first use; every
        /// GlobalIncidentResources instance shares it, so a culture set through one is seen by all.
        /// </summary>
        private static class SingletonCreator
        {
            public static readonly IIncidentResources Instance;

            static SingletonCreator()
            {
                Instance = new IncidentResources(DefaultCulture);
            }
        }

        private static IIncidentResources GetInstance()
        {
            return SingletonCreator.Instance;
        }

        /// <summary>
        /// Get the text (two char)  of a error/incident Group
        /// No default Group Text is defined, this must allways be set
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <returns></returns>
        public string GetIncidentGroup(ushort incidentGroup)
        {
            string ret;
            // Group keys use four upper-case hex digits, e.g. group 18 gives
            // "INCIDENT_GROUP_0012". A missing group yields an empty string, not a fallback.
            string sectionName = $"{IncidentGroupPrefix}_{incidentGroup:X4}";
            ret = GetInstance().GetIncidentString(sectionName);
            return ret;
        }

        /// <summary>
        /// Get the error name text for incidents.
        /// A default text is formed fron the group key and incident key.
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetIncidentName(ushort incidentGroup, ushort incidentCode)
        {
            // Resource defintion e.g.  INCIDENT_NAME_1111_0014 as key
            
            string ret = GetIncidentString(IncidentNamePrefix, incidentGroup, incidentCode);

            // The lookup returns empty rather than null for a missing key, so this check is what
            // triggers the fallback name.
            if (string.IsNullOrEmpty(ret))
            {
                // Fallback shows both numbers as hex, e.g. group 18, code 291 gives "TopCon5
                // incident 0x0012 | 0x0123".
                ret = $"TopCon5 incident 0x{incidentGroup:X4} | 0x{incidentCode:X4}";
            }
            return ret;
        }

        /// <summary>
        /// Force libTopcon to return the complete errorcode as a string even if no resource file is bound 
        /// 
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetErrorCode(ushort incidentGroup, ushort incidentCode)
        {
            // Unlike the resource keys, this uses decimal with no padding, e.g. group 18, code 291
            // gives "18.291".
            return $"{incidentGroup}{SeparatorChar}{incidentCode}";
        }

        /// <summary>
        /// Get the error/incident description 
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetIncidentDescription(ushort incidentGroup, ushort incidentCode)
        {
            return GetIncidentString(IncidentDescriptionPrefix, incidentGroup, incidentCode);
        }

        /// <summary>
        /// Get the error/incident reason 
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetIncidentReason(ushort incidentGroup, ushort incidentCode)
        {
            return GetIncidentString(IncidentReasonPrefix, incidentGroup, incidentCode);
        }
        /// <summary>
        /// Get the error/incident remedy 
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetIncidentRemedy(ushort incidentGroup, ushort incidentCode)
        {
            return GetIncidentString(IncidentRemedyPrefix, incidentGroup, incidentCode);
        }

        /// <summary>
        /// Get the extended internal diagnostic information.
        /// This text is intended for firmware diagnostic, it maybe helpful for field engineers.
        /// </summary>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        public string GetIncidentInternalInformation(ushort incidentGroup, ushort incidentCode)
        {
            return GetIncidentString(IncidentInternalPrefix, incidentGroup, incidentCode);
        }

        /// <summary>
        /// Get complete specific key value for group,code
        /// <p>Searching: prefix_group_code</p>
        /// <p>Example: "INCIDENT_NAME_0012_0123"</p>
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="incidentGroup"></param>
        /// <param name="incidentCode"></param>
        /// <returns></returns>
        /// 
        private string GetIncidentString(string prefix, ushort incidentGroup, ushort incidentCode)
        {
            // Both numbers are padded to four hex digits, so every ushort fits, e.g. 0 gives
            // "0000" and 65535 gives "FFFF".
            string incidentKey = $"{prefix}_{incidentGroup:X4}_{incidentCode:X4}";
            return GetInstance().GetIncidentString(incidentKey);
        }


        /// <summary>
        /// Change the CurretnCulture for ressource handling.
        /// Very important to set this, it's not possible for the resourcemanager to determine the current culture
        /// </summary>
        /// <value></value>
        public CultureInfo CurrentCulture
        {
            // Reads and writes the shared culture, so a change affects every lookup in the
            // process.
            get => GetInstance().CurrentCulture;
            set => GetInstance().CurrentCulture = value;

        }


    }
}
