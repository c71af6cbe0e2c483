/*
 * Polls a connected device for its error, warning, voltage, license, role, name, state, residual
 * voltage, discharge, output measurement and active interface values through the abstract
 * accessors, writes each into one shared SystemModel and then publishes that model as the stream
 * object. ReadValues overrides the base provider's read hook; each accessor returns a (Success,
 * value) pair, and a failed read stores a fixed fallback and marks the whole read as failed. The
 * same Model also holds HMI firmware update state (in progress flag, percent, info text), which
 * the setter and getter pairs at the end read and write directly, without touching the device. CPU
 * temperature comes from the injected hardware helper, and a demo incident list can be built
 * without any device.
 */
using System;
using System.Collections.Generic;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Enums;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    /// <summary>
    /// Broker with Cyclic read and stream functionalities for system
    /// </summary>
    public abstract class SystemValueBrokerBase : ValueProviderBase, ISystemValueBroker
    {
        /************************ private members **************************/
        //variables
        protected readonly ILogging Log = new LoggingProvider().GetLogger("System");

        /************************ constructor ******************************/
        protected SystemValueBrokerBase(ISystemValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IHmiHwModuleHelper hwModuleHelper, IWebApiSettings settings):
            base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "SystemValueBrokerBase";
            Model = new SystemModel();
            // Starting values before any read: local control on, and every option flag off.
            // Derived classes can change them through the protected setters.
            LocalControlled = true;
            Q1OptionValid = false; //default setting
            Q4OptionValid = false;  //default setting
            QPlusOptionValid = false;
            BatControlOptionValid = false;
            BatSimOptionValid = false;
            CapSimOptionValid = false;
            // Kept private; within this class only GetHmiCpuTemperature uses it.
            HwModuleHelper = hwModuleHelper;
        }

        /************************ properties *******************************/
        protected SystemModel Model { get; }

        protected bool LocalControlled { get; set; }

        protected bool BatSimOptionValid { get; set; }

        protected bool BatControlOptionValid { get; set; }

        protected bool CapSimOptionValid { get; set; }

        protected bool Q1OptionValid { get; set; }

        protected bool Q4OptionValid { get; set; }

        protected bool QPlusOptionValid { get; set; }

        /// <summary>
        /// Injected through the constructor and never reassigned, because the property is get-only.
        /// </summary>
        private IHmiHwModuleHelper HwModuleHelper { get; }

        /************************ abstract methods *************************/
        public abstract (bool Success, bool IsValid) IsTfeOptionValid();

        /// <summary>
        /// Each accessor here that returns a (Success, value) tuple reports whether the device read
        /// worked. When Success is false, ReadValues does not trust the value and stores its own
        /// fallback instead.
        /// </summary>
        public abstract (bool Success, bool IsValid) IsAapOptionValid();

        public abstract (bool Success, bool IsValid) IsSasOptionValid();

        public abstract (bool Success, bool IsValid) IsBaseOptionValid();

        public abstract (bool Success, bool IsValid) IsEtherCatOptionValid();

        public abstract (bool Success, bool IsValid) IsSweepOptionValid();

        /// <summary>
        /// Returns only a bool success flag; no value is read back from the device.
        /// </summary>
        public abstract bool AnnounceHmiTempToG5Device(float cpuTemp);

        public abstract (bool Success, bool IsValid) IsQ1OptionValid();

        public abstract (bool Success, bool IsValid) IsQ4OptionValid();

        public abstract (bool Success, bool IsValid) IsQPlusOptionValid();

        public abstract (bool Success, bool IsValid) IsBatSimOptionValid();

        public abstract (bool Success, bool IsValid) IsBatControlOptionValid();

        public abstract (bool Success, bool IsValid) IsCapSimOptionValid();

        public abstract (bool Success, bool IsValid) IsSCPIOptionValid();

        public abstract (bool Success, bool IsValid) IsEVSEOptionValid();

        public abstract (bool Success, bool IsValid) IsBaseLicenseLightValid();

        public abstract (bool Success, bool IsValid) IsBatControlRtLicenseValid();

        public abstract (bool Success, bool Supported) ActiveInterfaceSupported();

        public abstract (bool Success, bool Owns) OwnsActiveInterface();

        public abstract (bool Success, SystemModel.ActiveInterfaceAccessMode Mode) GetActiveInterfaceAccessMode();

        public abstract (bool Success, ActiveInterfaceInfo Info) GetActiveInterfaceInfo();

        public abstract (bool Success, List<ActiveInterfaceInfo> ConnectedInterfaces) GetConnectedInterfaces();

        /// <summary>
        /// The mode asked for uses the same enum that ReadValues stores in
        /// Model.ActiveInterfaceMode.
        /// </summary>
        public abstract bool RequestActiveInterface(SystemModel.ActiveInterfaceAccessMode mode);

        /// <summary>
        /// Unlike the other readers, this one returns the list directly, with no success flag;
        /// ReadValues does not call it.
        /// </summary>
        public abstract IncidentList ReadIncidents();

        public abstract (bool Success, bool IsSet) GetErrorStatus();

        public abstract bool ClearErrorFlag();

        public abstract bool ResetTopCon();

        public abstract (bool Success, bool IsSet) GetWarningStatus();

        public abstract bool ClearWarningFlag();

        public abstract (bool Success, SystemModel.G5SystemState SystemState) GetTopConSystemState();

        public abstract (bool Success, SystemModel.ResidualVoltageState State) GetResidualVoltageState();

        public abstract (bool Success, float Voltage) GetResidualVoltageLevel();

        public abstract (bool Success, bool IsEnabled) IsDischargeOutputAtVoltageOffEnabled();

        public abstract (bool Success, bool IsActive) IsOutputMeasurementActive();

        public abstract bool EnableMeasurementAtVoltageOff();

        public abstract bool DisableMeasurementAtVoltageOff();

        public abstract (bool Success, bool IsEnabled) IsMeasurementAtVoltageOffEnabled();

        public abstract (bool Success, bool VoltageOn) GetVoltageOnStatus();

        public abstract bool SetVoltageOn(bool voltageOn);

        public abstract (bool Success, SystemModel.DeviceRole Role) GetTopConDeviceRole();

        public abstract bool SetTopConDeviceRole(SystemModel.DeviceRole role);

        public abstract (bool Success, string Name) GetTopConDeviceName();

        public abstract bool SetTopConDeviceName(string name);

        public abstract (bool Success, G5ProductTypeEnum Type) GetTopConProductType();

        public abstract (bool Success, bool IsLocal) IsLocalControlled();

        public abstract bool RequestLocalControl(bool requestLocalControl);

        public abstract bool SetTopConHwSimulation();


        /************************ public methods ***************************/
        protected override bool ReadValues()
        {
            // Starts true, and each failed read below sets it to false. No later step sets it
            // back, so one failed read makes the whole cycle return false, while every other field
            // is still updated.
            bool success = true;

            // The connection state is queried once and cached for the branch choice. The final
            // warning check further down asks ConnectionManager again.
            bool isConnected = IsConnectedToTopConDevice();
            // Written to the model before any device read, so stream consumers can see the
            // connection state even when every read is skipped.
            Model.IsConnectedToG5Device = isConnected;

            if (isConnected)
            {
                //read error state
                (bool success, bool state) praError = GetErrorStatus();

                // This is the pattern every read follows: on success the device value is copied,
                // and on failure a fallback is stored and success is cleared. Here an unreadable
                // error flag shows as "no error".
                if (praError.success)
                {
                    Model.HasError = praError.state;
                }
                else
                {
                    // On failure the stream shows HasError as false, and only the false return
                    // value of ReadValues signals that the flag is unknown.
                    Model.HasError = false;
                    success = false;
                }

                //read warning state
                (bool success, bool state) praWarning = GetWarningStatus();

                if (praWarning.success)
                {
                    Model.HasWarning = praWarning.state;
                }
                else
                {
                    Model.HasWarning = false;
                    success = false;
                }
                
                //read voltage state
                (bool success, bool state) praVoltOn = GetVoltageOnStatus();

                if (praVoltOn.success)
                {
                    Model.IsVoltageOn = praVoltOn.state;
                }
                else
                {
                    Model.IsVoltageOn = false;
                    success = false;
                }
                
                //update if base license is valid
                (bool success, bool isEnabled) baseOptionValid = IsBaseOptionValid();

                if (baseOptionValid.success)
                {
                    // Each license read below follows the same rule: if the read fails, the
                    // license shows as not valid (false), never as valid.
                    Model.IsBaseLicenseValid = baseOptionValid.isEnabled;
                }
                else
                {
                    Model.IsBaseLicenseValid = false;
                    success = false;
                }

                //update if TFE option is valid
                (bool success, bool isEnabled) tfeOptionValid = IsTfeOptionValid();

                if (tfeOptionValid.success)
                {
                    Model.IsTfeLicenseValid = tfeOptionValid.isEnabled;
                }
                else
                {
                    Model.IsTfeLicenseValid = false;
                    success = false;
                }

                //update if AAP option is valid
                (bool success, bool isEnabled) aapOptionValid = IsAapOptionValid();

                if (aapOptionValid.success)
                {
                    Model.IsAapLicenseValid = aapOptionValid.isEnabled;
                }
                else
                {
                    Model.IsAapLicenseValid = false;
                    success = false;
                }

                //update if SAS option is valid
                (bool success, bool isEnabled) sasOptionValid = IsSasOptionValid();

                if (sasOptionValid.success)
                {
                    Model.IsSasLicenseValid = sasOptionValid.isEnabled;
                }
                else
                {
                    Model.IsSasLicenseValid = false;
                    success = false;
                }

                //update if EtherCAT option is valid
                (bool success, bool isEnabled) ethCatOptionValid = IsEtherCatOptionValid();

                if (ethCatOptionValid.success)
                {
                    Model.IsEtherCatLicenseValid = ethCatOptionValid.isEnabled;
                }
                else
                {
                    Model.IsEtherCatLicenseValid = false;
                    success = false;
                }

                //update if Sweep option is valid
                (bool success, bool isEnabled) sweepOptionValid = IsSweepOptionValid();

                if (sweepOptionValid.success)
                {
                    Model.IsSweepLicenseValid = sweepOptionValid.isEnabled;
                }
                else
                {
                    Model.IsSweepLicenseValid = false;
                    success = false;
                }

                //SCPI option
                (bool success, bool isEnabled) scpiOptionEnabled = IsSCPIOptionValid();

                if (scpiOptionEnabled.success)
                {
                    Model.IsSCPILicenseValid = scpiOptionEnabled.isEnabled;
                }
                else
                {
                    Model.IsSCPILicenseValid = false;
                    success = false;
                }

                //EVSE option
                (bool success, bool isEnabled) evseOptionEnabled = IsEVSEOptionValid();

                if (evseOptionEnabled.success)
                {
                    Model.IsEVSELicenseValid = evseOptionEnabled.isEnabled;
                }
                else
                {
                    Model.IsEVSELicenseValid = false;
                    success = false;
                }

                //BaseLight option
                (bool success, bool isEnabled) baseLightOptionEnabled = IsBaseLicenseLightValid();

                if (baseLightOptionEnabled.success)
                {
                    Model.IsBaseLicenseLightValid = baseLightOptionEnabled.isEnabled;
                }
                else
                {
                    Model.IsBaseLicenseLightValid = false;
                    success = false;
                }

                //BatControlRt option
                (bool success, bool isEnabled) batControl = IsBatControlRtLicenseValid();

                if (batControl.success)
                {
                    Model.IsBatControlRTLicenseValid = batControl.isEnabled;
                }
                else
                {
                    Model.IsBatControlRTLicenseValid = false;
                    success = false;
                }

                //read device role
                (bool success, SystemModel.DeviceRole role) bpRole = GetTopConDeviceRole();

                if (bpRole.success)
                {
                    Model.G5DeviceRole = bpRole.role;
                }
                else
                {
                    // If the role can't be read, the stream shows Master, the same as a real
                    // Master role; only the return value tells the two cases apart.
                    Model.G5DeviceRole = SystemModel.DeviceRole.Master;
                    success = false;
                }

                //read device name
                (bool success, string devName) bpName = GetTopConDeviceName();

                if (bpName.success)
                {
                    Model.G5DeviceName = bpName.devName;
                }
                else
                {
                    // An unreadable name becomes an empty string, not null, so consumers can use
                    // the string without a null check.
                    Model.G5DeviceName = string.Empty;
                    success = false;
                }

                //read device state
                (bool success, SystemModel.G5SystemState state) bpState = GetTopConSystemState();

                if (bpState.success)
                {
                    Model.G5DeviceSystemState = bpState.state;
                }
                else
                {
                    // Unlike the bool reads, the enum reads fall back to an explicit Undefined or
                    // Unknown member, so the stream itself shows that the value was not read.
                    Model.G5DeviceSystemState = SystemModel.G5SystemState.Undefined;
                    success = false;
                }

                //read residual voltage state
                (bool success, SystemModel.ResidualVoltageState state) resVolt = GetResidualVoltageState();

                if (resVolt.success)
                {
                    Model.G5ResidualVoltageState = resVolt.state;
                }
                else
                {
                    Model.G5ResidualVoltageState = SystemModel.ResidualVoltageState.Unknown;
                    success = false;
                }

                //read residual voltage level
                (bool success, float level) resVoltLevel = GetResidualVoltageLevel();

                if (resVoltLevel.success)
                {
                    Model.G5ResidualVoltageLevel = resVoltLevel.level;
                }
                else
                {
                    // A failed level read shows as 0 volts, the same as a real reading of zero.
                    Model.G5ResidualVoltageLevel = 0f;
                    success = false;
                }

                //dischare enabled
                (bool success, bool isEnabled) bpDischarge = IsDischargeOutputAtVoltageOffEnabled();

                if (bpDischarge.success)
                {
                    Model.G5DischargeOutputAtVoltageOffEnabled = bpDischarge.isEnabled;
                }
                else
                {
                    Model.G5DischargeOutputAtVoltageOffEnabled = false;
                    success = false;
                }
                
                //output measurement
                (bool success, bool isActive) outputMeasActive = IsOutputMeasurementActive();

                if (outputMeasActive.success)
                {
                    Model.IsOutputMeasurementActive = outputMeasActive.isActive;
                }
                else
                {
                    Model.IsOutputMeasurementActive = false;
                    success = false;
                }

                //check ownership
                (bool success, bool isOwner) iAmActiveInterfaceOwner = OwnsActiveInterface();

                if (iAmActiveInterfaceOwner.success)
                {
                    Model.IsActiveInterfaceOwner = iAmActiveInterfaceOwner.isOwner;
                }
                else
                {
                    Model.IsActiveInterfaceOwner = false;
                    success = false;
                }

                //check active interface access mode
                (bool success, SystemModel.ActiveInterfaceAccessMode mode) praActiveInterfaceMode = GetActiveInterfaceAccessMode();

                if (praActiveInterfaceMode.success)
                {
                    Model.ActiveInterfaceMode = praActiveInterfaceMode.mode;
                }
                else
                {
                    // Unlike the other reads, the failure branch stores whatever mode the accessor
                    // returned, not a fixed fallback, so the stored mode depends on what the
                    // derived class puts in the tuple on failure.
                    Model.ActiveInterfaceMode = praActiveInterfaceMode.mode;
                    success = false;
                }

                //check active interface details
                (bool success, ActiveInterfaceInfo info) praActiveInterfaceInfo = GetActiveInterfaceInfo();

                if (praActiveInterfaceInfo.success)
                {
                    Model.ActiveInterfaceDetails = praActiveInterfaceInfo.info;
                }
                else
                {
                    // Placeholder used when the details can't be read: the Internal id, not
                    // connected, and the name "N/A". It is a new object each time, so the previous
                    // cycle's details are never kept.
                    Model.ActiveInterfaceDetails = new ActiveInterfaceInfo() {InterfaceId = SystemModel.ActiveInterfaceId.Internal, IsConnected = false, Name = "N/A"};
                    success = false;
                }
                
            }
            else
            {
                // Repeats the value already written above. Setting success to false means a
                // disconnected cycle always returns false, even though nothing actually failed.
                Model.IsConnectedToG5Device = false;
                // Logged at debug level only, so regular cycles while disconnected don't fill the
                // log with warnings.
                Log.LogDebug("SystemValueBrokerBase: Reading skipped - not connected.");
                success = false;
            }

            // Warns only if the manager still reports a connection, so a failed cycle caused only
            // by being disconnected stays silent.
            if (!success && ConnectionManager.IsConnectedToTopConDevice())
            {
                Log.LogWarning("SystemValueBrokerBase: At least one Value failed to read.");
            }

            // Published on every path, including failures, so consumers always get the latest
            // model, with fallback values where reads failed.
            StreamObject = Model;
            Log.LogDebug("SystemValueBrokerBase: Updated Streaming Model.");


            return success;
        }

        /// <summary>
        /// Needs no device: it builds the full demo list with both errors and warnings, then sorts
        /// it by time before returning it. The false argument picks the sort direction defined by
        /// IncidentList.
        /// </summary>
        public IncidentList ReadIncidentsExample()
        {
            //generate a list of errors and warnings for demo
            IncidentList list = GenerateExampleList(true, true);

            //provide a sorted version
            list.SortByTime(false);
            return list;
        }

        
        /// <summary>
        /// generates a list of errors and warnings for examples
        /// </summary>
        /// <param name="generateErrors">true if errors should be generated</param>
        /// <param name="generateWarnings">true if warnings should be generated</param>
        /// <returns>generated list</returns>
        protected IncidentList GenerateExampleList(bool generateErrors, bool generateWarnings)
        {
            // A new list on every call, so callers never share or add to an earlier result.
            IncidentList list = new IncidentList();

            //manual generated - only for examples!!!!

            if (generateErrors)
            {
                // Seven errors use numbers 1, 2, 4, 5, 6, 8 and 9, and three warnings use 3, 7 and
                // 10, so when both kinds are generated the numbers cover 1 to 10 without gaps.
                // Timestamps are offsets from the current time; this first one is 12 hours ahead.
                list.Add(new Incident()
                {
                    Board = "DCDC1", Message = "Overtemperature IBGT", Number = 1,
                    Type = Incident.IncidentType.Error, Code = "18.4",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddHours(12))
                });

                // DateTime.Ticks counts 100 ns intervals since year 1 of the local clock and is
                // cast to ulong here without the converter used by every other entry.
                list.Add(new Incident()
                {
                    Board = "DCDC2", Message = "Overtemperature IBGT", Number = 2, Type = Incident.IncidentType.Error,
                    Code = "2.12",
                    Ticks = (ulong)DateTime.Now.AddHours(1).Ticks //another timestamp creation method
                });

                list.Add(new Incident()
                {
                    Board = "DCDC1", Message = "Overcurrent BUCK", Number = 4, Type = Incident.IncidentType.Error,
                    Code = "8.24",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMinutes(22))
                });

                list.Add(new Incident()
                {
                    Board = "DCDC2", Message = "Reserved 1", Number = 5, Type = Incident.IncidentType.Error,
                    Code = "2.24",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMinutes(15))
                });

                list.Add(new Incident()
                {
                    Board = "DCDC1", Message = "Reserved 2", Number = 6, Type = Incident.IncidentType.Error,
                    Code = "1.44",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMinutes(1))
                });

                // The offsets of 33 ms and 22 ms (next entry) put these two errors almost at the
                // current time, so their order after sorting depends on these small differences.
                list.Add(new Incident()
                {
                    Board = "DCDC1", Message = "Reserved 4", Number = 8, Type = Incident.IncidentType.Error,
                    Code = "3.24",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMilliseconds(33))
                });

                list.Add(new Incident()
                {
                    Board = "CTR", Message = "Reserved 5", Number = 9, Type = Incident.IncidentType.Error,
                    Code = "12.54",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMilliseconds(22))
                });
            }

            // Warnings are independent of errors; passing false for both gives an empty list.
            if (generateWarnings)
            {
                list.Add(new Incident()
                {
                    Board = "CTR", Message = "Simulation License expired", Number = 3,
                    Type = Incident.IncidentType.Warning, Code = "13.0",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddMinutes(22))
                });

                list.Add(new Incident()
                {
                    Board = "DCDC2", Message = "Reserved 3", Number = 7, Type = Incident.IncidentType.Warning,
                    Code = "5.33",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now.AddSeconds(20))
                });

                // Uses the current time with no offset; the other warnings are 22 minutes and 20
                // seconds ahead.
                list.Add(new Incident()
                {
                    Board = "DCDC1", Message = "Reserved 6", Number = 10, Type = Incident.IncidentType.Warning,
                    Code = "15.21",
                    Ticks = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now)
                });
            }

            // Returned unsorted; only ReadIncidentsExample sorts the list.
            return list;
        }


        /// <summary>
        /// returns whether a firmware update is still ongoing and should be aborted - loads it from the model
        /// </summary>
        /// <returns>True and True if one is still ongoing. True and false otherwise</returns>
        public (bool Success, bool IsSet) IsFwUpdateOngoing()
        {
            // Always reports success, because it only reads the model field and never calls the
            // device.
            return (true, Model.IsHmiFwUpdateInProgress);
        }


        /// <summary>
        /// sets if a firmware update is still running - updates the model with the object
        /// </summary>
        /// <returns>True</returns>
        public bool SetIsFwUpdateOngoing(bool fwUpdateOngoing)
        {
            // Only updates the model; the next published stream object carries the new value,
            // since ReadValues publishes this same Model instance.
            Model.IsHmiFwUpdateInProgress = fwUpdateOngoing;
            return true;
        }


        /// <summary>
        /// returns the current progress of the update file update
        /// </summary>
        /// <returns>true and a value between 0 and 100 representing the progress</returns>
        public (bool Success, int Progress) GetFwUpdateProgress()
        {
            // Guard that returns (false, 0) when there is no model, instead of throwing on access.
            if (Model == null)
            {
                Log.LogError("SystemValueBrokerBase: Model is null");
                return (false, 0);
            }


            // Logged at info level on every call, so frequent polling of the progress shows up in
            // the log each time.
            Log.LogInfo($"SystemValueBrokerBase: Will Return Update Precent of {Model.HmiFwUpdatePercent}");
            return (true, Model.HmiFwUpdatePercent);
        }


        /// <summary>
        /// sets the current progress of the update file update
        /// </summary>
        /// <returns>true</returns>
        public bool SetFwUpdateProgress(int progress)
        {
            // Stored exactly as given; nothing here limits the value to 0 to 100, so callers must
            // keep it in range themselves.
            Model.HmiFwUpdatePercent = progress;
            return true;
        }


        /// <summary>
        /// returns the current info about the firmware update
        /// </summary>
        /// <returns>true and the detail info - empty string if there is no info</returns>
        public (bool Success, string Info) GetFwUpdateInfo()
        {
            // Always reports success and returns the text last stored by SetFwUpdateInfo.
            return (true, Model.HmiFwUpdateInfo);
        }


        /// <summary>
        /// sets the current info about the firmware update
        /// </summary>
        /// <returns>succes</returns>
        public bool SetFwUpdateInfo(string detailInfo)
        {
            // No check on the text; it is stored as given and shared through the same Model that
            // the stream publishes.
            Model.HmiFwUpdateInfo = detailInfo;
            return true;
        }

        /// <summary>
        /// Gets the HMI module CPU temperature
        /// </summary>
        /// <returns>Tuple with result true if successful, false otherwise, CPU temperature and error</returns>
        public (bool Success, float CpuTemperature) GetHmiCpuTemperature()
        {
            // Passes the call straight on; both the success flag and the temperature come from the
            // hardware helper, not from the device or the model.
            return HwModuleHelper.GetCpuTemperature();
        }
    }
}
