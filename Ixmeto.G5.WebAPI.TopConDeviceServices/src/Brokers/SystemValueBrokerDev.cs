/*
 * Adapts the device factory API to the web layer's system-value broker, covering license checks,
 * active-interface ownership, incidents, error and warning flags, system and residual-voltage
 * state, output measurement, voltage on/off, device identity, local control, hardware-simulation
 * setup and the HMI CPU temperature. Each public override follows one shape: check the connection
 * or a non-null API object, make the call inside a try block, log any exception, and return a
 * success flag beside the value. When success is false, the value is a fixed placeholder and not a
 * reading. Device objects come from the factory singleton through expression-bodied properties,
 * which look the object up again on every access. The only state kept here is the incident
 * resource lookup and the base class's LocalControlled flag; private converters map device enums
 * to web model enums and back.
 */
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Enums;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    //---------------------------------------------------------------------------
    // Control the system services provided by the TopCon G5 device.
    //---------------------------------------------------------------------------
    public class SystemValueBrokerDev : SystemValueBrokerBase
    {
        /// <summary>
        /// Resolves a display name from an incident's group and code in ReadIncidents, its only use
        /// in this class.
        /// </summary>
        readonly Ixmeto.Common.IGlobalIncidentResources _globalIncidentResources;

        /// <summary>
        /// Expression-bodied, so every use reads G5FactorySystem.Instance again and no device
        /// object is cached between calls.
        /// </summary>
        private G5FactorySystem TopCon => G5FactorySystem.Instance;
        /// <summary>
        /// The null-conditional call gives null when the factory instance is null; callers check
        /// this before use, but each mention of the property calls GetState again.
        /// </summary>
        private SystemState TopConSystemState => TopCon?.GetState();
        /// <summary>
        /// Handle for device commands (clear errors and warnings, reset, voltage on/off); null when
        /// the factory instance is null.
        /// </summary>
        private G5.Api.Commands Commands => TopCon?.GetCommands();

        /// <summary>
        /// License queries for every Is...OptionValid method; the null check and the later call in
        /// each method are two separate GetLicenseInformation calls.
        /// </summary>
        private LicenseInformation DevLicenseInfo => TopCon?.GetLicenseInformation();
        /// <summary>
        /// Null when the factory is missing or the device has no active-interface object;
        /// ActiveInterfaceSupported reports exactly this null test.
        /// </summary>
        private ActiveInterface G5ActiveInterface => TopCon?.GetActiveInterface();
        /// <summary>
        /// Reads the singleton directly instead of through TopCon, with the same effect; used for
        /// raw parameter writes in SetTopConHwSimulation and AnnounceHmiTempToG5Device.
        /// </summary>
        private DataExchange DataExchange => G5FactorySystem.Instance?.GetDataExchange();
        /// <summary>
        /// Source of the residual-voltage state, the residual-voltage level and the
        /// discharge-at-voltage-off setting.
        /// </summary>
        private Safety G5Safety => G5FactorySystem.Instance?.GetSafety();
        /// <summary>
        /// Source of the measurement-active flag and the measurement-at-voltage-off setting and its
        /// enable and disable commands.
        /// </summary>
        private OutputMeasurement OutputMeasure => G5FactorySystem.Instance?.GetOutputMeasurement();

        /// <summary>
        /// The first four dependencies and the settings go to the base class, which provides
        /// ConnectionManager, Log and LocalControlled; this class keeps only the incident resources
        /// itself.
        /// </summary>
        public SystemValueBrokerDev(ISystemValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IHmiHwModuleHelper hwModuleHelper, Ixmeto.Common.IGlobalIncidentResources globalIncidentResources, Core.Helper.IWebApiSettings settings)
            : base(valPropagator, connectionMgr, hwModuleHelper, settings)
        {
            // Stored as given, with no null check; a null value would only surface as an exception
            // inside ReadIncidents, which that method catches.
            _globalIncidentResources                = globalIncidentResources;
        }

        #region public overrides for SystemValueBrokerBase

        /// <summary>
        /// Template for every license check below: success is true only when the device is
        /// connected, license information exists, and the license call returns without throwing.
        /// The second value is then that call's answer.
        /// </summary>
        public override (bool, bool) IsTfeOptionValid()
        {
            bool success = false;
            bool valid = false;

            // Short-circuit order matters: license information is not requested while
            // disconnected, so a missing connection gives (false, false) without touching the API.
            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsTFELicenseValid();
                    // Set after the API call, so an exception thrown by the call leaves success
                    // false and the catch only logs.
                    success = true;
                }
                catch (Exception e)
                {
                    // Only the exception message is logged; callers see a failure solely through
                    // the false success flag.
                    Log.LogError($"SystemValueBrokerDev:IsTfeOptionValid() caught an API exception {e.Message}");
                }
            }

            // Example: connected with a valid license gives (true, true); connected with an
            // invalid license gives (true, false); disconnected gives (false, false).
            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsAAPLicenseValid.
        /// </summary>
        public override (bool, bool) IsAapOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsAAPLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsAapOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsSASControlLicenseValid.
        /// </summary>
        public override (bool, bool) IsSasOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsSASControlLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsSasOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsBaseLicenseValid; the reduced variant is
        /// checked separately in IsBaseLicenseLightValid.
        /// </summary>
        public override (bool, bool) IsBaseOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsBaseLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsBaseOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsEtherCatLicenseValid.
        /// </summary>
        public override (bool, bool) IsEtherCatOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsEtherCatLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsEtherCatOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsSweepLicenseValid.
        /// </summary>
        public override (bool, bool) IsSweepOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsSweepLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsSweepOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsQ1LicenseValid.
        /// </summary>
        public override (bool, bool) IsQ1OptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsQ1LicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsQ1OptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsQ4LicenseValid.
        /// </summary>
        public override (bool, bool) IsQ4OptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsQ4LicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsQ4OptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsQPlusLicenseValid.
        /// </summary>
        public override (bool, bool) IsQPlusOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsQPlusLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsQPlusOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsBatSimLicenseValid; battery control is
        /// checked separately below.
        /// </summary>
        public override (bool, bool) IsBatSimOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsBatSimLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsBatSimOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsBatControlLicenseValid; the RT variant
        /// has its own method, IsBatControlRtLicenseValid.
        /// </summary>
        public override (bool, bool) IsBatControlOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsBatControlLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsBatControlOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsCapSimLicenseValid.
        /// </summary>
        public override (bool, bool) IsCapSimOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsCapSimLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsCapSImOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsSCPILicenseValid.
        /// </summary>
        public override (bool, bool) IsSCPIOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsSCPILicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsSCPILicenseValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsEVSELicenseValid.
        /// </summary>
        public override (bool, bool) IsEVSEOptionValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsEVSELicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsEVSEOptionValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid, answering from IsBaseLicenseLightValid, which is separate
        /// from the full base license in IsBaseOptionValid.
        /// </summary>
        public override (bool, bool) IsBaseLicenseLightValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsBaseLicenseLightValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsBaseLicenseLightValid() caught an API exception {e.Message}");
                }
            }
            return (success, valid);
        }

        /// <summary>
        /// Same flow as IsTfeOptionValid; the web name spells Rt while the API call spells
        /// RTLicense.
        /// </summary>
        public override (bool, bool) IsBatControlRtLicenseValid()
        {
            bool success = false;
            bool valid = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && DevLicenseInfo is not null)
            {
                try
                {
                    valid = DevLicenseInfo.IsBatControlRTLicenseValid();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:IsBatControlRtLicenseValid() caught an API exception {e.Message}");
                }
            }

            return (success, valid);
        }

        /// <summary>
        /// Reports whether the device exposes an active-interface object at all, not whether this
        /// HMI holds it. The value in owns is simply the non-null test, so a connected device
        /// without the object gives (true, false).
        /// </summary>
        public override (bool, bool) ActiveInterfaceSupported()
        {
            bool success = false;
            bool owns = false;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    success = true;
                    owns = (G5ActiveInterface is not null);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:ActiveInterfaceSupported() caught an API exception {e.Message}");
                }
            }
            return (success, owns);
        }

        /// <summary>
        /// Asks the device whether this client currently holds the active interface. Unlike
        /// ActiveInterfaceSupported, a missing interface object gives success false.
        /// </summary>
        public override (bool, bool) OwnsActiveInterface()
        {
            bool success = false;
            bool owns = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && G5ActiveInterface is not null)
            {
                try
                {
                    owns = G5ActiveInterface.HasActiveInterface();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:OwnsActiveInterface() caught an API exception {e.Message}");
                }
            }
            return (success, owns);
        }

        /// <summary>
        /// Failure returns Single, which is also a valid mode, so callers must check
        /// success before using the mode.
        /// </summary>
        public override (bool, SystemModel.ActiveInterfaceAccessMode) GetActiveInterfaceAccessMode()
        {
            // Placeholder returned on every failure path, including a device mode the converter
            // does not recognise.
            SystemModel.ActiveInterfaceAccessMode mode = SystemModel.ActiveInterfaceAccessMode.Single;
            bool success = false;

            if (ConnectionManager.IsConnectedToTopConDevice() && G5ActiveInterface is not null)
            {
                try
                {
                    // Success comes from the conversion rather than the call, so a NotDefined or
                    // unknown device mode yields (false, Single) even though the call itself
                    // worked.
                    G5.Common.ActiveInterfaceAccessMode netApiAccessMode = G5ActiveInterface.GetAccessMode();
                    (success, mode) = ConvertAccessMode(netApiAccessMode);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:GetActiveInterfaceAccessMode() caught an API exception {e.Message}");
                }
            }

            return (success, mode);
        }

        public override (bool, ActiveInterfaceInfo) GetActiveInterfaceInfo()
        {
            // Null placeholder when success is false, so callers must test the flag before reading
            // the info.
            ActiveInterfaceInfo info = null;
            bool success = false;
            if (ConnectionManager.IsConnectedToTopConDevice() && G5ActiveInterface is not null)
            {
                try
                {
                    // A null result without an exception counts as failure and is logged
                    // separately from thrown API errors.
                    ActiveInterfaceInformationDetails netApyInfo = G5ActiveInterface.GetActiveInterfaceInformation();
                    if (netApyInfo is not null)
                    {
                        // The enum cast copies the numeric interface id without checking that it
                        // is a defined ActiveInterfaceId member; name and connection flag pass
                        // through unchanged.
                        info = new ActiveInterfaceInfo((SystemModel.ActiveInterfaceId)netApyInfo.InterfaceId, netApyInfo.Name, netApyInfo.IsConnected);
                        success = true;
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev:GetActiveInterfaceInfo() got invalid object from .net API");
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:GetActiveInterfaceInfo() caught an API exception {e.Message}");
                }
            }
            return (success, info);
        }

        public override (bool, List<ActiveInterfaceInfo>) GetConnectedInterfaces()
        {
            // Stays null on every failure path, including an empty device list, so callers receive
            // null and never an empty list.
            List<ActiveInterfaceInfo> list = null;
            bool success = false;
            if (ConnectionManager.IsConnectedToTopConDevice() && G5ActiveInterface is not null)
            {
                try
                {
                    var netApiInfoList = G5ActiveInterface.GetConnectedInterfaces();
                    // Zero connected interfaces is treated as an error: 0 entries gives (false,
                    // null) and a log line, while 3 entries gives a list of 3 with success true.
                    if (netApiInfoList is not null && netApiInfoList.Count > 0)
                    {
                        // Capacity is preset to the device count, since exactly one model object
                        // is added per device entry.
                        list = new(netApiInfoList.Count);
                        foreach (var netApiInfo in netApiInfoList)
                        {
                            // Same id cast and field copy as GetActiveInterfaceInfo, applied to
                            // each entry in device order.
                            list.Add(new ActiveInterfaceInfo((SystemModel.ActiveInterfaceId)netApiInfo.InterfaceId, netApiInfo.Name, netApiInfo.IsConnected));
                        }
                        success = true;
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev:GetConnectedInterfaces() got invalid object from .net API");
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:GetConnectedInterfaces() caught an API exception {e.Message}");
                }
            }
            return (success, list);
        }

        /// <summary>
        /// Converts the requested web mode to the device mode before sending the request; success
        /// means only that the request call returned without throwing, not that the device granted
        /// the interface.
        /// </summary>
        public override bool RequestActiveInterface(SystemModel.ActiveInterfaceAccessMode mode)
        {
            bool success = false;
            if (ConnectionManager.IsConnectedToTopConDevice() && G5ActiveInterface is not null)
            {
                try
                {

                    (bool valid, G5.Common.ActiveInterfaceAccessMode netAccessMode) = ConvertAccessMode(mode);
                    // An unmapped web mode converts to NotDefined with valid false, so nothing is
                    // sent to the device for it.
                    if (valid)
                    {
                        // Success is set only after this call, so a thrown request leaves it
                        // false.
                        G5ActiveInterface.RequestInterface(netAccessMode);
                        success = true;
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev:RequestActiveInterface() error converting the hmi mode: {mode}");
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:RequestActiveInterface() caught an API exception {e.Message}");
                }
            }
            return success;
        }

        /// <summary>
        /// Builds the web incident list from the device's current incidents, skipping NoIncident
        /// entries and resolving each message through the incident resources. Failures never
        /// surface to the caller: disconnection or an exception just yields a shorter or empty
        /// list.
        /// </summary>
        public override IncidentList ReadIncidents()
        {
            // Created before the connection check so that every path, including disconnection,
            // returns a non-null list.
            var incidentList = new IncidentList();
            if (ConnectionManager.IsConnectedToTopConDevice() && TopConSystemState is not null)
            {
                try
                {
                    // If an exception occurs partway through, the incidents already added stay in
                    // the list and are still sorted and returned.
                    foreach (var inc in TopConSystemState.GetIncidents())
                    {
                        var webApiIncident = new Incident();

                        // NoIncident entries are placeholder slots and never reach the web list;
                        // any other unmapped type keeps the Type value a new Incident starts with.
                        if (inc.Type == Ixmeto.Common.IncidentType.NoIncident)
                        {
                            continue;
                        }
                        else if (inc.Type == Ixmeto.Common.IncidentType.Warning)
                        {
                            webApiIncident.Type = Incident.IncidentType.Warning;
                        }
                        else if (inc.Type == Ixmeto.Common.IncidentType.Error)
                        {
                            webApiIncident.Type = Incident.IncidentType.Error;
                        }

                        // The group enum becomes the incident's numeric Number, and the group is
                        // passed again with the code to the name lookup below.
                        webApiIncident.Number = (int)inc.Group;
                        // The invariant culture keeps the code's text the same whatever culture
                        // the server runs in.
                        webApiIncident.Code = inc.Code.ToString(CultureInfo.InvariantCulture);
                        // The device timestamp is turned into Linux UTC ticks by the shared helper
                        // so that web clients get one time base.
                        webApiIncident.Ticks = Core.Helper.LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(inc.TimeStamp);
                        // The message text comes from the resource table keyed by group and code,
                        // not from the device.
                        var message = _globalIncidentResources.GetIncidentName(inc.Group, inc.Code);
                        webApiIncident.Message = message;

                        incidentList.Add(webApiIncident);
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev:ReadIncidents() caught an API exception {e.Message}");
                }
            }

            // Sorting runs on every path, so an empty or partial list is sorted too.
            incidentList.SortByTime(false);
            return incidentList;
        }

        /// <summary>
        /// No connection check is made here; only a null state object or an exception from
        /// HasErrors gives (false, false).
        /// </summary>
        public override (bool, bool) GetErrorStatus()
        {
            if (TopConSystemState is not null)
            {
                try
                {
                    // Returns directly from inside try, so the device's error flag goes straight
                    // to the caller with success true.
                    return (true, TopConSystemState.HasErrors());
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetErrorStatus caught error {e.Message}");
                    return (false, false);
                }
            }
            return (false, false);
        }

        /// <summary>
        /// Success means the clear command returned without throwing; it does not confirm that the
        /// device's error flag is now false, which GetErrorStatus reads.
        /// </summary>
        public override bool ClearErrorFlag()
        {
            bool success = false;
            if (Commands is not null)
            {
                try
                {
                    // The null check above already passed, but Commands is looked up again here
                    // because the property calls GetCommands on every access.
                    Commands?.ClearErrors();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBroker ClearErrorFlag failed : {e.Message}");
                }
            }
            else
            {
                Log.LogError($"SystemValueBroker could not get a command instance");
            }
            return success;
        }

        /// <summary>
        /// Sends the device reset command, with the same success rule as ClearErrorFlag: true means
        /// only that the call did not throw.
        /// </summary>
        public override bool ResetTopCon()
        {
            bool success = false;
            if (Commands is not null)
            {
                try
                {
                    Commands?.Reset();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBroker ResetTopCon failed : {e.Message}");
                }
            }
            else
            {
                Log.LogError($"SystemValueBroker could not get a command instance");
            }
            return success;
        }

        /// <summary>
        /// Mirrors GetErrorStatus for the warning flag, again without a connection check.
        /// </summary>
        public override (bool, bool) GetWarningStatus()
        {
            if (TopConSystemState is not null)
            {
                try
                {
                    return (true, TopConSystemState.HasWarnings());
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetWarningStatus caught error {e.Message}");
                    return (false, false);
                }
            }
            return (false, false);
        }

        /// <summary>
        /// Counterpart of ClearErrorFlag for warnings; the command is called here without the
        /// null-conditional form.
        /// </summary>
        public override bool ClearWarningFlag()
        {
            bool success = false;
            if (Commands is not null)
            {
                try
                {
                    Commands.ClearWarnings();
                    success = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBroker.ClearWarningFlag failed : {e.Message}");
                }
            }
            else
            {
                Log.LogError($"SystemValueBroker.ClearWarningFlag could not get a command instance");
            }
            return success;
        }

        /// <summary>
        /// Undefined is the fallback state on every failure path, and ConvertSystemState returns
        /// it for unknown states, so success must be checked first.
        /// </summary>
        public override (bool, SystemModel.G5SystemState) GetTopConSystemState()
        {
            // Works without a connection check and depends only on the state object being
            // available.
            if (TopConSystemState is not null)
            {
                try
                {
                    // A device Undefined state converts with valid true, so (true, Undefined) is a
                    // real reading, whereas (false, Undefined) means the state was not read or was
                    // not recognised.
                    G5.Common.G5State netState = TopConSystemState.GetState();
                    (bool isValid, SystemModel.G5SystemState hmiState) = ConvertSystemState(netState);
                    // The conversion's valid flag becomes the success flag, so an unrecognised
                    // device state is reported as failure.
                    return (isValid, hmiState);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetTopConSystemState caught error {e.Message}");
                    return (false, SystemModel.G5SystemState.Undefined);
                }
            }
            return (false, SystemModel.G5SystemState.Undefined);
        }

        /// <summary>
        /// Reads the safety object's residual-voltage state and maps it to the web enum, with
        /// Unknown as the failure placeholder.
        /// </summary>
        public override (bool, SystemModel.ResidualVoltageState) GetResidualVoltageState()
        {
            if (G5Safety is not null)
            {
                try
                {
                    // A device Unknown state converts with valid true, so (true, Unknown) is a
                    // real answer and differs from (false, Unknown).
                    G5.ApplicationLogic.Base.System.ResidualVoltageState netState = G5Safety.GetResidualVoltageState();
                    (bool isValid, SystemModel.ResidualVoltageState hmiState) = ConvertResidualVoltageState(netState);
                    return (isValid, hmiState);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetResidualVoltageState caught error {e.Message}");
                    return (false, SystemModel.ResidualVoltageState.Unknown);
                }
            }
            return (false, SystemModel.ResidualVoltageState.Unknown);
        }

        /// <summary>
        /// Returns the device's residual-voltage level with success true; on failure the level is
        /// 0, which can also be a real reading, so the flag must be checked.
        /// </summary>
        public override (bool, float) GetResidualVoltageLevel()
        {
            if (G5Safety is not null)
            {
                try
                {
                    var value = G5Safety.GetResidualVoltageLevel();
                    // The reading is cast to float for the web model.
                    return (true, (float)value);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetResidualVoltageLevel caught error {e.Message}");
                    return (false, 0.0f);
                }
            }
            return (false, 0f);
        }

        /// <summary>
        /// Reports whether the output is discharged at voltage off; (false, false) covers both a
        /// missing safety object and a thrown call.
        /// </summary>
        public override (bool, bool) IsDischargeOutputAtVoltageOffEnabled()
        {
            if (G5Safety is not null)
            {
                try
                {
                    var value = G5Safety.IsDischargeOutputAtVoltageOffEnabled();
                    return (true, value);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.IsDischargeOutputAtVoltageOffEnabled caught error {e.Message}");
                    return (false, false);
                }
            }
            return (false, false);
        }

        /// <summary>
        /// Reports whether output measurement is running; as with the other safety and measurement
        /// reads, no connection check is made before the call.
        /// </summary>
        public override (bool, bool) IsOutputMeasurementActive()
        {
            if (OutputMeasure is not null)
            {
                try
                {
                    var value = OutputMeasure.IsMeasurementActive();
                    return (true, value);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.IsOutputMeasurementActive caught error {e.Message}");
                    return (false, false);
                }
            }
            return (false, false);
        }

        /// <summary>
        /// Returns the device's own result, so false here can mean either a refusal by the device
        /// or a failure on this side; the two are only told apart in the log.
        /// </summary>
        public override bool EnableMeasurementAtVoltageOff()
        {
            if (OutputMeasure is not null)
            {
                try
                {
                    // The boolean from the device is passed straight through with no extra success
                    // flag.
                    return OutputMeasure.EnableMeasurementAtVoltageOff();
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.EnableMeasurementAtVoltageOff caught error {e.Message}");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Counterpart of EnableMeasurementAtVoltageOff with the same meaning of false.
        /// </summary>
        public override bool DisableMeasurementAtVoltageOff()
        {
            if (OutputMeasure is not null)
            {
                try
                {
                    return OutputMeasure.DisableMeasurementAtVoltageOff();
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.DisableMeasurementAtVoltageOff caught error {e.Message}");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the setting that the enable and disable methods above change.
        /// </summary>
        public override (bool, bool) IsMeasurementAtVoltageOffEnabled()
        {
            if (OutputMeasure is not null)
            {
                try
                {
                    var value = OutputMeasure.IsMeasurementAtVoltageOffEnabled();
                    return (true, value);
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.IsMeasurementAtVoltageOffEnabled caught error {e.Message}");
                    return (false, false);
                }
            }
            return (false, false);
        }

        /// <summary>
        /// The try block also covers the state lookup, since the TopConSystemState getter itself
        /// calls into the factory and can throw.
        /// </summary>
        public override (bool, bool) GetVoltageOnStatus()
        {
            bool success = false;
            bool value = false;

            // No connection check is made; a missing state object gives (false, false) without a
            // log entry.
            try
            {
                if (TopConSystemState is not null)
                {
                    value = TopConSystemState.IsVoltageOn();
                    success = true;
                }
            }
            catch (Exception e)
            {
                Log.LogError($"SystemValueBroker.GetVoltageOnStatus caught an exception {e.Message}");
            }
            return (success, value);
        }

        /// <summary>
        /// One entry point for both directions: true sends the voltage-on command and false the
        /// voltage-off command. Success only means the chosen command returned without throwing.
        /// </summary>
        public override bool SetVoltageOn(bool voltageOn)
        {
            bool success = false;
            if (Commands is not null)
            {
                try
                {
                    // Each branch sets success only after its command, so an exception from either
                    // leaves it false.
                    if (voltageOn)
                    {
                        Commands?.SetVoltageOn();
                        success = true;
                    }
                    else
                    {
                        Commands?.SetVoltageOff();
                        success = true;
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBroker SetVoltageOn failed : {e.Message}");
                }
            }
            else
            {
                Log.LogError($"SystemValueBroker could not get a command instance");
            }
            return success;
        }

        /// <summary>
        /// Master is returned with success false on every failure, so it is not a real reading
        /// unless success is true.
        /// </summary>
        public override (bool, SystemModel.DeviceRole) GetTopConDeviceRole()
        {
            SystemModel.DeviceRole hmiRole = SystemModel.DeviceRole.Master;
            bool success = false;
            // Guards on the state object, but the role query below goes through TopCon and each
            // link of its chain may be null.
            if (TopConSystemState is not null)
            {
                try
                {
                    // The null-conditional chain yields null when there is no connected device, no
                    // multi-unit configuration, or no role.
                    var netApiRole = TopCon.GetConnectedDevice()?.GetMultiUnitConfiguration()?.GetActualRole();
                    // A null role is logged as a failed query and leaves the Master placeholder
                    // with success false.
                    if(netApiRole != null)
                    {
                        (bool valid, SystemModel.DeviceRole convertedRole) = ConvertDeviceRole((Ixmeto.Common.DeviceControl.Role)netApiRole);
                        // Roles other than Master and Slave convert with valid false and are
                        // logged with their raw value.
                        if (valid)
                        { 
                            hmiRole = convertedRole;
                            success = true;
                        }
                        else
                        {
                            Log.LogError($"SystemValueBrokerDev.GetTopConDeviceRole could not convert netApi role {netApiRole.Value}");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev.GetTopConDeviceRole net api query failed");
                    }
                }
                catch (Exception e)
                {
                    Log.LogError($"SystemValueBrokerDev.GetTopConDeviceRole caught error {e.Message}");
                }
            }
            return (success, hmiRole);
        }

        /// <summary>
        /// Role changes are not supported through this broker; every call returns false without
        /// contacting the device.
        /// </summary>
        public override bool SetTopConDeviceRole(SystemModel.DeviceRole role)
        {
            return false;
        }

        /// <summary>
        /// Reads the name of the first device in the factory's device list; on any failure the name
        /// stays the empty string and success is false.
        /// </summary>
        public override (bool, string) GetTopConDeviceName()
        {
            bool success = false;
            string deviceName = string.Empty;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Only index 0 is used, so with several devices the name always comes from the
                    // first entry.
                    List<FactoryDevice> devList = TopCon.GetDeviceList();
                    if (devList is not null && devList.Count > 0)
                    {
                        // A null first entry is logged as a different case from a null or empty
                        // list, which helps tell them apart in the log.
                        FactoryDevice device = devList[0];
                        if (device is not null)
                        {
                            // A null information object would throw here; the catch logs it as a
                            // warning and success stays false.
                            deviceName = device.GetInformation().GetDeviceName();
                            success = true;
                        }
                        else
                        {
                            Log.LogError($"SystemValueBrokerDev.GetTopConDeviceName: .net api returned invalid device list1");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev.GetTopConDeviceName: .net api returned invalid device list2");
                    }
                }
                catch (Exception e)
                {
                    Log.LogWarning($"SystemValueBrokerDev.GetTopConDeviceName: caught an exception {e.Message}");
                }
            }
            else
            {
                Log.LogWarning($"SystemValueBrokerDev.GetTopConDeviceName: not connected to device");
            }

            // Example: a disconnected device gives (false, "") and a warning; a connected one
            // named in its information gives (true, that name).
            return (success, deviceName);
        }

        /// <summary>
        /// Writes the given name to the first device's information object; success means the setter
        /// returned without throwing. The name is passed through unchanged, with no checks on null
        /// or length here.
        /// </summary>
        public override bool SetTopConDeviceName(string name)
        {
            bool success = false;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    List<FactoryDevice> devList = TopCon.GetDeviceList();
                    if (devList is not null && devList.Count > 0)
                    {
                        FactoryDevice device = devList[0];
                        if (device is not null)
                        {
                            // As with the read, only the first device in the list is renamed.
                            device.GetInformation().SetDeviceName(name);
                            success = true;
                        }
                        else
                        {
                            Log.LogError($"SystemValueBrokerDev.GetTopConDeviceName: .net api returned invalid device list1");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev.GetTopConDeviceName: .net api returned invalid device list2");
                    }
                }
                catch (Exception e)
                {
                    Log.LogWarning($"SystemValueBrokerDev.SetTopConDeviceName: caught an exception { e.Message }");
                }
            }
            else
            {
                Log.LogWarning($"SystemValueBrokerDev.SetTopConDeviceName: not connected to device");
            }

            return success;
        }

        /// <summary>
        /// Performance is the default when the query fails, so the type is meaningful only when success is
        /// true.
        /// </summary>
        public override (bool, G5ProductTypeEnum) GetTopConProductType()
        {
            bool success = false;
            G5ProductTypeEnum prodType = G5ProductTypeEnum.Performance;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Same first-device lookup as GetTopConDeviceName, reading the product type
                    // instead of the name.
                    List<FactoryDevice> devList = TopCon.GetDeviceList();
                    if (devList is not null && devList.Count > 0)
                    {
                        FactoryDevice device = devList[0];
                        if (device is not null)
                        {
                            // A null information object would throw on the next line and is caught
                            // and logged as a warning.
                            DeviceInformation info  = device.GetInformation();
                            // Success follows the conversion, so an unknown product type gives
                            // false while still reporting Performance.
                            var (valid, type) = ConvertTopConProductType(info.GetProductType());
                            prodType = type;
                            success = valid;

                        }
                        else
                        {
                            Log.LogError($"SystemValueBrokerDev.GetTopConProductType: .net api returned invalid device list1");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBrokerDev.GetTopConProductType: .net api returned invalid device list2");
                    }
                }
                catch (Exception e)
                {
                    Log.LogWarning($"SystemValueBrokerDev.GetTopConProductType: caught an exception {e.Message}");
                }
            }
            else
            {
                Log.LogWarning($"SystemValueBrokerDev.GetTopConProductType: not connected to device");
            }

            return (success, prodType);
        }

        /// <summary>
        /// The flag is the stored LocalControlled value from the base class, not a device reading;
        /// success reflects only whether the device is connected right now.
        /// </summary>
        public override (bool, bool) IsLocalControlled()
        {
            // Example: after RequestLocalControl(true) and a later loss of connection, this
            // returns (false, true).
            return (ConnectionManager.IsConnectedToTopConDevice(), LocalControlled);
        }
        /// <summary>
        /// Only records the requested mode locally and sends nothing to the device; the change is
        /// refused while disconnected.
        /// </summary>
        public override bool RequestLocalControl(bool requestLocalControl)
        {
            // in HW simu, connection to device can be lost
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                // Overwritten on every connected call, so the last request wins and repeating the
                // same value has no further effect.
                this.LocalControlled = requestLocalControl;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a fixed set of parameters to every converter board of the first device to put it
        /// into hardware simulation. No connection check is made; every failure, including a null
        /// DataExchange, ends in the catch or an error log and returns false.
        /// </summary>
        public override bool SetTopConHwSimulation()
        {
            bool success = false;
            try
            {
                // device ID and board id are required anywhere in the try block
                List<FactoryDevice> devList = TopCon.GetDeviceList();
                // Ushort literals are written with WriteUInt16Value and float literals with
                // WriteSingleValue, each with the same device and board ids.
                if (devList is not null && devList.Count > 0)
                {
                    FactoryDevice device = devList[0];
                    if (device is not null)
                    {
                        // An empty or null converter board collection is logged and returns false
                        // without writing anything.
                        var converterBoards = device.GetConverterBoards();
                        if(converterBoards is not null && converterBoards.Any())
                        {
                            // Read once before the loop, since every board on the device shares
                            // the same device id.
                            var deviceId = device.DeviceId;
                            // Every board gets the same sequence of writes; an exception partway
                            // through leaves the earlier boards and parameters written and returns
                            // false.
                            foreach(var converterBoard in converterBoards)
                            {
                                var converterBoardId = converterBoard.BoardId;
                                //enable conv hw simu
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8228, 9, (ushort)1);
                                //enable converter hw simu
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8227, 16, (ushort)1);
                                //set nominal voltage to 50
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 9, 50f);
                                //internal pt2 time constant to 1ms
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 6, 1f);
                                //internal pt2 natural frequencz to 1Hz
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 7, 1f);
                                //internal pt2 damping factor to 1
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 8, 1f);
                                //Udc instantenous switched off
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8224, 3, (ushort)1);
                                //Udc arm switched off
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8225, 3, (ushort)1);
                                //Udc regulator ref value to 0.0f
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8225, 5, 0f);
                                //Udc regulator not adaptive, but factor 1.0f
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8225, 6, 0f);
                                //Udc upper limit to 600
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8225, 4, 600f);
                                // These three writes have no label; they are made in this order on
                                // each board along with the rest of the sequence.
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8228, 8, (ushort)1);
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8228, 3, (ushort)0);
                                DataExchange.WriteUInt16Value(deviceId, converterBoardId, 8228, 2, (ushort)0);
                                //voltage ramp rising edge
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 12, 325f);
                                //voltage ramp falling edge
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 13, 325f);
                                //current ramp always enabled, supported by all devices
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 11, 325f);
                                //Udc set value at max supported PF device -> it is valid, because target device specification must be met
                                DataExchange.WriteSingleValue(deviceId, converterBoardId, 8224, 4, 800f);
                            }                         
                            // Reached only after every board finished its full sequence without an
                            // exception.
                            success = true;
                        }
                        else
                        {
                            Log.LogError($"SystemValueBroker.SetTopConHwSimulation: could not get controllerboard info");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBroker.SetTopConHwSimulation: could not get device info");
                    }
                }
                else
                {
                    Log.LogError($"SystemValueBroker.SetTopConHwSimulation: could not get device list");
                }
            }
            catch (Exception e)
            {
                // A null device, a null DataExchange or a failed write all end here as an
                // exception with success false.
                Log.LogError($"SystemValueBroker.SetTopConHwSimulation failed : {e.Message}");
            }
            return success;
        }

        /// <summary>
        /// Sends the HMI CPU temperature to the controller board of the first device. Unlike
        /// SetTopConHwSimulation, it checks the connection first and logs its failures in the catch
        /// as warnings.
        /// </summary>
        public override bool AnnounceHmiTempToG5Device(float cpuTemp)
        {
            bool success = false;
            try
            {
                // device ID and board id are required anywhere in the try block
                if (ConnectionManager.IsConnectedToTopConDevice())
                {
                    List<FactoryDevice> devList = TopCon.GetDeviceList();
                    if (devList is not null && devList.Count > 0)
                    {
                        FactoryDevice device = devList[0];
                        if (device is not null)
                        {
                            // Uses the single controller board, not the converter boards that the
                            // simulation setup writes to.
                            var contrBoard = device.GetControllerBoard();
                            if (contrBoard is not null)
                            {
                                var boardId = contrBoard.BoardId;
                                // Both ids are read before the write so that the same pair
                                // addresses the parameter below.
                                var deviceId = device.DeviceId;
                                // fdb_numCPUTemperature 
                                DataExchange?.WriteSingleValue(deviceId, boardId, 8230, 12, cpuTemp);
                                // DataExchange is looked up again here; when it is null the write
                                // above is skipped and success is false without a log entry.
                                success = DataExchange != null;
                            }
                            else
                            {
                                Log.LogError($"SystemValueBroker.AnnounceHmiTempToG5Device: could not get controllerboard info");
                            }
                        }
                        else
                        {
                            Log.LogError($"SystemValueBroker.AnnounceHmiTempToG5Device: could not get device info");
                        }
                    }
                    else
                    {
                        Log.LogError($"SystemValueBroker.AnnounceHmiTempToG5Device: could not get device list");
                    }
                }
                else
                {
                    Log.LogWarning($"SystemValueBroker.AnnounceHmiTempToG5Device: not connected to G5 device");
                }
            }
            catch (Exception e)
            {
                Log.LogWarning($"SystemValueBroker.AnnounceHmiTempToG5Device failed : {e.Message}");
            }
            // Example: connected with a controller board and a data-exchange object gives true;
            // not connected gives false and a warning.
            return success;
        }

        #endregion

        #region private helpers
        /// <summary>
        /// Maps the device access mode to the web model. Unknown values (NotDefined too) return
        /// Single with valid false.
        /// </summary>
        private (bool, SystemModel.ActiveInterfaceAccessMode mode) ConvertAccessMode(G5.Common.ActiveInterfaceAccessMode netAccessMode)
        {
            // Single is both the real mapping for Single and the placeholder for an unknown value,
            // so valid is the only way to tell them apart.
            SystemModel.ActiveInterfaceAccessMode activeInterfaceAccessMode = SystemModel.ActiveInterfaceAccessMode.Single;
            bool valid = true;
            // Cases are matched by name, not by numeric value, so the two enums need not share
            // numbers.
            switch (netAccessMode)
            { 
                case G5.Common.ActiveInterfaceAccessMode.Single:
                    activeInterfaceAccessMode = SystemModel.ActiveInterfaceAccessMode.Single;
                    break;
                case G5.Common.ActiveInterfaceAccessMode.Locked:
                    activeInterfaceAccessMode = SystemModel.ActiveInterfaceAccessMode.Locked;
                    break;
                case G5.Common.ActiveInterfaceAccessMode.Multi:
                    activeInterfaceAccessMode = SystemModel.ActiveInterfaceAccessMode.Multi;
                    break;
                default:
                    valid = false;
                    break;
            }
            return (valid, activeInterfaceAccessMode);
        }

        /// <summary>
        /// Reverse of the converter above, used by RequestActiveInterface. Overload resolution
        /// picks this one by the web enum parameter type.
        /// </summary>
        private (bool, G5.Common.ActiveInterfaceAccessMode) ConvertAccessMode(SystemModel.ActiveInterfaceAccessMode hmiAccessMode)
        {
            // NotDefined stays as the result when the web mode has no match, together with valid
            // false.
            G5.Common.ActiveInterfaceAccessMode activeInterfaceAccessMode = G5.Common.ActiveInterfaceAccessMode.NotDefined;
            bool valid = true;
            switch(hmiAccessMode)
            { 
                case SystemModel.ActiveInterfaceAccessMode.Single:
                    activeInterfaceAccessMode = G5.Common.ActiveInterfaceAccessMode.Single;
                    break;
                case SystemModel.ActiveInterfaceAccessMode.Locked:
                    activeInterfaceAccessMode = G5.Common.ActiveInterfaceAccessMode.Locked;
                    break;
                case SystemModel.ActiveInterfaceAccessMode.Multi:
                    activeInterfaceAccessMode = G5.Common.ActiveInterfaceAccessMode.Multi;
                    break;
                default:
                    valid = false;
                    break;
            }
            return (valid, activeInterfaceAccessMode);
        }

        /// <summary>
        /// Only Master and Slave are valid. Any other value returns Master as a placeholder
        /// with valid false.
        /// </summary>
        private (bool, SystemModel.DeviceRole) ConvertDeviceRole(Ixmeto.Common.DeviceControl.Role netApiRole)
        {
            // Master doubles as the placeholder, and valid starting false makes a default branch
            // unnecessary: any role not listed falls through unchanged.
            SystemModel.DeviceRole role = SystemModel.DeviceRole.Master;
            bool valid = false;

            // Example: Slave gives (true, Slave) and an unlisted role gives (false, Master).
            switch(netApiRole)
            {
                case Ixmeto.Common.DeviceControl.Role.Master:
                    valid = true;
                    role = SystemModel.DeviceRole.Master;
                    break;
                case Ixmeto.Common.DeviceControl.Role.Slave:
                    valid = true;
                    role = SystemModel.DeviceRole.Slave;
                    break;
            }
            return (valid, role);
        }

        /// <summary>
        /// Every device state maps one to one. Unknown states return Undefined with valid false,
        /// the same value the callers use for failure.
        /// </summary>
        private (bool valid, SystemModel.G5SystemState state) ConvertSystemState(G5State netApiState)
        {
            // Assigned in every branch including default, so the compiler's definite-assignment
            // check passes without an initial value.
            SystemModel.G5SystemState hmiState;
            bool valid = true;

            switch(netApiState)
            {
                // The device's own Undefined is a valid mapping, which is different from the
                // default branch below.
                case G5State.Undefined:
                    hmiState = SystemModel.G5SystemState.Undefined;
                    break;
                case G5State.PowerUp:
                    hmiState = SystemModel.G5SystemState.PowerUp;
                    break;
                case G5State.NotReady:
                    hmiState = SystemModel.G5SystemState.NotReady;
                    break;
                case G5State.Ready:
                    hmiState = SystemModel.G5SystemState.Ready;
                    break;
                case G5State.VoltageOnPrepare:
                    hmiState = SystemModel.G5SystemState.VoltageOnPrepare;
                    break;
                case G5State.VoltageOn:
                    hmiState = SystemModel.G5SystemState.VoltageOn;
                    break;
                case G5State.VoltageOnLeave:
                    hmiState = SystemModel.G5SystemState.VoltageOnLeave;
                    break;
                case G5State.Test:
                    hmiState = SystemModel.G5SystemState.Test;
                    break;
                case G5State.FirmwareUpdate:
                    hmiState = SystemModel.G5SystemState.FirmwareUpdate;
                    break;
                // Reached for numeric values outside the listed device states, such as a state
                // added on the device side but not mapped here.
                default:
                    hmiState = SystemModel.G5SystemState.Undefined;
                    valid = false;
                    break;
            }           

            return (valid, hmiState);
        }

        /// <summary>
        /// Like ConvertSystemState, this maps Unknown from the device with valid true and anything
        /// unlisted to Unknown with valid false.
        /// </summary>
        private (bool valid, SystemModel.ResidualVoltageState rvState) ConvertResidualVoltageState(G5.ApplicationLogic.Base.System.ResidualVoltageState netApiRvState)
        {
            SystemModel.ResidualVoltageState hmiState = SystemModel.ResidualVoltageState.Unknown;
            bool valid = true;

            switch(netApiRvState)
            {
                // A genuine Unknown reported by the device, returned as a successful reading.
                case G5.ApplicationLogic.Base.System.ResidualVoltageState.Unknown:
                    hmiState = SystemModel.ResidualVoltageState.Unknown;
                    break;
                case G5.ApplicationLogic.Base.System.ResidualVoltageState.LevelNotExceeded:
                    hmiState = SystemModel.ResidualVoltageState.LevelNotExceeded;
                    break;
                case G5.ApplicationLogic.Base.System.ResidualVoltageState.LevelExceeded:
                    hmiState = SystemModel.ResidualVoltageState.LevelExceeded;
                    break;
                // An out-of-range device value; callers report it as failure with the Unknown
                // placeholder.
                default:
                    hmiState = SystemModel.ResidualVoltageState.Unknown;
                    valid = false;
                    break;
            }
            return (valid, hmiState);
        }

        /// <summary>
        /// Unknown product types return Performance with valid false and are logged here, so callers need
        /// not log them again.
        /// </summary>
        private (bool success, G5ProductTypeEnum type) ConvertTopConProductType(G5.Common.ProductType netType)
        {
            // Performance is the fallback, so (false, Performance) means unknown while (true,
            // Performance) is a real Performance device.
            G5ProductTypeEnum productType = G5ProductTypeEnum.Performance;
            bool valid = true;
            // Only IND and Performance are mapped; any other product type takes the logging
            // default branch.
            switch(netType)
            {
                case G5.Common.ProductType.IND:
                    productType = G5ProductTypeEnum.IND;
                    break;
                case G5.Common.ProductType.Performance:
                    productType = G5ProductTypeEnum.Performance;
                    break;
                default:
                    {
                        valid = false;
                        Log.LogError($"ConvertTopConProductType: unknown product type {netType}");
                    }
                    break;
            }
            return (valid, productType);
        }
        #endregion
    }
}
