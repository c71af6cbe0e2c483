/*
 * Simulates the system state of the device, such as errors, warnings, options, interfaces, voltage
 * and device role, by keeping it in the base class's Model and in a few private properties. Each
 * successful cyclic ReadValues call advances a counter and periodically raises error and warning
 * flags. It then publishes Model as the stream object. ReadIncidents, GetErrorStatus and
 * GetWarningStatus expose those flags, and ClearErrorFlag and ClearWarningFlag reset them. Nearly
 * every getter pairs its value with the connection state. Several getters also write a fallback
 * value into Model when not connected, and that value stays in Model afterwards.
 */
namespace Ixmeto.G5.WebAPI.SimServices.Brokers
{
    using System.Collections.Generic;
    using Ixmeto.G5.WebAPI.Core.BrokerBase;
    using Ixmeto.G5.WebAPI.Core.Enums;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;
    using Ixmeto.G5.WebAPI.Core.Models;
    using static Ixmeto.G5.WebAPI.Core.Models.SystemModel;

    /// <summary>
    /// Class to get and set values to and from the TopCon device.
    /// Includes transforming the values for display and input and converting the types.
    /// This is more like a local cache than a 'physical' connection.
    /// It uses a data structure that can be easily accessed and changed via WebApi.
    /// </summary>
    public class SystemValueBrokerSim : SystemValueBrokerBase
    {
        /// <summary>
        /// These are cycle periods for ReadValues. With a counter starting at 1, the 40th
        /// successful read raises the error flag and the 60th raises the warning flag. The 120th
        /// read raises both, because 120 is a multiple of both 40 and 60.
        /// </summary>
        public const int ErrorSimulationCycleCount = 40;
        public const int WarningSimulationCycleCount = 60;
        public const string TopConDeviceNameSimulated = "Simulated Device";
        /// <summary>
        /// This counts successful reads and starts at 1, so the first read (1 % 40 != 0) never
        /// raises a flag. It is only advanced in ReadValues and only reset by ResetReadLoopCounter.
        /// </summary>
        private int _readLoopCounterSim;

        /// <summary>
        /// The settings are stored in WebApiSettings before they are used. The SimMaster flag
        /// decides whether the simulated device starts as Master or Slave. The starting state is
        /// Ready, with residual voltage 50 at LevelNotExceeded and output measurement active.
        /// </summary>
        public SystemValueBrokerSim(
            ISystemValuePropagator valPropagator,
            ITargetConnectionManager connectionMgr,
            IWebApiSettings settings, IHmiHwModuleHelper hwModuleHelper)
            : base(valPropagator, connectionMgr, hwModuleHelper, settings)
        {
            _readLoopCounterSim = 1;

            WebApiSettings = settings;

            Model.G5DeviceSystemState = G5SystemState.Ready;
            if (WebApiSettings.SimMaster)
            {
                Model.G5DeviceRole = DeviceRole.Master;
            }
            else
            {
                Model.G5DeviceRole = DeviceRole.Slave;
            }

            Model.G5ResidualVoltageLevel = 50;
            Model.G5ResidualVoltageState = ResidualVoltageState.LevelNotExceeded;

            Model.IsOutputMeasurementActive = true;

            // The device name is held in a private property outside Model, so it is not part of
            // the object that ReadValues streams.
            TopConDeviceName = TopConDeviceNameSimulated;
        }

        public IWebApiSettings WebApiSettings { get; }

        private string TopConDeviceName { get; set; }

        /// <summary>
        /// This flag is also kept outside Model. It is set by EnableMeasurementAtVoltageOff and
        /// DisableMeasurementAtVoltageOff, and it is cleared by the getter whenever it is called
        /// while not connected.
        /// </summary>
        private bool MeasurementAtVoltageOffEnabled { get; set; }

        /// <summary>
        /// Restarts the error and warning cycles, so the next error comes 40 successful reads later
        /// and the next warning 60 reads later.
        /// </summary>
        public void ResetReadLoopCounter()
        {
            _readLoopCounterSim = 1;
        }

        /// <summary>
        /// Runs the base read first and adds the simulated flags only when it succeeds. A failed
        /// read or a missing connection leaves the counter and the flags unchanged.
        /// </summary>
        protected override bool ReadValues()
        {
            if (IsConnectedToTopConDevice())
            {
                var readResult = base.ReadValues();
                if (readResult)
                {
                    // The flags are only ever raised here, never lowered. Once set, they stay set
                    // until ClearErrorFlag or ClearWarningFlag runs.
                    if (_readLoopCounterSim % ErrorSimulationCycleCount == 0)
                    {
                        Model.HasError = true;
                    }

                    if (_readLoopCounterSim % WarningSimulationCycleCount == 0)
                    {
                        Model.HasWarning = true;
                    }

                    // The counter is incremented after both checks, so the value that was tested
                    // is the number of the current read.
                    ++_readLoopCounterSim;

                    // Any pending error forces NotReady on every read, not just on the read that
                    // raised it. ClearErrorFlag is the method that restores Ready.
                    if (Model.HasError == true)
                    {
                        Model.G5DeviceSystemState = G5SystemState.NotReady;
                    }

                    // Publishes the updated Model, including any newly raised flags, as the
                    // streamed object.
                    StreamObject = Model;
                    Log.LogDebug("SystemValueBrokerSim: Reading Values o.k. Updated Streaming Model.");
                    return readResult;
                }

                Log.LogError("SystemValueBrokerSim: At least one Value failed to read.");
                return readResult;
            }
            Log.LogDebug("SystemValueBrokerSim: Reading skipped - not connected.");
            return false;
        }

        /// <summary>
        /// The first twelve option checks report valid. Their Success part only mirrors the
        /// connection state.
        /// </summary>
        public override (bool Success, bool IsValid) IsTfeOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsAapOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsSasOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsBaseOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsEtherCatOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsSweepOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsQ1OptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsQ4OptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsQPlusOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsBatSimOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsBatControlOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        public override (bool Success, bool IsValid) IsCapSimOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: true);
        }

        /// <summary>
        /// SCPI, EVSE, BaseLicenseLight and BatControlRt are simulated as not valid, again with
        /// Success following the connection.
        /// </summary>
        public override (bool Success, bool IsValid) IsSCPIOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: false);
        }

        public override (bool Success, bool IsValid) IsEVSEOptionValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: false);
        }

        public override (bool Success, bool IsValid) IsBaseLicenseLightValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: false);
        }

        public override (bool Success, bool IsValid) IsBatControlRtLicenseValid()
        {
            return (Success: IsConnectedToTopConDevice(), IsValid: false);
        }

        /// <summary>
        /// Reports success and support unconditionally, without checking the connection.
        /// </summary>
        public override (bool Success, bool Supported) ActiveInterfaceSupported()
        {
            bool success = true;
            bool supported = true; // lets always simulate that it is supported.
            return (success, supported);
        }

        /// <summary>
        /// Returns (false, false) when not connected. Otherwise it returns the owner flag from
        /// Model.
        /// </summary>
        public override (bool, bool) OwnsActiveInterface()
        {
            bool success = false;
            bool isActiveInterfaceOwner = false;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                success = true;
                isActiveInterfaceOwner = Model.IsActiveInterfaceOwner;
            }

            return (success, isActiveInterfaceOwner);
        }

        /// <summary>
        /// When not connected this returns Multi with Success false, so callers must check Success
        /// before trusting the mode.
        /// </summary>
        public override (bool Success, ActiveInterfaceAccessMode Mode) GetActiveInterfaceAccessMode()
        {
            bool success = false;
            ActiveInterfaceAccessMode mode = ActiveInterfaceAccessMode.Multi;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                success = true;
                mode = Model.ActiveInterfaceMode;
            }

            return (success, mode);
        }

        /// <summary>
        /// Builds a new HMI_1 entry on every call. When not connected it returns (false, null).
        /// </summary>
        public override (bool, ActiveInterfaceInfo) GetActiveInterfaceInfo()
        {
            bool success = false;
            ActiveInterfaceInfo interfaceInfo = null;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                interfaceInfo = new ActiveInterfaceInfo
                {
                    IsConnected = true,
                    InterfaceId = ActiveInterfaceId.Hmi_1,
                    Name = "Hmi Module Sim",
                };
                success = true;
            }

            return (success, interfaceInfo);
        }

        /// <summary>
        /// Returns three fixed entries: USB disconnected, and the HMI and Ethernet entries
        /// connected. When not connected the list is null, not empty.
        /// </summary>
        public override (bool, List<ActiveInterfaceInfo>) GetConnectedInterfaces()
        {
            bool success = false;
            List<ActiveInterfaceInfo> interfaceInfos = null;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                // for the simulation-broker, we will just return a list with data that matches to our input panel:
                interfaceInfos = new List<ActiveInterfaceInfo>(3)
                {
                    new()
                    {
                        Name = "G5.Control USB",
                        InterfaceId = ActiveInterfaceId.Usb,
                        IsConnected = false,
                    },
                    new()
                    {
                        Name = "HMI Module Sim",
                        InterfaceId = ActiveInterfaceId.Hmi_1,
                        IsConnected = true,
                    },
                    new()
                    {
                        Name = ".net API",
                        InterfaceId = ActiveInterfaceId.Ethernet_1,
                        IsConnected = true,
                    },
                };
                success = true;
            }

            return (success, interfaceInfos);
        }

        /// <summary>
        /// Stores the requested mode in Model, which GetActiveInterfaceAccessMode then returns.
        /// When not connected nothing is stored.
        /// </summary>
        public override bool RequestActiveInterface(ActiveInterfaceAccessMode mode)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.ActiveInterfaceMode = mode;
                return true;
            }

            return false;
        }

        /// <summary>
        /// When not connected this returns null, so callers must handle a null list. Otherwise the
        /// list is built from the current error and warning flags, and then sorted by time.
        /// </summary>
        public override IncidentList ReadIncidents()
        {
            IncidentList list = null;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                list = GenerateExampleList(Model.HasError, Model.HasWarning);
                list.SortByTime(false);
            }

            return list;
        }

        public override (bool, bool) GetErrorStatus()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.HasError);
        }

        /// <summary>
        /// Clears the error flag and returns the state to Ready, undoing what ReadValues set. The
        /// next multiple of 40 raises the error again.
        /// </summary>
        public override bool ClearErrorFlag()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.G5DeviceSystemState = G5SystemState.Ready;
                Model.HasError = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Simulates a reset by dropping the connection. After this, the connection-checked calls
        /// report failure until the connection manager connects again.
        /// </summary>
        public override bool ResetTopCon()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                ConnectionManager.DisconnectFromTopConDevice();
                return true;
            }

            return false;
        }

        public override (bool, bool) GetWarningStatus()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.HasWarning);
        }

        public override bool ClearWarningFlag()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.HasWarning = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// When not connected, this getter and those below it overwrite the Model value with a
        /// fallback such as Undefined, Unknown, 0 or false. The fallback stays in Model after
        /// reconnecting unless other code writes the value again.
        /// </summary>
        public override (bool, G5SystemState) GetTopConSystemState()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                Model.G5DeviceSystemState = G5SystemState.Undefined;
            }

            return (success, Model.G5DeviceSystemState);
        }

        public override (bool, ResidualVoltageState) GetResidualVoltageState()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                Model.G5ResidualVoltageState = ResidualVoltageState.Unknown;
            }

            return (success, Model.G5ResidualVoltageState);
        }

        public override (bool, float) GetResidualVoltageLevel()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                Model.G5ResidualVoltageLevel = 0;
            }

            return (success, Model.G5ResidualVoltageLevel);
        }

        public override (bool, bool) IsDischargeOutputAtVoltageOffEnabled()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                Model.G5DischargeOutputAtVoltageOffEnabled = false;
            }

            return (success, Model.G5DischargeOutputAtVoltageOffEnabled);
        }

        public override (bool, bool) IsOutputMeasurementActive()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                Model.IsOutputMeasurementActive = false;
            }

            return (success, Model.IsOutputMeasurementActive);
        }

        /// <summary>
        /// Unlike the Model-based values, this flag is changed only while connected. When not
        /// connected it returns false and leaves the flag alone.
        /// </summary>
        public override bool EnableMeasurementAtVoltageOff()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                MeasurementAtVoltageOffEnabled = true;
                return true;
            }

            return false;
        }

        public override bool DisableMeasurementAtVoltageOff()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                MeasurementAtVoltageOffEnabled = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reading while not connected resets the flag to false, so an earlier enable is lost.
        /// </summary>
        public override (bool, bool) IsMeasurementAtVoltageOffEnabled()
        {
            var success = true;
            if (!ConnectionManager.IsConnectedToTopConDevice())
            {
                success = false;
                MeasurementAtVoltageOffEnabled = false;
            }

            return (success, MeasurementAtVoltageOffEnabled);
        }

        public override (bool, bool) GetVoltageOnStatus()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.IsVoltageOn);
        }

        public override bool SetVoltageOn(bool voltageOn)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.IsVoltageOn = voltageOn;
                return true;
            }

            return false;
        }

        public override (bool Success, DeviceRole Role) GetTopConDeviceRole()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), Model.G5DeviceRole);
        }

        public override bool SetTopConDeviceRole(DeviceRole role)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                Model.G5DeviceRole = role;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string with false when not connected, and never the stored name.
        /// </summary>
        public override (bool, string) GetTopConDeviceName()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return (true, TopConDeviceName);
            }

            return (false, string.Empty);
        }

        public override bool SetTopConDeviceName(string name)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                TopConDeviceName = name;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The product type is always IND. Only Success depends on the connection.
        /// </summary>
        public override (bool, G5ProductTypeEnum) GetTopConProductType()
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return (true, G5ProductTypeEnum.IND);
            }

            return (false, G5ProductTypeEnum.IND);
        }

        /// <summary>
        /// LocalControlled is read and written here and in RequestLocalControl. The request only
        /// takes effect while connected.
        /// </summary>
        public override (bool, bool) IsLocalControlled()
        {
            return (ConnectionManager.IsConnectedToTopConDevice(), LocalControlled);
        }

        public override bool RequestLocalControl(bool requestLocalControl)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                LocalControlled = requestLocalControl;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing is changed here; the result is just the connection state.
        /// </summary>
        public override bool SetTopConHwSimulation()
        {
            return ConnectionManager.IsConnectedToTopConDevice();
        }

        /// <summary>
        /// Only the connection state decides the result.
        /// </summary>
        public override bool AnnounceHmiTempToG5Device(float cpuTemp)
        {
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                return true;
            }

            return false;
        }
    }
}
