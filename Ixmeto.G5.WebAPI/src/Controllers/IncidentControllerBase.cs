using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Logging;
using Ixmeto.G5.IncidentResources;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Helper;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Logging.Core;
using Ixmeto.Common.Task;
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// Defines a base Controller class for Controllers that deal with Incidents
    /// </summary>
    public class IncidentControllerBase : IxmetoControllerBase
    {
        /// <summary>
        /// Gets and sets an Incident runtime TopCon property, triggering functional changes in the controller in the HMI
        /// </summary>
        protected IncidentRuntime IncidentProp { get; set; }
        /// <summary>
        /// Reference to Incident related REST interface methods that are  implemented in the Controllers directly. 
        /// </summary>
        protected IIncidentSpecializedRestInterface IncidentSpecializedInterface { get; set; }

        /// <summary>
        /// Construktor setting the members with the passed values.
        /// </summary>
        /// <param name="connMgr">Reference to the target connection manager.</param>
        /// <param name="incRt">IncidentRuntime</param>
        /// <param name="specIF">Incident specific REST interface</param>
        /// <param name="sysValueBroker">A System value broker which abstracts the reading and writing of system values.</param>
        /// <param name="valBroker">A value broker which abstracts the reading and writing of settings values.</param>
        protected IncidentControllerBase(ITargetConnectionManager connMgr, IncidentRuntime incRt, IIncidentSpecializedRestInterface specIF, ISystemValueBroker sysValueBroker, ISettingsValueBroker valBroker):base (connMgr, sysValueBroker, valBroker)
        {
            // The incident runtime is kept as given; derived incident controllers read it through
            // IncidentProp and may replace it, since the setter is protected.
            IncidentProp = incRt;
            // Stored without a null check, so derived controllers that call the specialised
            // incident interface must cope with a null reference if none was injected.
            IncidentSpecializedInterface = specIF;
        }

        protected override bool PerformPushOnChange()
        {
            return false;
        }
    }
}
