using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// General information about the G5 system
    /// </summary>
    [Description("General information about the G5 system")]
    public class SystemModel
    {
        /// <summary>
        /// Tells if the system is internally connected to a G5.Device module.
        /// </summary>
        [JsonProperty("IsConnectedToG5Device")]
        [Description("Information about whether the G5.HMI is internally connected to a G5 device.")]
        public bool IsConnectedToG5Device { get; set; }

        /// <summary>
        /// Has device error(s).
        /// </summary>
        [JsonProperty("HasError")]
        [Description("Error status of the G5 device.\nTrue: the G5 device has at least one error.\nFalse: there is currently no error pending.")]
        public bool HasError { get; set; }

        /// <summary>
        /// Has device warning(s).
        /// </summary>
        [JsonProperty("HasWarning")]
        [Description("Warning status of the G5 device.\nTrue: the G5 device has at least one warning.\nFalse: there is currently no warning pending.")]
        public bool HasWarning { get; set; }

        /// <summary>
        /// Output voltage state
        /// </summary>
        [JsonProperty("IsVoltageOn")]
        [Description("Voltage status of the G5 device.\nTrue: the G5 device output is 'On', e.g. there is voltage.\nFalse: the G5 device has no voltage on its output contacts.")]
        public bool IsVoltageOn { get; set; }

        /// <summary>
        /// Role of the G5 device
        /// </summary>
        [JsonProperty("G5DeviceRole")]
        [Description("Configured role of the G5 device.")]
        public DeviceRole G5DeviceRole { get; set; }

        /// <summary>
        /// Defines the user defined name of the G5 device
        /// </summary>
        [JsonProperty("G5DeviceName")]
        [Description("Userdefined name of the G5 device.")]
        public string G5DeviceName { get; set; }

        /// <summary>
        /// Represents the system state of the G5 device
        /// </summary>
        [JsonProperty("G5DeviceSystemState")]
        [Description("State of the G5 device.")]
        public G5SystemState G5DeviceSystemState { get; set; }

        /// <summary>
        /// Indicates if the device output voltage is higher than 'residual voltage level'
        /// </summary>
        [JsonProperty("G5ResidualVoltageState")]
        [Description("Indicates if the device output voltage is higher than 'residual voltage level' ")]
        public ResidualVoltageState G5ResidualVoltageState { get; set; }

        /// <summary>
        /// if actual device output voltage is higher than 'residual voltage level', the device will indicate 'residual voltage present'
        /// </summary>
        [JsonProperty("G5ResidualVoltageLevel")]
        [Description("if actual device output voltage is above this level, the device will indicate 'residual voltage present'")]
        public float G5ResidualVoltageLevel { get; set; }

        /// <summary>
        /// Discharge dc output and DAB load at voltage off
        /// </summary>
        [JsonProperty("G5DischargeOutputAtVoltageOffEnabled")]
        [Description("Discharge dc output and DAB load at voltage off")]
        public bool G5DischargeOutputAtVoltageOffEnabled { get; set; }

        /// <summary>
        /// Tells if the device performs output voltage measurement after voltage off and while in idle state.
        /// </summary>
        [JsonProperty("IsOutputMeasurementActive")]
        [Description("Information about whether output measurement at voltage off is active or not.")]
        public bool IsOutputMeasurementActive { get; set; }

        /// <summary>
        /// True when HMI update is in progress
        /// </summary>
        [JsonProperty("IsHmiFwUpdateInProgress")]
        [Description("Tells if currently a HMI firmware update is ongoing.")]
        public bool IsHmiFwUpdateInProgress { get; set; }

        /// <summary>
        /// Value between 0-100 of HMI update in percentage
        /// </summary>
        [JsonProperty("HmiFwUpdatePercent")]
        [Description("Shows the progress of an ongoing HMI firmware update.")]
        public int HmiFwUpdatePercent { get; set; }

        /// <summary>
        /// String with additional info about the HMI update.
        /// </summary>
        [JsonProperty("HmiFwUpdateInfo")]
        [Description("Shows detailed information about an ongoing HMI firmware update.")]
        public string HmiFwUpdateInfo { get; set; }

        /// <summary>
        /// Configuration information if base license is valid.
        /// </summary>
        [JsonProperty("IsBaseLicenseValid")]
        [Description("Tells if the base license is valid.")]
        public bool IsBaseLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the TFE license is valid.
        /// </summary>
        [JsonProperty("IsTfeLicenseValid")]
        [Description("Tells if the TFE license is valid.")]
        public bool IsTfeLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the AAP license is valid.
        /// </summary>
        [JsonProperty("IsAapLicenseValid")]
        [Description("Tells if the AAP license is valid.")]
        public bool IsAapLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the SasControl license is valid.
        /// </summary>
        [JsonProperty("IsSasLicenseValid")]
        [Description("Tells if the SasControl license is valid.")]
        public bool IsSasLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the Ethercat license is valid.
        /// </summary>
        [JsonProperty("IsEtherCatLicenseValid")]
        [Description("Tells if the Ethercat license is valid.")]
        public bool IsEtherCatLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the FuncGen Sweep license is valid.
        /// </summary>
        [JsonProperty("IsSweepLicenseValid")]
        [Description("Tells if the FuncGen Sweep license is valid.")]
        public bool IsSweepLicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the SCPI license is valid.
        /// </summary>
        [JsonProperty("IsSCPILicenseValid")]
        [Description("Tells if the SCPI license is valid.")]
        public bool IsSCPILicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the EV Charging license is valid.
        /// </summary>
        [JsonProperty("IsEVSELicenseValid")]
        [Description("Tells if the EV Charging license is valid.")]
        public bool IsEVSELicenseValid { get; set; }

        /// <summary>
        /// Configuration information if the Base License Light is valid.
        /// </summary>
        [JsonProperty("IsBaseLicenseLightValid")]
        [Description("Tells if the Base License Light is valid.")]
        public bool IsBaseLicenseLightValid { get; set; }

        /// <summary>
        /// Configuration information if the BatControl RT License is valid.
        /// </summary>
        [JsonProperty("IsBatControlRTLicenseValid")]
        [Description("Tells if the BatControl RT License is valid.")]
        public bool IsBatControlRTLicenseValid { get; set; }

        /// <summary>
        /// HMI Or Rcu Iis current owner of the active interface
        /// </summary>
        [JsonProperty("IsActiveInterfaceOwner")]
        [Description("Information if the HMI / RCU is the owner of the active interface")]
        public bool IsActiveInterfaceOwner { get; set; }

        /// <summary>
        /// Fetch the configured active interface mode
        /// </summary>
        [JsonProperty("ActiveInterfaceMode")]
        [Description("Shows how the access to the G5 device is configured.")]
        public ActiveInterfaceAccessMode ActiveInterfaceMode { get; set; }

        /// <summary>
        /// Details about the current active interface
        /// </summary>
        [JsonProperty("ActiveInterfaceDetails")]
        [Description("Details about the current active interface")]
        public ActiveInterfaceInfo ActiveInterfaceDetails { get; set; }


        /// <summary>
        /// Every new instance runs the same reset, so a fresh model and a reset one always report
        /// the same state.
        /// </summary>
        public SystemModel()
        {
            // No licence, error or connection flag is left to the language defaults, because the
            // reset below sets each one on purpose.
            SetDefaultValues();            
        }

        /// <summary>
        /// Can be called again to return a model to its disconnected state. G5DeviceName,
        /// G5ResidualVoltageLevel and IsHmiFwUpdateInProgress's related values outside this list
        /// keep their last values.
        /// </summary>
        public void SetDefaultValues()
        {
            // A new or reset model reports no connection, so a client does not act on stale device
            // data.
            IsConnectedToG5Device               = false;
            IsVoltageOn                         = false;
            // Master is value 0, so this matches the enum default; it is still set explicitly so
            // the reset stays complete.
            G5DeviceRole                        = DeviceRole.Master;

            IsHmiFwUpdateInProgress             = false;
            HmiFwUpdatePercent                  = 0;
            // An empty string is used rather than null, so clients can read the update info
            // without a null check.
            HmiFwUpdateInfo                     = string.Empty;
            
            // All licences start invalid, so no licensed feature is reported as available until
            // the device confirms it.
            IsBaseLicenseValid                  = false;
            IsTfeLicenseValid                   = false;
            IsAapLicenseValid                   = false;
            IsSasLicenseValid                   = false;
            IsEtherCatLicenseValid              = false;
            IsSweepLicenseValid                 = false;
            IsSCPILicenseValid                  = false;
            IsEVSELicenseValid                  = false;
            IsBaseLicenseLightValid             = false;
            IsBatControlRTLicenseValid          = false;
            // Undefined is value 0 and reads as "could not query data from device", which fits a
            // model with no connection yet.
            G5DeviceSystemState                 = G5SystemState.Undefined;
            // Unknown is -1, not the enum default 0. Leaving it unset would wrongly report
            // LevelNotExceeded.
            G5ResidualVoltageState              = ResidualVoltageState.Unknown;
            // Discharge at voltage off and output measurement both default to true, unlike the
            // other flags, which default to false.
            G5DischargeOutputAtVoltageOffEnabled= true;
            HasError                            = false;
            HasWarning                          = false;
            // The shown residual voltage level is not reset here, so it keeps whatever value it
            // held before.
            IsOutputMeasurementActive           = true;
            IsActiveInterfaceOwner              = false;           
            // Multi is 3, and ActiveInterfaceAccessMode has no member for 0, so an unset value
            // would match no defined mode.
            ActiveInterfaceMode                 = ActiveInterfaceAccessMode.Multi;
            // A new info object is created on every reset, so a reset never changes an instance a
            // caller may still hold. Internal is value 0, and "N/A" marks that no real interface
            // is known.
            ActiveInterfaceDetails              = new ActiveInterfaceInfo { InterfaceId = ActiveInterfaceId.Internal, IsConnected = false, Name = "N/A"};
        }
        #region enums
        /// <summary>
        /// Describes the configured role of the G5 device.
        /// </summary>
        [Description("Describes the configured role of the G5 device.")]
        public enum DeviceRole : int
        {
            /// <summary>
            /// G5 device is configured as master
            /// </summary>
            [Description("G5 device is configured as master.")]
            Master = 0,

            /// <summary>
            /// G5 device is configured as slave
            /// </summary>
            [Description("G5 device is configured as slave.")]
            Slave = 1
        }

        /// <summary>
        /// Describes the actual state of the G5 device.
        /// </summary>
        [Description("Describes the actual state of the G5 device.")]
        public enum G5SystemState : int
        {
            /// <summary>
            /// Represents an undefined state
            /// </summary>
            [Description("Could not query data from device")]
            Undefined = 0,

            /// <summary>
            /// Represents the power up state
            /// </summary>
            [Description("Device is up and running")]
            PowerUp = 1,

            /// <summary>
            /// Represents the not ready state
            /// </summary>
            [Description("Device is not ready to voltage on. Check the errors.")]
            NotReady = 2,

            /// <summary>
            /// Represents the ready state
            /// </summary>
            [Description("Device is ready to voltage on.")]
            Ready = 3,

            /// <summary>
            /// Represents the voltage on prepare state
            /// </summary>
            [Description("Device is about to voltage on.")]
            VoltageOnPrepare = 4,

            /// <summary>
            /// Represents the voltage on state
            /// </summary>
            [Description("Voltage output is active")]
            VoltageOn = 5,

            /// <summary>
            /// Represents the voltage on leave state
            /// </summary>
            [Description("Device about to leave the voltage on state.")]
            VoltageOnLeave = 6,


            /// <summary>
            /// Represents the voltage test state
            /// </summary>
            [Description("Not for customer use.")]
            Test = 7,

            /// <summary>
            /// Represents the firmware update state
            /// </summary>
            [Description("Fw update is in progress.")]
            FirmwareUpdate = 8,
        }

        /// <summary>
        /// Indicates if the device output voltage is higher than 'residual voltage level'.
        /// </summary>
        [Description("Indicates if the device output voltage is higher than 'residual voltage level'.")]
        public enum ResidualVoltageState : int
        {

            /// <summary>
            /// Represents an undefined state
            /// </summary>
            [Description("Could not query data from device or device measurement is turned off")]
            Unknown = -1,

            /// <summary>
            /// Residual voltage level is not exceeded
            /// </summary>
            [Description("Residual voltage level is not exceeded")]
            LevelNotExceeded = 0,

            /// <summary>
            /// Residual voltage level is exceeded
            /// </summary>
            [Description("Residual voltage level is exceeded")]
            LevelExceeded = 1,
        }

        /// <summary>
        /// Defines the different access modes that are possible.
        /// </summary>
        [Description("Defines the different access modes that are possible.")]
        public enum ActiveInterfaceAccessMode : int
        {

            /// <summary>
            /// Only one interface is active
            /// </summary>
            [Description("Only one interface is active.")]
            Single = 1,

            /// <summary>
            /// Only one interface is active.
            /// </summary>
            [Description("Only one interface is active. Active interface cannot be taken.")]
            Locked = 2,

            /// <summary>
            /// Any interface is active
            /// </summary>
            [Description("Any interface is active.")]
            Multi = 3,

        }

        /// <summary>
        /// Clients that control the G5 device
        /// </summary>
        [Description("Clients that control the G5 device.")]
        public enum ActiveInterfaceId : int
        {
            /// <summary>
            /// -1 stays outside the 0-13 range of real interfaces, so it cannot collide with a
            /// defined client.
            /// </summary>
            [Description("Invalid")]
            Invalid         = -1,

            /// <summary>
            /// Internal is 0 and is the default used in SetDefaultValues.
            /// </summary>
            [Description("Internal")]
            Internal        = 0,

            /// <summary>
            /// The numbers here go out as the JSON value, so renumbering breaks clients that stored
            /// or compare them.
            /// </summary>
            [Description("Analog")]
            Analog          = 1,

            [Description("USB")]
            Usb             = 2,

            /// <summary>
            /// The member name and its description use different numbering schemes. Keep each as it
            /// stands.
            /// </summary>
            [Description("Ethernet 2000")]
            Ethernet_1      = 3,

            /// <summary>
            /// Each Ethernet entry is one higher than the last, both in value and in the number in
            /// its description.
            /// </summary>
            [Description("Ethernet 2001")]
            Ethernet_2      = 4,

            [Description("Ethernet 2002")]
            Ethernet_3      = 5,

            [Description("Ethernet 2003")]
            Ethernet_4      = 6,

            [Description("Ethernet 2004")]
            Ethernet_5      = 7,

            /// <summary>
            /// The HMI entries carry on the value sequence from 8, and their descriptions start a
            /// separate numbering.
            /// </summary>
            [Description("HMI 2010")]
            Hmi_1           = 8,

            [Description("HMI 2011")]
            Hmi_2           = 9,

            [Description("HMI 2012")]
            Hmi_3           = 10,

            /// <summary>
            /// The RCU gets its own value after the HMI entries.
            /// </summary>
            [Description("RCU 2013")]
            Rcu             = 11,

            /// <summary>
            /// CAN MP and EtherCat come last, at 12 and 13.
            /// </summary>
            [Description("CAN MP")]
            CanMp           = 12,

            [Description("Ethercat")]
            EtherCat        = 13,
        }

        #endregion
    }
}
