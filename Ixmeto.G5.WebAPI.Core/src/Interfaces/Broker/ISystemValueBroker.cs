using Ixmeto.G5.WebAPI.Core.Models;
using static Ixmeto.G5.WebAPI.Core.Models.SystemModel;
using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Enums;
using System.Collections.Generic;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker
{
    /// <summary>
    /// Interface for the system value broker. 
    /// As a value provider and periodic task is is used as member of the value provider list.
    /// </summary>
    public interface ISystemValueBroker : IValueProvider, IPeriodicTask
    {

        // Full options ...

        /// <summary>
        /// Checks if the q1 option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsQ1OptionValid();

        /// <summary>
        /// Checks if the q4 option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsQ4OptionValid();

        /// <summary>
        /// Checks if the qplus option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsQPlusOptionValid();

        /// <summary>
        /// Checks if the battsim option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsBatSimOptionValid();

        /// <summary>
        /// Checks if the batcontrol option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsBatControlOptionValid();

        /// <summary>
        /// Checks if the capsim option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsCapSimOptionValid();

        /// <summary>
        /// Checks if the tfe option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsTfeOptionValid();

        /// <summary>
        /// Checks if the aap option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsAapOptionValid();

        /// <summary>
        /// Checks if the sas option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsSasOptionValid();

        /// <summary>
        /// Checks if the base option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsBaseOptionValid();

        /// <summary>
        /// Checks if the ethercat option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsEtherCatOptionValid();

        /// <summary>
        /// Checks if the sweep option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsSweepOptionValid();

        /// <summary>
        /// Checks if the scpi option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsSCPIOptionValid();

        /// <summary>
        /// Checks if the evse option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsEVSEOptionValid();

        // Options User Only / Signals licence

        /// <summary>
        /// Checks if the base license light option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsBaseLicenseLightValid();

        /// <summary>
        /// Checks if the battery control rt license option is valid
        /// </summary>
        /// <returns>tuple with success and if the option is valid</returns>
        (bool Success, bool IsValid) IsBatControlRtLicenseValid();

        /// <summary>
        /// Checks if the active interface mode is supported
        /// </summary>
        /// <returns>tuple with success and if the active interface mode is supported</returns>
        (bool Success, bool Supported) ActiveInterfaceSupported();

        /// <summary>
        /// Checks if The webapi owns the active interface
        /// </summary>
        /// <returns>tuple with success and if the webapi owns the acive inteface</returns>
        (bool Success, bool Owns) OwnsActiveInterface();

        /// <summary>
        /// Gets the actual access mode of the acitve interface
        /// </summary>
        /// <returns>tuple with success and the active interface mode <see cref="Models.SystemModel.ActiveInterfaceAccessMode"/></returns>
        (bool Success, ActiveInterfaceAccessMode Mode) GetActiveInterfaceAccessMode();

        /// <summary>
        /// Gets info information about the active interface
        /// </summary>
        /// <returns>tuple with success and the info of the active interface <see cref="Models.ActiveInterfaceInfo"/></returns>
        (bool Success, ActiveInterfaceInfo Info) GetActiveInterfaceInfo();

        /// <summary>
        /// Gets a list of connected interfaces
        /// </summary>
        (bool Success, List<ActiveInterfaceInfo> ConnectedInterfaces) GetConnectedInterfaces();

        /// <summary>
        /// Request the active inteface
        /// </summary>
        /// <param name="mode">access mode <see cref="Models.SystemModel.ActiveInterfaceAccessMode"/></param>
        /// <returns>bool</returns>
        bool RequestActiveInterface(ActiveInterfaceAccessMode mode);

        /// <summary>
        /// Reads an incidents example of topcon
        /// </summary>
        /// <returns>An incident list example</returns>
        IncidentList ReadIncidentsExample();

        /// <summary>
        /// Reads all incidents of topcon
        /// </summary>
        /// <returns>An incident list</returns>
        IncidentList ReadIncidents();

        /// <summary>
        /// Gets the error status
        /// </summary>
        (bool Success, bool IsSet) GetErrorStatus();

        /// <summary>
        /// Clears the error flag
        /// </summary>
        bool ClearErrorFlag();

        /// <summary>
        /// TopCon will be reinitialized to set all parameters to
        /// factory default states
        /// No communication interface will be available for 
        /// </summary>
        bool ResetTopCon();

        /// <summary>
        /// Gets the warninge satus
        /// </summary>
        /// <returns>tuple with success and warning status</returns>
        (bool Success, bool IsSet) GetWarningStatus();

        /// <summary>
        /// Clears the warning flag
        /// <returns>bool</returns>
        /// </summary>
        bool ClearWarningFlag();

        /// <summary>
        /// Gets the actual topcon system state
        /// </summary>
        /// <returns>tuple with success and topcon system state <see cref="G5SystemState"/></returns>
        (bool Success, G5SystemState SystemState) GetTopConSystemState();

        /// <summary>
        /// Gets the actual residual voltage state
        /// </summary>
        /// <returns>tuple with success and residual voltage state <see cref="Models.SystemModel.ResidualVoltageState"/></returns>
        (bool Success, ResidualVoltageState State) GetResidualVoltageState();

        /// <summary>
        /// Gets the actual residual voltage level
        /// </summary>
        /// <returns>tuple with success and residual voltage level</returns>
        (bool Success, float Voltage) GetResidualVoltageLevel();

        /// <summary>
        /// Gets if the output is discharged at voltage off
        /// </summary>
        /// <returns>tuple with success and discharging status</returns>
        (bool Success, bool IsEnabled) IsDischargeOutputAtVoltageOffEnabled();

        /// <summary>
        /// Gets if the topcon output measurement is active
        /// </summary>
        /// <returns>tuple with success and output measurement status</returns>
        (bool Success, bool IsActive) IsOutputMeasurementActive();

        /// <summary>
        /// Enables measurement at voltage off
        /// </summary>
        /// <returns>bool</returns>
        bool EnableMeasurementAtVoltageOff();

        /// <summary>
        /// Disables measurement at voltage off
        /// </summary>
        /// <returns>bool</returns>
        bool DisableMeasurementAtVoltageOff();

        /// <summary>
        /// Gets the measurement at voltage off status
        /// </summary>
        /// <returns>tuple with success and output measurement status</returns>
        (bool Success, bool IsEnabled) IsMeasurementAtVoltageOffEnabled();

        /// <summary>
        /// Gets the voltage status
        /// </summary>
        /// <returns>tuple with success and voltage status</returns>
        (bool Success, bool VoltageOn) GetVoltageOnStatus();

        /// <summary>
        /// Sets the voltage status
        /// </summary>
        /// <returns>bool</returns>
        bool SetVoltageOn(bool voltageOn);

        /// <summary>
        /// Gets the device role <see cref="DeviceRole"/>
        /// </summary>
        /// <returns>The device role</returns>
        (bool Success, DeviceRole Role) GetTopConDeviceRole();

        /// <summary>
        /// Sets the topcon device role <see cref="DeviceRole"/>
        /// </summary>
        /// <returns>bool Success</returns>
        bool SetTopConDeviceRole(DeviceRole role);

        /// <summary>
        /// Gets the device name of the device
        /// </summary>
        /// <returns>tuple with success and device name</returns>
        (bool Success, string Name) GetTopConDeviceName();

        /// <summary>
        /// Sets the device name of the device
        /// </summary>
        /// <returns>bool</returns>
        bool SetTopConDeviceName(string name);

        /// <summary>
        /// Gets the device type of topcon
        /// </summary>
        /// <returns>tuple with success and device type</returns>
        (bool Success, G5ProductTypeEnum Type) GetTopConProductType();

        /// <summary>
        /// Gets if the device is local controled
        /// </summary>
        /// <returns>tuple with success and device local controlled status</returns>
        (bool Success, bool IsLocal) IsLocalControlled();

        /// <summary>
        /// Requests local control of the device
        /// </summary>
        /// <param name="requestLocalControl">request local control</param>
        /// <returns>bool</returns>
        bool RequestLocalControl(bool requestLocalControl);

        /// <summary>
        /// Gets the actual topcon firmware update status
        /// </summary>
        /// <returns>tuple with success and topcon firmware update status</returns>
        (bool Success, bool IsSet) IsFwUpdateOngoing();

        /// <summary>
        /// Sets the topcon firmware update
        /// </summary>
        /// <returns>bool</returns>
        bool SetIsFwUpdateOngoing(bool fwUpdateOngoing);

        /// <summary>
        /// Gets topcon firmware update progress
        /// </summary>
        /// <returns>tuple with success and topcon firmware update progress</returns>
        (bool Success, int Progress) GetFwUpdateProgress();

        /// <summary>
        /// Sets the topcon firmware update progress
        /// </summary>
        /// <returns>bool</returns>
        bool SetFwUpdateProgress(int progress);

        /// <summary>
        /// Gets the topcon firmware update info
        /// </summary>
        /// <returns>tuple with success and topcon firmware update info</returns>
        (bool Success, string Info) GetFwUpdateInfo();

        /// <summary>
        /// Sets the topcon firmware update info
        /// </summary>
        /// <returns>bool</returns>
        bool SetFwUpdateInfo(string detailInfo);

        /// <summary>
        /// Sets the topcon device hw simulation
        /// </summary>
        /// <returns>bool</returns>
        bool SetTopConHwSimulation();

        /// <summary>
        /// Gets the cpu temperature
        /// </summary>
        /// <returns>tuple with success and the cpu temperature</returns>
        (bool Success, float CpuTemperature) GetHmiCpuTemperature();

        /// <summary>
        /// Sets the hmi temperature
        /// </summary>
        /// <returns>bool</returns>
        bool AnnounceHmiTempToG5Device(float cpuTemp);    
    }
}
