using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.ApplicationLogic.AvailabilityInformation;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// This class represents a G5 system with one or more devices.
    /// </summary>
    /// <typeparam name="TDevice">The type of the <see cref="Devices.Device"/> the system</typeparam>
    /// <typeparam name="TControllerBoard">The type of the <see cref="Boards.ControllerBoard"/> the system</typeparam>
    /// <typeparam name="TConverterBoard">The type of the <see cref="Boards.ConverterBoard"/> the system</typeparam>
    public abstract class G5SystemBase<TDevice, TControllerBoard, TConverterBoard> : ApiBase
        where TDevice : DeviceBase<TControllerBoard, TConverterBoard>
        where TControllerBoard : ControllerBoard
        where TConverterBoard : ConverterBoard
    {
        private ReferenceValues _referenceValues;

        private ActualSystemValues _actualValues;

        private SystemCommands _topConSystemCommands;

        private DataExchange _dataExchange;

        private FunctionGenerator _functionGenerator;

        private SolarArraySimulation _solarArraySimulation;

        private BatteryControl _batteryControl;

        private SystemCharacteristics _systemCharacteristics;

        private UserLevelManagement _userLevelManagement;

        private OutputMeasurement _outputMeasurement;

        private LoadProtection _loadProtection;

        private SystemState _systemState;

        private Sensing _sensing;

        private EthernetConfiguration _ethernetConfiguration;

        private SystemInformation _systemInformation;

        private LicenseInformation _licenseInformation;

        private OutputControl _outputControl;

        private Safety _safety;

        private ReferenceValueSource _referenceValueSource;

        private AvailabilityInformationService AvailabilityInformationService { get; set; }

        private SystemReversePolarityProtection _systemReversePolarityProtection;

        private ParameterSetConfiguration _parameterSetConfiguration;

        private ActiveInterface _activeInterface;

        [Obsolete("For internal usage only.")]
        public UserLevelManagement GetUserLevelManagement()
        {
            // This is created lazily and only while connected. Before Connect, or after
            // Disconnect, it returns null.
            if (this._userLevelManagement == null && this.Initialized)
            {
                this._userLevelManagement = new UserLevelManagement(this.SystemMediator, this.Logger, this.CallerId);
            }

            return this._userLevelManagement;
        }

        /// <summary>
        /// Passes when either the full base license or the light base license is valid. With no
        /// license information (not connected, or no licensing manager) the check is skipped and
        /// nothing is thrown.
        /// </summary>
        protected internal void ValidateBaseLicenseAvailable()
        {
            if (this._licenseInformation != null)
            {
                if (!this._licenseInformation.IsBaseLicenseValid() && !this._licenseInformation.IsBaseLicenseLightValid())
                {
                    throw new LicensingException("Base license is not valid.");
                }
            }
        }

        /// <summary>
        /// Quadrant licenses are checked only when license information exists; otherwise every mode
        /// is allowed. Modes not listed in the switch are never checked.
        /// </summary>
        protected internal void ValidateQuadrantLicenseAvailable(QuadrantMode quadrantMode)
        {
            if (this._licenseInformation == null)
            {
                return;
            }

            // Q1 needs either the Q1 or the QPlus license. Q4 needs the Q4 license alone.
            switch (quadrantMode)
            {
                case QuadrantMode.Q1:
                    if (!this._licenseInformation.IsQ1LicenseValid() && !this._licenseInformation.IsQPlusLicenseValid())
                    {
                        throw new LicensingException("No valid license for Q1 quadrant mode.");
                    }

                    break;

                case QuadrantMode.Q4:
                    // This goes through the getter rather than the field. The field was already
                    // checked to be non-null above, so the getter returns the same cached
                    // instance.
                    if (!this.GetLicenseInformation().IsQ4LicenseValid())
                    {
                        throw new LicensingException("No valid license for Q4 quadrant mode.");
                    }

                    break;

                // Bidirectional mode passes when Q4 is valid, or when both Q1 and QPlus are valid.
                // The condition reduces to "not Q4 and (not Q1 or not QPlus)". For example, Q1
                // alone with no Q4 and no QPlus throws, while Q4 alone passes.
                case QuadrantMode.Bidirectional:
                    if ((!this._licenseInformation.IsQ4LicenseValid() && !this._licenseInformation.IsQ1LicenseValid()) ||
                        (!this._licenseInformation.IsQ4LicenseValid() && !this._licenseInformation.IsQPlusLicenseValid()))
                    {
                        throw new LicensingException("No valid license for Bidirectional quadrant mode.");
                    }

                    break;
            }
        }

        /// <summary>
        /// Connects to a device over a serial interface with default timeout value.
        /// </summary>
        /// <param name="comPortNumber">The COM port number</param>
        /// <param name="baudRate">The baud rate of the COM port</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(int comPortNumber, int baudRate)
        {
            // Only the port number is validated. Baud rate and timeout are passed to the mediator
            // unchecked.
            if (comPortNumber <= 0)
            {
                throw this.LogException(new ArgumentException("Invalid port number. Port number must be greater than 0.",
                    nameof(comPortNumber)));
            }

            // Any failure from the mediator comes back logged and wrapped, not as the original
            // exception type. A plain false return means the connection was not established.
            try
            {
                return this.SystemMediator.Connect(comPortNumber, baudRate);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Connects to a device over a serial interface.
        /// </summary>
        /// <param name="comPortNumber">The COM port number</param>
        /// <param name="baudRate">The baud rate of the COM port</param>
        /// <param name="timeout">The timoeut for the low level communication</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(int comPortNumber, int baudRate, int timeout)
        {
            if (comPortNumber <= 0)
            {
                throw this.LogException(new ArgumentException("Invalid port number. Port number must be greater than 0.",
                    nameof(comPortNumber)));
            }

            try
            {
                return this.SystemMediator.Connect(comPortNumber, baudRate, timeout);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Connects to a device over ethernet.
        /// </summary>
        /// <param name="targetIpAddress">The IP address of the target system, eg: "192.168.0.5"</param>
        /// <param name="targetPortNumber">The port number of the target system</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(string targetIpAddress, ushort targetPortNumber)
        {
            // Null is reported with ArgumentNullException and an unparsable address with
            // ArgumentException. Both are logged before they are thrown.
            if (targetIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(targetIpAddress), "Invalid IpAddress."));
            }
            // Only the format is checked here. Whether the host can actually be reached is decided
            // by the mediator.
            if (IPAddress.TryParse(targetIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(targetIpAddress)));
            }

            try
            {
                return this.SystemMediator.Connect(targetIpAddress, targetPortNumber);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Connects to a device over ethernet.
        /// </summary>
        /// <param name="targetIpAddress">The IP address of the target system, eg: "192.168.0.5"</param>
        /// <param name="targetPortNumber">The port number of the target system</param>
        /// <param name="timeout">The timoeut for the low level communication</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(string targetIpAddress, ushort targetPortNumber, int timeout)
        {
            if (targetIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(targetIpAddress), "Invalid IpAddress."));
            }
            if (IPAddress.TryParse(targetIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(targetIpAddress)));
            }

            try
            {
                return this.SystemMediator.Connect(targetIpAddress, targetPortNumber, timeout);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Connects to a device over ethernet with specified host port number.
        /// </summary>
        /// <param name="targetIpAddress">The meta device IP address, eg: "192.168.0.5"</param>
        /// <param name="targetPortNumber">The port number of the target system</param>
        /// <param name="hostIpAddress">The host IP address, eg: "192.168.0.1"</param>
        /// <param name="hostPortNumber">The port number of the host system</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber)
        {
            if (targetIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(targetIpAddress), "Invalid IpAddress."));
            }
            if (IPAddress.TryParse(targetIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(targetIpAddress)));
            }
            // The host address gets the same two checks as the target address. Validation happens
            // before any connection attempt.
            if (hostIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(hostIpAddress), "Invalid IpAddress."));
            }
            if (IPAddress.TryParse(hostIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(hostIpAddress)));
            }

            try
            {
                return this.SystemMediator.Connect(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Connects to a device over ethernet with specified host port number and timeout.
        /// </summary>
        /// <param name="targetIpAddress">The meta device IP address, eg: "192.168.0.5"</param>
        /// <param name="targetPortNumber">The port number of the target system</param>
        /// <param name="hostIpAddress">The host IP address, eg: "192.168.0.1"</param>
        /// <param name="hostPortNumber">The port number of the host system</param>
        /// <param name="timeout">The timoeut for the low level communication</param>
        /// <returns>true if connection is successfully established otherwise false</returns>
        public bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber, int timeout)
        {
            if (targetIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(targetIpAddress), "Invalid IpAddress."));
            }
            if (IPAddress.TryParse(targetIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(targetIpAddress)));
            }
            if (hostIpAddress == null)
            {
                throw this.LogException(new ArgumentNullException(nameof(hostIpAddress), "Invalid IpAddress."));
            }
            if (IPAddress.TryParse(hostIpAddress, out _) == false)
            {
                throw this.LogException(new ArgumentException("Invalid IpAddress.", nameof(hostIpAddress)));
            }

            try
            {
                return this.SystemMediator.Connect(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber, timeout);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks whether the system is connected.
        /// </summary>
        /// <returns>true if the system is connected otherwise false</returns>
        public bool IsConnected()
        {
            try
            {
                // Unlike Disconnect, there is no null check on the mediator here.
                return this.SystemMediator.IsConnected;
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Disconnects from the system.
        /// </summary>
        /// <returns>true if the system was successfully disconnected otherwise false</returns>
        public bool Disconnect()
        {
            try
            {
                // Disconnect returns false without throwing when there is no mediator.
                return this.SystemMediator != null && this.SystemMediator.Disconnect();
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// CallerId and Initialized must be set before the workers are built. Every getter returns
        /// null unless Initialized is true, and each worker is created with the current CallerId.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            this.CallerId = callerId;
            this.Initialized = connected;

            // Connecting builds every supported worker at once. Disconnecting tears them all down,
            // so no worker outlives the connection it was created on.
            if (connected)
            {
                this.InstantiateAllWorkers();
            }
            else
            {
                this.CleanUpAllWorkers();
            }

            // Subscribers are told only after the workers have been built or cleared. A handler
            // can therefore call the getters and see state that matches the connection.
            ConnectionChanged?.Invoke(connected);
        }

        public event G5ConnectionChangedDelegate ConnectionChanged;
        private void InstantiateAllWorkers()
        {
            // The availability service must exist before the active-interface check below.
            // GetActiveInterface returns null while this service is missing.
            var systemWrapper = new SystemWrapper(this.SystemMediator?.LogicSystem.System);
            this.AvailabilityInformationService = new AvailabilityInformationService(
                systemWrapper,
                this.SystemMediator?.ConnectionDriver.UserLevelsManager,
                new ApplicationLogic.ActiveInterface.ActiveInterfaceService(systemWrapper),
                this.SystemMediator?.LogicSystem.LicensingOptionsManager
            );

            // License information is fetched first. The reference value and command workers
            // created next validate licenses through callbacks, and those checks are skipped while
            // the license information is null.
            this.GetLicenseInformation();
            this.GetReferenceValues();
            this.GetSensing();
            this.GetActualValues();
            this.GetCommands();
            this.GetDataExchange();
            this.GetLoadProtection();
            this.GetState();
            this.GetEthernetConfiguration();
            this.GetInformation();
            this.GetOutputControl();
            this.GetSafety();
            this.GetReferenceValueSource();
            this.GetFunctionGenerator();
            this.GetSystemReversePolarityProtection();
            this.GetParameterSetConfiguration();

            // Active interface support depends on the firmware, so it is only requested when the
            // firmware reports it. GetActiveInterface repeats this check on its own.
            if (this.AvailabilityInformationService.ActiveInterfaceState.FunctionalityIsSupportedByFirmware)
            {
                this.GetActiveInterface();
            }
            // Solar array simulation and battery control are not created here. Those two are built
            // only on the first call to their getters.
            this.GetCharacteristics();
            this.GetUserLevelManagement();
            this.GetOutputMeasurement();
        }

        /// <summary>
        /// Each worker is told it is disconnected before its reference is dropped. A later
        /// reconnect then builds fresh workers instead of reusing ones tied to the old link.
        /// </summary>
        private void CleanUpAllWorkers()
        {
            if (this._functionGenerator != null)
            {
                this._functionGenerator.SetConnection(false, 0);
                this._functionGenerator = null;
            }

            if (this._solarArraySimulation != null)
            {
                this._solarArraySimulation.SetConnection(false, 0);
                this._solarArraySimulation = null;
            }

            if (this._batteryControl != null)
            {
                this._batteryControl.SetConnection(false, 0);
                this._batteryControl = null;
            }

            if (this._systemCharacteristics != null)
            {
                this._systemCharacteristics.SetConnection(false, 0);
                this._systemCharacteristics = null;
            }

            if (this._referenceValues != null)
            {
                this._referenceValues.SetConnection(false, 0);
                // The license callback is detached so that a dropped worker no longer keeps this
                // system alive. It also stops a released worker from raising checks against
                // cleared license state.
                this._referenceValues.OnValidateQuadrantLicenseAvailable -= this.ValidateQuadrantLicenseAvailable;
                this._referenceValues = null;
            }

            if (this._actualValues != null)
            {
                this._actualValues.SetConnection(false, 0);
                this._actualValues = null;
            }

            if (this._topConSystemCommands != null)
            {
                // Here the callback is detached before SetConnection, which is the reverse of the
                // reference value order above. No base license check can then run while the
                // commands worker is shutting down.
                this._topConSystemCommands.OnValidBaseLicenseAvailable -= this.ValidateBaseLicenseAvailable;
                this._topConSystemCommands.SetConnection(false, 0);
                this._topConSystemCommands = null;
            }

            if (this._dataExchange != null)
            {
                this._dataExchange.SetConnection(false, 0);
                this._dataExchange = null;
            }

            if (this._loadProtection != null)
            {
                this._loadProtection.SetConnection(false, 0);
                this._loadProtection = null;
            }

            if (this._systemState != null)
            {
                this._systemState.SetConnection(false, 0);
                this._systemState = null;
            }

            if (this._sensing != null)
            {
                this._sensing.SetConnection(false, 0);
                this._sensing = null;
            }

            if (this._systemReversePolarityProtection != null)
            {
                this._systemReversePolarityProtection.SetConnection(false, 0);
                this._systemReversePolarityProtection = null;
            }

            if (this._ethernetConfiguration != null)
            {
                this._ethernetConfiguration.SetConnection(false, 0);
                this._ethernetConfiguration = null;
            }

            if (this._systemInformation != null)
            {
                this._systemInformation.SetConnection(false, 0);
                this._systemInformation = null;
            }

            // Once this is null, ValidateBaseLicenseAvailable and ValidateQuadrantLicenseAvailable
            // stop throwing until license information is rebuilt on the next connect.
            if (this._licenseInformation != null)
            {
                this._licenseInformation.SetConnection(false, 0);
                this._licenseInformation = null;
            }

            if (this._outputControl != null)
            {
                this._outputControl.SetConnection(false, 0);
                this._outputControl = null;
            }

            if (this._outputMeasurement != null)
            {
                this._outputMeasurement.SetConnection(false, 0);
                this._outputMeasurement = null;
            }

            if (this._safety != null)
            {
                this._safety.SetConnection(false, 0);
                this._safety = null;
            }

            if (this._referenceValueSource != null)
            {
                this._referenceValueSource.SetConnection(false, 0);
                this._referenceValueSource = null;
            }

            if (this._userLevelManagement != null)
            {
                this._userLevelManagement.SetConnection(false, 0);
                this._userLevelManagement = null;
            }

            if (this._activeInterface != null)
            {
                this._activeInterface.SetConnection(false, 0);
                this._activeInterface = null;
            }

            // Only dropped: its worker reads the connected device again on SetConnection, and
            // that device is already gone here.
            this._parameterSetConfiguration = null;

            // The mediator's connected device is reset last, after every worker has released its
            // hold on it. This assumes SystemMediator is non-null, which the constructor enforces.
            this.SystemMediator.ResetConnectedDevice();
        }

        /// <summary>
        /// A null mediator is rejected here, so the rest of the class may rely on SystemMediator
        /// being set.
        /// </summary>
        internal G5SystemBase(SystemMediator systemMediator)
            : base(TopCon5ApiAssemblyLogging.Instance.AssemblyLogger)
        {
            try
            {
                this.SystemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));
                // start the logging in purpose that the user has not to bother with the logging and the embedded logging configurations
                if (InitializeLogging)
                {
                    // Reading the singleton instance is what starts logging with its embedded
                    // configuration. The local variable is never used beyond that.
                    var logInstance = LoggingDefaultConfigurator.Instance;
                }
            }
            catch (Exception exception)
            {
                // Only the message of the caught exception is carried into the wrapper. Its stack
                // trace and type are not kept.
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.AppendLine("ApiBase.Init() caught an exception: ");
                stringBuilder.AppendLine(" ");
                stringBuilder.Append(exception.Message);
                var wrapperException = new G5ApiException(stringBuilder.ToString());
                throw this.LogAndWrapException(wrapperException);
            }
        }

        /// <summary>
        /// Auto initialization of the logging.
        /// If the logging is already started by another API object, this property define if the logging should be closed and
        /// started with the new values in the new API instance or not.
        /// </summary>
        public static bool InitializeLogging = true;

        /// <summary>
        /// Provide access to the logic system, so we can add mocks for unit/system tests
        /// </summary>
        internal static ILogicSystemFactory LogicSystemFactory { get; set; } = new LogicSystemFactory();

        internal SystemMediator SystemMediator { get; set; }

        #region GetMethods
        /// <summary>
        /// Retrieves the list of <see cref="Device"/> objects associated with this system instance.
        /// </summary>
        /// <returns>The list of devices associated with this instance</returns>
        public abstract List<TDevice> GetDeviceList();

        /// <summary>
        /// Retrieves a specific device that's accociated with this instance.
        /// </summary>
        /// <param name="deviceId">The index of the required device.
        /// This parameter is zero based, therefore indexing starts by zero for the first device.</param>
        /// <returns>The device associated with this instance, with <see param="deviceId"/> identifier.</returns>
        public abstract TDevice GetDevice(ushort deviceId);

        /// <summary>
        /// Retrieves the actual connected device that's accordingly with this instance.
        /// </summary>
        /// <returns>The actual connected device associated with this instance</returns>
        public abstract TDevice GetConnectedDevice();

        /// <summary>
        /// Retrieves the user level.
        /// </summary>
        /// <returns>The user level</returns>
        internal UserLevelType GetUserLevelType()
        {
            return this.SystemMediator.GetUserLevelType();
        }

        /// <summary>
        /// Retrieves the system characteristics that's accordingly with this API instance.
        /// </summary>
        /// <returns>The system characteristics that's accordingly with this API instance.</returns>
        public SystemCharacteristics GetCharacteristics()
        {
            // Each getter follows one pattern: the worker is built once while connected, cached,
            // and then returned. It stays null when the connected system lacks the matching part.
            // A null result can therefore mean either "not connected" or "not supported".
            if (this._systemCharacteristics == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if(this.SystemMediator?.LogicSystem?.System?.SystemTypePlate != null)
                { 
                    this._systemCharacteristics = new SystemCharacteristics(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._systemCharacteristics;
        }

        /// <summary>
        /// Retrieves the reference value that's accordingly with this API instance.
        /// </summary>
        /// <returns>The reference value that's accordingly with this API instance.</returns>
        public ReferenceValues GetReferenceValues()
        {
            if (this._referenceValues == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.ReferenceValues != null)
                {
                    this._referenceValues = new ReferenceValues(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                    // The reference values worker calls back into this system to check the
                    // quadrant license. Its subscription is removed in CleanUpAllWorkers.
                    this._referenceValues.OnValidateQuadrantLicenseAvailable += this.ValidateQuadrantLicenseAvailable;
                }
            }

            return this._referenceValues;
        }

        /// <summary>
        /// Retrieves the active sensing configration that's accordingly with this API instance.
        /// </summary>
        /// <returns>The active sensing configration that's accordingly with this API instance.</returns>
        public Sensing GetSensing()
        {
            if (this._sensing == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.Sense != null)
                {
                    this._sensing = new Sensing(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._sensing;
        }

        /// <summary>
        /// Retrieves the reverse polarity configration that's accordingly with this API instance.
        /// </summary>
        /// <returns>The reverse polarity configration that's accordingly with this API instance.</returns>
        public SystemReversePolarityProtection GetSystemReversePolarityProtection()
        {
            if (this._systemReversePolarityProtection == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.SystemReversePolarityProtection != null)
                {
                    this._systemReversePolarityProtection = new SystemReversePolarityProtection(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._systemReversePolarityProtection;
        }

        /// <summary>
        /// Retrieves the actual system values that's accordingly with this API instance.
        /// </summary>
        /// <returns>The actual system values that's accordingly with this API instance.</returns>
        public ActualSystemValues GetActualValues()
        {
            if (this._actualValues == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.ActualControlValues != null)
                {
                    this._actualValues = new ActualSystemValues(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._actualValues;
        }

        /// <summary>
        /// Retrieves the system commands that's accordingly with this API instance.
        /// </summary>
        /// <returns>The system commands that's accordingly with this API instance.</returns>
        public Commands GetCommands()
        {
            if (this._topConSystemCommands == null && this.Initialized)
            {
                if (this.SystemMediator?.LogicSystem?.System?.SystemCommands != null)
                {
                    this._topConSystemCommands = new SystemCommands(this.SystemMediator, this.SystemMediator.LogicSystem.System, 
                        this.SystemMediator.LogicSystem.TopConIo, this.Logger, this.CallerId);
                    // Commands check the base license through this callback before acting. The
                    // subscription is removed again in CleanUpAllWorkers.
                    this._topConSystemCommands.OnValidBaseLicenseAvailable += this.ValidateBaseLicenseAvailable;
                }
            }
            
            return this._topConSystemCommands;
        }

        /// <summary>
        /// Retrieves the Data exchange that's accordingly with this API instance.
        /// </summary>
        /// <returns>The Data exchange that's accordingly with this API instance.</returns>
        public DataExchange GetDataExchange()
        {
            // This also requires the IO link to be connected. If it is not, null is returned and
            // nothing is cached, so a later call can still succeed.
            if (this._dataExchange == null && this.Initialized && this.SystemMediator != null && this.SystemMediator.LogicSystem.TopConIo.IsConnected)
            {
                this._dataExchange = new DataExchange(this.SystemMediator, this.Logger, this.CallerId);
            }

            return this._dataExchange;
        }

        /// <summary>
        /// Retrieves the functions generator that's accordingly with this API instance.
        /// </summary>
        /// <returns>The functions generator that's accordingly with this API instance.</returns>
        public FunctionGenerator GetFunctionGenerator()
        {
            if (this._functionGenerator == null && this.Initialized)
            {
                // The function generator needs all three parts plus the licensing manager. If any
                // one of them is missing, the result is null.
                if (this.SystemMediator?.LogicSystem?.System?.FunctionGeneratorManagement != null)
                {
                    if (this.SystemMediator?.LogicSystem?.System?.FunctionGeneratorSequenceControl != null)
                    {
                        if (this.SystemMediator?.LogicSystem?.System?.FunctionGeneratorBlockConfiguration != null)
                        {
                            if (this.SystemMediator?.LogicSystem?.LicensingOptionsManager != null)
                            {
                                // One lock allows recursion and the other does not. Each call that
                                // builds a worker creates new locks, so they are never shared with
                                // other workers.
                                this._functionGenerator = new FunctionGenerator(this.SystemMediator?.LogicSystem.System, this.Logger, this.CallerId,
                                    new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion), new ReaderWriterLockSlim(), this.SystemMediator?.LogicSystem.LicensingOptionsManager, this.SystemMediator?.LogicSystem.ValueItemUpdateDiscriminator);
                            }
                        }
                    }
                }
            }

            return this._functionGenerator;
        }

        /// <summary>
        /// Retrieves the solar array simulation that's accordingly with this API instance.
        /// </summary>
        /// <returns>The solar array simulation that's accordingly with this API instance.</returns>
        public SolarArraySimulation GetSolarArraySimulation()
        {
            if (this._solarArraySimulation == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.SolarArraySimulation != null)
                {
                    // Solar array simulation also needs the function generator sequence and block
                    // parts. It is created with caller id 0 rather than CallerId.
                    if (this.SystemMediator?.LogicSystem?.System?.FunctionGeneratorSequenceControl != null)
                    {
                        if (this.SystemMediator?.LogicSystem?.System?.FunctionGeneratorBlockConfiguration != null)
                        {
                            this._solarArraySimulation = new SolarArraySimulation(this.SystemMediator?.LogicSystem.System, this.Logger, 0);
                        }
                    }
                }
            }

            return this._solarArraySimulation;
        }

        /// <summary>
        /// Retrieves the battery control that's accordingly with this API instance.
        /// </summary>
        /// <returns>The battery control that's accordingly with this API instance.</returns>
        public BatteryControl GetBatteryControl()
        {
            if (this._batteryControl == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.OutputIntegrator != null)
                {
                    // Battery control needs both the output integrator and the type plate. It is
                    // also created with caller id 0.
                    if (this.SystemMediator?.LogicSystem?.System?.SystemTypePlate != null)
                    {
                        this._batteryControl = new BatteryControl(this.SystemMediator?.LogicSystem.System, this.Logger, 0);
                    }
                }
            }

            return this._batteryControl;
        }

        /// <summary>
        /// Retrieves the load protection that's accordingly with this API instance.
        /// </summary>
        /// <returns>The load protection that's accordingly with this API instance.</returns>
        public LoadProtection GetLoadProtection()
        {
            if (this._loadProtection == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.LoadProtect != null)
                {
                    this._loadProtection = new LoadProtection(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._loadProtection;
        }

        /// <summary>
        /// Retrieves the system state that's accordingly with this API instance.
        /// </summary>
        /// <returns>The system state that's accordingly with this API instance.</returns>
        public SystemState GetState()
        {
            if (this._systemState == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.SystemState != null)
                {
                    this._systemState = new SystemState(this.SystemMediator, this.SystemMediator.LogicSystem.System, this.Logger,
                        this.CallerId);
                }
            }

            return this._systemState;
        }

        /// <summary>
        /// Retrieves the ethernet configuration that's accordingly with this API instance.
        /// </summary>
        /// <returns>The ethernet configuration that's accordingly with this API instance</returns>
        public EthernetConfiguration GetEthernetConfiguration()
        {
            if (this._ethernetConfiguration == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.EthernetSettings != null)
                {
                    this._ethernetConfiguration = new EthernetConfiguration(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._ethernetConfiguration;
        }

        /// <summary>
        /// Retrieves the information that's accordingly with this API instance.
        /// </summary>
        /// <returns>The information that's accordingly with this API instance.</returns>
        public SystemInformation GetInformation()
        {
            if (this._systemInformation == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.TimeStamp != null)
                {
                    this._systemInformation = new SystemInformation(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._systemInformation;
        }

        /// <summary>
        /// Retrieves the license information that's accordingly with this API instance.
        /// </summary>
        /// <returns>The license information that's accordingly with this API instance.</returns>
        public LicenseInformation GetLicenseInformation()
        {
            if (this._licenseInformation == null && this.Initialized)
            {
                // IsConnected can throw a wrapped exception from the mediator. When it returns
                // false, nothing is cached, and the next call tries again.
                if (this.SystemMediator?.LogicSystem?.LicensingOptionsManager != null && this.IsConnected() == true)
                {
                    this._licenseInformation = new LicenseInformation(this.SystemMediator.LogicSystem.LicensingOptionsManager, this.Logger, this.CallerId);
                }
            }

            return this._licenseInformation;
        }

        /// <summary>
        /// Retrieves the output controls that's accordingly with this API instance.
        /// </summary>
        /// <returns>The output controls that's accordingly with this API instance.</returns>
        public OutputControl GetOutputControl()
        {
            if (this._outputControl == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.OutputControl != null)
                {
                    this._outputControl = new OutputControl(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._outputControl;
        }

        /// <summary>
        /// Retrieves the safety that's accordingly with this API instance.
        /// </summary>
        /// <returns>The safety that's accordingly with this API instance.</returns>
        public Safety GetSafety()
        {
            if (this._safety == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.Safety != null)
                {
                    this._safety = new Safety(this.SystemMediator?.LogicSystem?.System, this.Logger, this.CallerId);
                }
            }

            return this._safety;
        }

        /// <summary>
        /// Retrieves the reference value source that's accordingly with this API instance.
        /// </summary>
        /// <returns>The reference value source that's accordingly with this API instance.</returns>
        public ReferenceValueSource GetReferenceValueSource()
        {
            if (this._referenceValueSource == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.ReferenceValuesMultiplexer != null)
                {
                    this._referenceValueSource = new ReferenceValueSource(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._referenceValueSource;
        }

        /// <summary>
        /// Retrieves the parameter set configuration that's accordingly with this API instance.
        /// </summary>
        /// <returns>The parameter set configuration that's accordingly with this API instance.</returns>
        public ParameterSetConfiguration GetParameterSetConfiguration()
        {
            if (this._parameterSetConfiguration == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.GetConnectedDevice() != null)
                {
                    this._parameterSetConfiguration = new ParameterSetConfiguration(this.SystemMediator.LogicSystem.System,
                        this.Logger, this.CallerId);
                }
            }

            return this._parameterSetConfiguration;
        }

        /// <summary>
        /// Retrieves the active interface that's accordingly with this API instance.
        /// </summary>
        /// <returns>The active interface that's accordingly with this API instance.</returns>
        public ActiveInterface GetActiveInterface()
        {
            // Without the availability service, which exists only after a connect, this returns
            // null even while Initialized is true.
            var functionalityIsSupportedByDevice = this.AvailabilityInformationService != null &&
                                                   this.AvailabilityInformationService.ActiveInterfaceState
                                                       .FunctionalityIsSupportedByFirmware;
            if (this._activeInterface == null && this.Initialized && functionalityIsSupportedByDevice)
            {
                // A new service and system wrapper are built here, separate from the ones held by
                // the availability service.
                var activeInterface = new ApplicationLogic.ActiveInterface.ActiveInterfaceService(new SystemWrapper(this.SystemMediator?.LogicSystem.System));
                this._activeInterface = new ActiveInterface(activeInterface, this.Logger, this.CallerId);
            }

            return this._activeInterface;
        }

        /// <summary>
        /// Retrieves the output measurement that's accordingly with this API instance.
        /// </summary>
        /// <returns>The output measurement that's accordingly with this API instance.</returns>
        public OutputMeasurement GetOutputMeasurement()
        {
            if (this._outputMeasurement == null && this.Initialized)
            {
                // the actual device does not support the functionality
                // return null
                if (this.SystemMediator?.LogicSystem?.System?.OutputMeasurement != null)
                {
                    this._outputMeasurement = new OutputMeasurement(this.SystemMediator.LogicSystem.System, this.Logger, this.CallerId);
                }
            }

            return this._outputMeasurement;
        }

        #endregion GetMethods
    }

    /// <summary>
    /// The class represents the license information.
    /// </summary>
    public sealed class LicenseInformation : ApiBase
    {
        /// <summary>
        /// Checks whether the base license is valid or not.
        /// </summary>
        /// <returns>true if base license is valid otherwise false</returns>
        public bool IsBaseLicenseValid()
        {
            var baseLicenseIsValid = false;
            try
            {
                // On failure the exception is logged and wrapped, so the initial false is never
                // returned for an error. Every license check below follows this same pattern.
                baseLicenseIsValid = this.GetLicenceIsValid(LicenseOption.BaseLicense);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return baseLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the base license light is valid or not.
        /// </summary>
        /// <returns>true if base license light is valid otherwise false</returns>
        public bool IsBaseLicenseLightValid()
        {
            var baseLicenseLightIsValid = false;
            try
            {
                baseLicenseLightIsValid = this.GetLicenceIsValid(LicenseOption.BaseLicenseLight);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return baseLicenseLightIsValid;
        }

        /// <summary>
        /// Checks whether the master mode license is valid or not.
        /// </summary>
        /// <returns>true if master mode license is valid otherwise false</returns>
        public bool IsMasterModeLicenseValid()
        {
            var masterModeLicenseIsValid = false;
            try
            {
                masterModeLicenseIsValid = this.GetLicenceIsValid(LicenseOption.MasterMode);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return masterModeLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the quadrant 1 license is valid or not.
        /// </summary>
        /// <returns>true if quadrant 1 license is valid otherwise false</returns>
        public bool IsQ1LicenseValid()
        {
            var q1LicenseIsValid = false;
            try
            {
                q1LicenseIsValid = this.GetLicenceIsValid(LicenseOption.Q1);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return q1LicenseIsValid;
        }

        /// <summary>
        /// Checks whether the quadrant 4 license is valid or not.
        /// </summary>
        /// <returns>true if quadrant 4 license is valid otherwise false</returns>
        public bool IsQ4LicenseValid()
        {
            var q4LicenseIsValid = false;
            try
            {
                q4LicenseIsValid = this.GetLicenceIsValid(LicenseOption.Q4);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return q4LicenseIsValid;
        }

        /// <summary>
        /// Checks whether the quadrant plus license is valid or not.
        /// </summary>
        /// <returns>true if quadrant plus license is valid otherwise false</returns>
        public bool IsQPlusLicenseValid()
        {
            var qPlusLicenseIsValid = false;
            try
            {
                qPlusLicenseIsValid = this.GetLicenceIsValid(LicenseOption.QPlus);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return qPlusLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the TFE license is valid or not.
        /// </summary>
        /// <returns>true if TFE license is valid otherwise false</returns>
        public bool IsTFELicenseValid()
        {
            var tfeLicenseIsValid = false;
            try
            {
                tfeLicenseIsValid = this.GetLicenceIsValid(LicenseOption.Tfe);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return tfeLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the AAP license is valid or not.
        /// </summary>
        /// <returns>true if AAP license is valid otherwise false</returns>
        public bool IsAAPLicenseValid()
        {
            var aapLicenseIsValid = false;
            try
            {
                aapLicenseIsValid = this.GetLicenceIsValid(LicenseOption.Aap);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return aapLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the SAS control license is valid or not.
        /// </summary>
        /// <returns>true if SAS control license is valid otherwise false</returns>
        public bool IsSASControlLicenseValid()
        {
            var sasControlLicenseIsValid = false;
            try
            {
                sasControlLicenseIsValid = this.GetLicenceIsValid(LicenseOption.SasControl);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return sasControlLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the battery simulation license is valid or not.
        /// </summary>
        /// <returns>true if battery simulation license is valid otherwise false</returns>
        public bool IsBatSimLicenseValid()
        {
            var batSimLicenseIsValid = false;
            try
            {
                batSimLicenseIsValid = this.GetLicenceIsValid(LicenseOption.BatSim);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return batSimLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the battery control license is valid or not.
        /// </summary>
        /// <returns>true if battery control license is valid otherwise false</returns>
        public bool IsBatControlLicenseValid()
        {
            var batControlLicenseIsValid = false;
            try
            {
                batControlLicenseIsValid = this.GetLicenceIsValid(LicenseOption.BatControl);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return batControlLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the capacitor simulation license is valid or not.
        /// </summary>
        /// <returns>true if capacitor simulation license is valid otherwise false</returns>
        public bool IsCapSimLicenseValid()
        {
            var capSimLicenseIsValid = false;
            try
            {
                capSimLicenseIsValid = this.GetLicenceIsValid(LicenseOption.CapSim);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return capSimLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the ether cat license is valid or not.
        /// </summary>
        /// <returns>true if ether cat license is valid otherwise false</returns>
        public bool IsEtherCatLicenseValid()
        {
            var etherCatLicenseIsValid = false;
            try
            {
                etherCatLicenseIsValid = this.GetLicenceIsValid(LicenseOption.EtherCat);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return etherCatLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the sweep license is valid or not.
        /// </summary>
        /// <returns>true if sweep license is valid otherwise false</returns>
        public bool IsSweepLicenseValid()
        {
            var sweepLicenseIsValid = false;
            try
            {
                sweepLicenseIsValid = this.GetLicenceIsValid(LicenseOption.Sweep);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return sweepLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the SCPI license is valid or not.
        /// </summary>
        /// <returns>true if SCPI license is valid otherwise false</returns>
        public bool IsSCPILicenseValid()
        {
            var scpiLicenseIsValid = false;
            try
            {
                scpiLicenseIsValid = this.GetLicenceIsValid(LicenseOption.Scpi);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return scpiLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the EVSE license is valid or not.
        /// </summary>
        /// <returns>true if EVSE license is valid otherwise false</returns>
        public bool IsEVSELicenseValid()
        {
            var evseLicenseIsValid = false;
            try
            {
                evseLicenseIsValid = this.GetLicenceIsValid(LicenseOption.Evse);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }
            return evseLicenseIsValid;
        }

        /// <summary>
        /// Checks whether the BatControlRT license is valid or not.
        /// </summary>
        /// <returns>true if BatControlRT license is valid otherwise false</returns>
        public bool IsBatControlRTLicenseValid()
        {
            var batControlRTLicenseIsValid = false;
            try
            {
                batControlRTLicenseIsValid = this.GetLicenceIsValid(LicenseOption.BatControlRt);
            }
            catch (Exception exception)
            {
                throw this.LogAndWrapException(exception);
            }

            return batControlRTLicenseIsValid;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        private LicenseInformation() { }

        /// <summary>
        /// The worker must exist before SetConnection runs. The object counts as connected from
        /// construction on.
        /// </summary>
        internal LicenseInformation(ILicensingOptionsManager licensingOptionsManager, ILogging logger, byte callerId) 
            : base(logger)
        {
            this.Worker = new OptWorker(licensingOptionsManager, logger, callerId);
            this.SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            this.CallerId = callerId;
            this.Initialized = connected;

            // On disconnect the worker is shut down and dropped. After that, GetLicenceIsValid has
            // no worker to ask.
            if (!this.Initialized)
            {
                this.Worker.SetConnection(false, 0);
                this.Worker = null;
            }
        }

        private OptWorker Worker { get; set; }
        private bool GetLicenceIsValid(LicenseOption option)
        {
            // Each call goes to the worker. Results are not cached in this class.
            return this.Worker.IsValid(option);
        }
    }
}
