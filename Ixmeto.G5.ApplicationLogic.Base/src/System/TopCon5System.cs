using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// TopCon5 system implementation
    /// </summary>
    public sealed class TopCon5System : NotifyPropertyChangedBase, ISystem, ICommonSystem, IDisposable
    {
        /// <summary>
        /// Static, so every TopCon5System instance in the process shares this one lock. C# lock is
        /// reentrant on the same thread, and the nested calls below depend on that, for example
        /// GetConnectedDevice calling GetDevice and GetControllerBoards calling GetDevices.
        /// </summary>
        private static readonly object SystemLock = new object();

        /// <summary>
        /// Keyed by device id and rebuilt on every connection change. Outside the constructor it is
        /// accessed only under SystemLock.
        /// </summary>
        private readonly Dictionary<ushort, IDevice> _devices;
        private ITargetId _connectedTargetId = new TargetId();
        /// <summary>
        /// Changed by SetApplicationType. It decides the name and group id registered on the
        /// device.
        /// </summary>
        private ApplicationType _applicationType;
        private readonly Ixmeto.Common.Logging.ILogging _logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        private readonly IValueItemHelper _valueItemHelper;
        private readonly ValueItemFactoryBase _valueItemFactory;
        private bool _disposed;

        /// <summary>
        /// Event is raised when the system changed
        /// </summary>
        public event SystemChangedDelegate OnSystemChanged;      

        /// <summary>
        /// ConstructTopCon5 System
        /// </summary>
        /// <param name="valueItemFactory">the value item factory</param>
        /// <param name="valueItemHelper">the value item helper</param>
        /// <param name="topConIo">  the topconio connection</param>
        /// <param name="applicationType">the application type</param>
        public TopCon5System(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ApplicationType applicationType)
            : this(valueItemFactory, valueItemHelper, topConIo, null, applicationType)
        {
        }

        /// <summary>
        /// Construct TopCon5 system with devices
        /// </summary>
        /// <param name="valueItemFactory">the value item factory</param>
        /// <param name="valueItemHelper">the value item helper</param>
        /// <param name="topConIo">  the topconio connection</param>
        /// <param name="devices">the devices for the system</param>
        /// <param name="applicationType">the application type</param>
        public TopCon5System(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IList<IDevice> devices, ApplicationType applicationType)
        {
            // Subscribes immediately, so a connection change raised from here on rebuilds the
            // topology. Devices passed in are kept only until the first connection change, which
            // clears and rebuilds _devices. No interface property is created here; all stay null
            // until a PoC connection is reported.
            TopConIo = topConIo ?? throw new ArgumentNullException("topConIo");
            TopConIo.OnConnectionChanged += ConnectionChanged;
            _valueItemHelper = valueItemHelper ?? throw new ArgumentNullException("valueItemHelper");
            _valueItemFactory = valueItemFactory ?? throw new ArgumentNullException("valueItemFactory");
            _applicationType = applicationType;

            _devices = new Dictionary<ushort, IDevice>();
            if (devices != null)
            {
                foreach (var device in devices)
                {
                    // A null entry throws NullReferenceException and a duplicate DeviceId throws
                    // ArgumentException, either of which aborts construction.
                    _devices.Add(device.DeviceId, device);
                }
            }
        }

        /// <summary>
        /// Gets the top topCon io connection object
        /// </summary>
        public ITopConIo TopConIo { get; private set; }

        #region ICommonSystem implementation

        /// <summary>
        /// Gets the devices on the system
        /// </summary>
        /// <returns>a list of devices</returns>
        public IList<IDevice> GetDevices()
        {
            lock (SystemLock) 
            {
                // Returns a copy, so callers can iterate it without the lock while a rebuild
                // clears the dictionary.
                return _devices.Values.ToList();
            }            
        }

        /// <summary>
        /// Gets a dienst with given targetId
        /// </summary>
        /// <param name="deviceId">the target Id</param>
        /// <returns>the device with the given targetId</returns>
        public IDevice GetDevice(ushort deviceId)
        {
            lock (SystemLock) 
            {
                // An unknown id yields null rather than throwing.
                return _devices.ContainsKey(deviceId) ? _devices[deviceId] : null;
            }
        }

        /// <summary>
        /// Checks if the system is connected and has register configs and settings
        /// </summary>
        public bool IsConnected
        {
            get 
            {
                lock (SystemLock)
                {
                    // Both conditions must hold. A live connection with no modelled device, as for
                    // an Undefined device type, reports false.
                    return TopConIo.IsConnected && _devices.Any();
                }
            }
        }

        /// <summary>
        /// Gets the connected device
        /// </summary>
        /// <returns>the connected device or null if not connected</returns>
        public IDevice GetConnectedDevice()
        {
            lock (SystemLock) 
            {
                // GetDevice re-enters SystemLock on the same thread, which the reentrant lock
                // allows.
                return GetDevice(_connectedTargetId.DeviceId);
            }
        }

        /// <summary>
        /// Gets all controller boards of the system
        /// </summary>
        /// <returns>a list of controller boards or an empty list</returns>
        public IList<IControllerBoard> GetControllerBoards()
        {
            var controllerBoards = new List<IControllerBoard>();
            lock (SystemLock)
            {
                // Iterates a snapshot from GetDevices. Holding the lock around the loop keeps all
                // board queries within one topology.
                foreach (var device in GetDevices())
                {
                    var controller = device.GetControllerBoard();
                    if (controller != null)
                    {
                        controllerBoards.Add(controller);
                    }
                }
            }
            return controllerBoards;
        }

        /// <summary>
        /// Gets all converter boards of the system
        /// </summary>
        /// <returns>a list of controller boards or an empty list</returns>
        public IList<IConverterBoard> GetConverterBoards()
        {
            var converterBoards = new List<IConverterBoard>();
            lock (SystemLock)
            {
                foreach (var device in GetDevices())
                {
                    var converters = device.GetConverterBoards();
                    // Expects GetConverterBoards to return a list, possibly empty; Any would throw
                    // on null.
                    if (converters.Any())
                    {
                        converterBoards.AddRange(converters);
                    }
                }
            }
            return converterBoards;
        }

        /// <summary>
        /// Gets the connected board
        /// </summary>
        /// <returns>the connected board or null if not connected</returns>
        public IBoard GetConnectedBoard()
        {
            var device = GetConnectedDevice();
            // Null when there is no connected device.
            return device?.GetConnectedBoard();
        }

        /// <summary>
        /// Gets the device type for the given TargetId
        /// </summary>
        /// <param name="targetId">the device source</param>
        /// <returns>the device type for the target Id</returns>
        public G5DeviceType GetDeviceTypeFromTargetId(TargetId targetId)
        {
            if (targetId == null)
            {
                throw new ArgumentNullException(nameof(targetId));
            }

            var deviceType = G5DeviceType.Undefined;
            // The first match in device order wins, with the controller board checked before the
            // converter boards of each device. No match returns Undefined rather than throwing.
            foreach (var board in GetAllBoards())
            {
                if (board.DeviceId == targetId.DeviceId && board.BoardId == targetId.SubBoardId)
                {
                    deviceType = board.G5DeviceType;
                    break;
                }
            }
            return deviceType;
        }

        #endregion ICommonSystem implementation

        #region ISystem implementation

        /// <summary>
        /// Gets the device overview interface
        /// </summary>
        public IDeviceOverview DeviceOverview { get; private set; }

        /// <summary>
        /// Gets the device overview monitor interface
        /// </summary>
        public IDeviceOverviewMonitoring DeviceOverviewMonitoring { get; private set; }

        /// <summary>
        /// Gets the system state interface
        /// </summary>
        public ISystemState SystemState { get; private set; }

        /// <summary>
        /// Gets the system state monitor interface
        /// </summary>
        public ISystemStateMonitoring SystemStateMonitoring { get; private set; }

        /// <summary>
        /// Gets the system commands interface
        /// </summary>
        public ICommands SystemCommands { get; private set; }

        /// <summary>
        /// Gets the actual system control values interface
        /// </summary>
        public IActualSystemControlValues ActualControlValues { get; private set; }

        /// <summary>
        /// Gets the actual system control values monitor interface
        /// </summary>
        public IActualSystemControlValuesMonitoring ActualControlValuesMonitoring { get; private set; }

        /// <summary>
        /// Gets the Ethernet settings monitor interface
        /// </summary>
        public IEthernetSettings EthernetSettings { get; private set; }

        /// <summary>
        /// Gets the reference values interface
        /// </summary>
        public IReferenceValues ReferenceValues { get; private set; }

        /// <summary>
        /// Gets the reference values monitor interface
        /// </summary>
        public IReferenceValuesMonitoring ReferenceValuesMonitoring { get; private set; }

        /// <summary>
        /// Gets the reference values multiplexer interface
        /// </summary>
        public IReferenceValuesMultiplexer ReferenceValuesMultiplexer { get; private set; }

        /// <summary>
        /// Gets the reference values multiplexer monitor interface
        /// </summary>
        public IReferenceValuesMultiplexerMonitoring ReferenceValuesMultiplexerMonitoring { get; private set; }

        /// <summary>
        /// Gets the output control interface
        /// </summary>
        public IOutputControl OutputControl { get; private set; }

        /// <summary>
        /// Gets the voltage output control interface
        /// </summary>
        public IVoltageOutputControl VoltageOutputControl { get; private set; }

        /// <summary>
        /// Gets the current output control interface
        /// </summary>
        public ICurrentOutputControl CurrentOutputControl { get; private set; }

        /// <summary>
        /// Gets the power output control interface
        /// </summary>
        public IPowerOutputControl PowerOutputControl { get; private set; }

        /// <summary>
        /// Gets the resistance control interface
        /// </summary>
        public IResistanceOutputControl ResistanceControl { get; private set; }

        /// <summary>
        /// Gets the conductance control interface
        /// </summary>
        public IResistanceOutputControl ConductanceControl { get; private set; }

        /// <summary>
        /// Gets the output control monitor interface
        /// </summary>
        public IOutputControlMonitoring OutputControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the voltage output control monitor interface
        /// </summary>
        public IVoltageOutputControlMonitoring VoltageOutputControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the current output control monitor interface
        /// </summary>
        public ICurrentOutputControlMonitoring CurrentOutputControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the power output control monitor interface
        /// </summary>
        public IPowerOutputControlMonitoring PowerOutputControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the resistance control monitor interface
        /// </summary>
        public IResistanceOutputControlMonitoring ResistanceControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the conductance control monitor interface
        /// </summary>
        public IResistanceOutputControlMonitoring ConductanceControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the output measurement interface
        /// </summary>
        public IOutputMeasurement OutputMeasurement { get; private set; }

        /// <summary>
        /// Gets the output measurement monitor interface
        /// </summary>
        public IOutputMeasurementMonitoring OutputMeasurementMonitoring { get; private set; }

        /// <summary>
        /// Gets the safety interface
        /// </summary>
        public ISafety Safety { get; private set; }

        /// <summary>
        /// Gets the safety monitor interface
        /// </summary>
        public ISafetyMonitoring SafetyMonitoring { get; private set; }

        /// <summary>
        /// Gets the discharge activity interface
        /// </summary>
        public IDischargeActivity DischargeActivity { get; private set; }

        /// <summary>
        /// Gets the discharge activity monitor interface
        /// </summary>
        public IDischargeActivityMonitoring DischargeActivityMonitoring { get; private set; }

        /// <summary>
        /// Gets the high capacity interface
        /// </summary>
        public IHighCapacity HighCapacity { get; private set; }

        /// <summary>
        /// Gets the high capacity monitor interface
        /// </summary>
        public IHighCapacityMonitoring HighCapacityMonitoring { get; private set; }

        /// <summary>
        /// Gets the PFC configuration interface
        /// </summary>
        public IPfcConfiguration PfcConfiguration { get; private set; }

        /// <summary>
        /// Gets the PFC configuration monitor interface
        /// </summary>
        public IPfcConfigurationMonitoring PfcConfigurationMonitoring { get; private set; }

        /// <summary>
        /// Gets the sense interface
        /// </summary>
        public ISense Sense { get; private set; }

        /// <summary>
        /// Gets the sense monitor interface
        /// </summary>
        public ISenseMonitoring SenseMonitoring { get; private set; }

        /// <summary>
        /// Gets the fan control interface
        /// </summary>
        public IFanControl SystemFanControl { get; private set; }

        /// <summary>
        /// Gets the fan control interface
        /// </summary>
        public IFanControlMonitoring SystemFanControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the system type plate interface
        /// </summary>
        public ISystemTypePlate SystemTypePlate { get; private set; }

        /// <summary>
        /// Gets the system type plate monitor interface
        /// </summary>
        public ISystemTypePlateMonitoring SystemTypePlateMonitoring { get; private set; }

        /// <summary>
        /// Gets the load protect interface
        /// </summary>
        public ILoadProtect LoadProtect { get; private set; }

        /// <summary>
        /// Gets the load protect monitor interface
        /// </summary>
        public ILoadProtectMonitoring LoadProtectMonitoring { get; private set; }

        /// <summary>
        /// Gets the function generator management interface
        /// </summary>
        public IFunctionGeneratorManagement FunctionGeneratorManagement { get; private set; }

        /// <summary>
        /// Gets the function generator management monitor interface
        /// </summary>
        public IFunctionGeneratorManagementMonitoring FunctionGeneratorManagementMonitoring { get; private set; }

        /// <summary>
        /// Gets the function generator sequence control interface
        /// </summary>
        public IFunctionGeneratorSequenceControl FunctionGeneratorSequenceControl { get; private set; }

        /// <summary>
        /// Gets the function generator sequence control monitor interface
        /// </summary>
        public IFunctionGeneratorSequenceControlMonitoring FunctionGeneratorSequenceControlMonitoring { get; private set; }

        /// <summary>
        /// Gets the function generator block configuration interface
        /// </summary>
        public IFunctionGeneratorBlockConfiguration FunctionGeneratorBlockConfiguration { get; private set; }

        /// <summary>
        /// Gets the function generator block configuration monitor interface
        /// </summary>
        public IFunctionGeneratorBlockConfigurationMonitoring FunctionGeneratorBlockConfigurationMonitoring { get; private set; }

        /// <summary>
        /// Gets the multi unit configuration query interface
        /// </summary>
        public IMultiUnitSystemConfigurationQuery MultiUnitSystemConfigurationQuery { get; private set; }

        /// <summary>
        /// Gets the multi unit configuration  query monitor interface
        /// </summary>
        public IMultiUnitSystemConfigurationQueryMonitoring MultiUnitSystemConfigurationQueryMonitoring { get; private set; }

        /// <summary>
        /// Gets the multi unit configuration interface
        /// </summary>
        public IMultiUnitSystemConfiguration MultiUnitSystemConfiguration { get; private set; }

        /// <summary>
        /// Gets the multi unit configuration monitor interface
        /// </summary>
        public IMultiUnitSystemConfigurationMonitoring MultiUnitSystemConfigurationMonitoring { get; private set; }

        /// <summary>
        /// Gets the firmware broadcast interface
        /// </summary>
        public IFirmwareBroadCast FirmwareBroadcast { get; private set; }

        /// <summary>
        /// Gets the firmware broadcast monitor interface
        /// </summary>
        public IFirmwareUpdateMonitoring FirmwareBroadcastMonitoring { get; private set; }

        /// <summary>
        /// Gets the system incident history lists instance
        /// </summary>
        public ISystemIncidentHistoryLists IncidentHistoryLists { get; private set; }

        /// <summary>
        /// Gets the common device
        /// </summary>
        /// <param name="deviceId">The id of the common device</param>
        /// <returns></returns>
        public ICommonDevice GetCommonDevice(ushort deviceId)
        {
            return GetDevice(deviceId);
        }        

        /// <summary>
        /// Gets the common devices
        /// </summary>
        /// <returns></returns>
        public IList<ICommonDevice> GetCommonDevices()
        {
            // Built from a snapshot, so later topology changes do not alter the returned list.
            IList<ICommonDevice> commonDeviceList = new List<ICommonDevice>();
            foreach (var device in GetDevices())
            {
                commonDeviceList.Add(device);
            }
            return commonDeviceList;
        }

	    
	    /// <summary>
        /// Gets the connected common board
        /// </summary>
        /// <returns>the connected common board or null if not connected</returns>
        public ICommonBoard GetConnectedCommonBoard()
        {
            return GetConnectedBoard();
        }

	    
	    /// <summary>
        /// Gets the solar array simulation interface
        /// </summary>
        public ISolarArraySimulation SolarArraySimulation { get; private set; }
        
        /// <summary>
        /// Gets the output integrator interface
        /// </summary>
        public IOutputIntegrator OutputIntegrator { get; private set; }

        /// <summary>
        /// Gets the time stamp interface
        /// </summary>
        public ITimeStamp TimeStamp { get; private set; }

        /// <summary>
        /// Gets the time stamp monitoring interface
        /// </summary>
        public ITimeStampMonitoring TimeStampMonitoring { get; private set; }


        /// <summary>
        /// Gets the system firmware versions overview instance
        /// </summary>
        public ISystemFirmwareVersionsOverview FirmwareVersionsOverview { get; private set; }

        /// <summary>
        /// Gets the system reverse polarity protection instance
        /// </summary>
        public ISystemReversePolarityProtection SystemReversePolarityProtection { get; private set; }

        /// <summary>
        /// Gets the system reverse polarity protection monitoring interface
        /// </summary>
        public ISystemReversePolarityProtectionMonitoring SystemReversePolarityProtectionMonitoring { get; private set; }

        /// <summary>
        /// Gets the connection watchdog interface
        /// </summary>
        public IConnectionWatchdog ConnectionWatchdog { get; private set; }

        /// <summary>
        /// Gets the monitoring interface of the connection watchdog
        /// </summary>
        public IConnectionWatchdogMonitoring ConnectionWatchdogMonitoring { get; private set; }

        /// <summary>
        /// Gets the crash record event lists interface
        /// </summary>
        public ICrashRecordEventLists CrashRecordEventLists { get; private set; }

        /// <summary>
        /// Gets the ActiveInterfaceInformation interface
        /// </summary>
        public IActiveInterfaceInformation ActiveInterfaceInformation { get; private set; }

        /// <summary>
        /// Gets the ActiveInterfaceInformation monitoring interface
        /// </summary>
        public IActiveInterfaceInformationMonitoring ActiveInterfaceInformationMonitoring { get; private set; }

        /// <summary>
        /// Gets the ActiveInterfaceControl interface
        /// </summary>
        public IActiveInterfaceControl ActiveInterfaceControl { get; private set; }

        /// <summary>
        /// Gets the ActiveInterfaceControl monitoring interface
        /// </summary>
        public IActiveInterfaceControlMonitoring ActiveInterfaceControlMonitoring { get; private set; }

        

        /// <summary>
        /// Gets the ac grid voltage presets
        /// </summary>
        public IAcGridVoltagePresets AcGridVoltagePresets { get; private set; }

        /// <summary>
        /// Gets the ac grid frequency presets
        /// </summary>
        public IAcGridFrequencyPresets AcGridFrequencyPresets { get; private set; }

        /// <summary>
        /// Gets the ac grid voltage settings
        /// </summary>
        public IAcGridVoltageSettings AcGridVoltageSettings { get; private set; }

        /// <summary>
        /// Gets the ac grid frequency settings
        /// </summary>
        public IAcGridFrequencySettings AcGridFrequencySettings { get; private set; }

        /// <summary>
        /// Gets the ac grid voltage settings monitoring
        /// </summary>
        public IAcGridSettingsMonitoring AcGridVoltageSettingsMonitoring { get; private set; }

        /// <summary>
        /// Gets the ac grid frequency settings monitoring
        /// </summary>
        public IAcGridSettingsMonitoring AcGridFrequencySettingsMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl Sequence Configuration interface
        /// </summary>
        public IBatControlSequenceConfig BatControlSequenceConfig { get; private set; }

        /// <summary>
        /// Gets the BatControl Sequence Configuration monitoring
        /// </summary>
        public IBatControlSequenceConfigMonitoring BatControlSequenceConfigMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl Block Configuration interface
        /// </summary>
        public IBatControlBlockConfig BatControlBlockConfig { get; private set; }

        /// <summary>
        /// Gets the BatControl Block Configuration monitoring interface
        /// </summary>
        public IBatControlBlockConfigMonitoring BatControlBlockConfigMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl Stop Criterion Configuration interface
        /// </summary>
        public IBatControlStopCriterionConfig BatControlStopCriterionConfig { get; private set; }

        /// <summary>
        /// Gets the BatControl Stop Criterion Configuration monitoring interface
        /// </summary>
        public IBatControlStopCriterionConfigMonitoring BatControlStopCriterionConfigMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl Action Configuration interface
        /// </summary>
        public IBatControlActionConfig BatControlActionConfig { get; private set; }

        /// <summary>
        /// Gets the BatControl Action Configuration monitoring interface
        /// </summary>
        public IBatControlActionConfigMonitoring BatControlActionConfigMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl SequenceRun interface
        /// </summary>
        public IBatControlSequenceRun BatControlSequenceRun { get; private set; }

        /// <summary>
        /// Gets the BatControl SequenceRun monitoring interface
        /// </summary>
        public IBatControlSequenceRunMonitoring BatControlSequenceRunMonitoring { get; private set; }

        /// <summary>
        /// Gets the BatControl Battery Configuration interface
        /// </summary>
        public IBatControlBatteryConfig BatControlBatteryConfig { get; private set; }

        #endregion ISystem implementation

        #region dispose

        /// <summary>
        /// Dispose all resources
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing. The flag is set only after Dispose(true) returns, so if
            // that throws the object stays undisposed and a later call tries again.
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        /// <summary>
        /// Dispose all resources
        /// </summary>
        /// <param name="calledFromDispose">called from dispose</param>
        private void Dispose(bool calledFromDispose)
        {
            // Only the explicit path unsubscribes from the connection. From the finalizer,
            // referenced managed objects may already have been finalized, so nothing is touched.
            if (calledFromDispose == true)
            {
                if (TopConIo != null)
                {
                    TopConIo.OnConnectionChanged -= ConnectionChanged;
                }
            }
        }

        // Finalizer
        ~TopCon5System() 
        {
            // While this object is still subscribed, the connection's event keeps it reachable.
            // This therefore runs only once the connection itself is unreachable.
            Dispose(false); 
        }

        #endregion dispose

        #region system initialization
        /// <summary>
        /// Configures the interfaces for the system
        /// </summary>
        /// <param name="topConIo">the topconnection of the system</param>
        private bool InitSystemTopology(ITopConIo topConIo)
        {
            lock (SystemLock)
            {
                // Clearing happens before the null and connection checks, so every call discards
                // all devices and interfaces first, even with a null or disconnected connection.
                _devices.Clear();
                ResetSystem();

                if (topConIo == null)
                {
                    return false;
                }

                // A disconnected connection returns true with an empty system, so IsConnected then
                // reports false.
                if (topConIo.IsConnected)
                {
                    switch (topConIo.DeviceType)
                    {
                        case G5DeviceType.Undefined:
                            // nothing to do
                            break;
                        case G5DeviceType.PoC:
                            // Must run before QuerySystemConfiguration, which reads
                            // DeviceOverview. If the interfaces were still null from ResetSystem,
                            // the query would always fail and fall back to the single local
                            // device.
                            InitSystemInterfaces(topConIo);
                            if (QuerySystemConfiguration(topConIo) == false)
                            {
                                // Fallback when the device overview gives no target list: the
                                // local unit is modelled as one device with one controller board
                                // at the local board id. _connectedTargetId keeps whatever
                                // QuerySystemConfiguration took from GetLocalTargetId, or
                                // otherwise its reset value.
                                var controllerBoard = new ControllerBoard(_valueItemFactory, _valueItemHelper, topConIo, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId);
                                var device = new TopCon5Device(_valueItemFactory, _valueItemHelper, topConIo, TopCon5Io.LocalDeviceId, controllerBoard);
                                device.InitDeviceTopology();
                                _devices.Add(device.DeviceId, device);
                            }
                            break;
                        case G5DeviceType.PoConSim:
                            // The simulator type gets no system interfaces, so every interface
                            // property stays null from ResetSystem. Its one device holds a single
                            // converter board at the local ids. Code that reads SystemState,
                            // ActiveInterfaceControl and the rest must expect null here.
                            var converterBoards = new List<IConverterBoard>();
                            converterBoards.Add(new ConverterBoard(_valueItemFactory, _valueItemHelper, topConIo, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId));
                            var device2 = new TopCon5Device(_valueItemFactory, _valueItemHelper, topConIo, TopCon5Io.LocalDeviceId, converterBoards);
                            device2.InitDeviceTopology();
                            _devices.Add(device2.DeviceId, device2);
                            break;
                        // An unrecognised device type leaves the system empty and returns false.
                        // Undefined also leaves it empty but returns true.
                        default:
                            // unknown device type
                            return false;
                    }
                }
                return true;
            }                     
        }

        /// <summary>
        /// Is called when the system is connected or disconnected
        /// </summary>
        /// <param name="topConIo">the topconnection</param>
        private void ConnectionChanged(ITopConIo topConIo)
        {
            // Rebinds the handler to the connection object carried by the event. Unsubscribing
            // first keeps exactly one subscription even when the same object arrives again,
            // because -= followed by += leaves a single handler. A null argument leaves TopConIo
            // null and unsubscribed.
            if (TopConIo != null)
            {
                TopConIo.OnConnectionChanged -= ConnectionChanged;
            }
            TopConIo = topConIo;
            if (TopConIo != null)
            {
                TopConIo.OnConnectionChanged += ConnectionChanged;
            }

            // Runs on connect and disconnect alike. On disconnect it empties the device list and
            // nulls every interface before subscribers are notified.
            InitSystemTopology(topConIo);
            if (topConIo != null && topConIo.IsConnected)
            {
                // Runs only with a live connection, and before the wait, so the registration is
                // written even if the device never reaches a listed state.
                ConfigureActiveInterface();

                // If connected, wait until the device is ready
                var readyStates = new List<G5State> { G5State.NotReady, G5State.VoltageOn, G5State.VoltageOnLeave, G5State.Ready };
                // Blocks the thread that raised the connection event for up to about 2000 ms,
                // polling every 100 ms (about 20 polls). The result is not used: OnSystemChanged
                // fires whether or not a listed state was reached.
                WaitForState(readyStates, 2000);
            }            

            // Raised synchronously on the same thread, after the topology rebuild, registration
            // and wait, so handlers see the new devices and interfaces. An exception in a handler
            // propagates back into the connection's event raiser.
            OnSystemChanged?.Invoke(this);
        }

        private void ConfigureActiveInterface()
        {
            string interfaceName;
            string connectionType;
            ActiveInterfaceGroupId interfaceId;

            // get connection configuration
            var connectionConfig = TopConIo.GetConnectionConfig();

            // get connection type
            switch (connectionConfig)
            {
                // Ethernet connections are labelled by their target port number. Serial links
                // share one fixed label, and anything else is labelled "Unknown".
                case EthConfig ethConfig:
                    connectionType = ethConfig.TargetPortNr.ToString();
                    break;
                case Rs232TalkConfig _:
                    connectionType = "Serial/USB";
                    break;
                default:
                    connectionType = "Unknown";
                    break;
            }

            // get application type
            switch (_applicationType)
            {
                // G5Control, G5ESSControl and G5SASControl share the Application group. The two
                // API types share the Api group, and HMI and RCU share the Hmi_Rcu group. An
                // unmapped type registers "Unknown" with the Invalid group.
                case ApplicationType.G5Control:
                    interfaceName = "G5.Control";
                    interfaceId = ActiveInterfaceGroupId.Application;
                    break;
                case ApplicationType.G5ESSControl:
                    interfaceName = "G5.ESSControl";
                    interfaceId = ActiveInterfaceGroupId.Application;
                    break;
                case ApplicationType.G5SASControl:
                    interfaceName = "G5.SASControl";
                    interfaceId = ActiveInterfaceGroupId.Application;
                    break;
                case ApplicationType.G5NetApi:
                    interfaceName = "G5 .Net API";
                    interfaceId = ActiveInterfaceGroupId.Api;
                    break;
                case ApplicationType.G5WebApi:
                    interfaceName = "G5 Web API";
                    interfaceId = ActiveInterfaceGroupId.Api;
                    break;
                case ApplicationType.G5HMI:
                    interfaceName = "G5.HMI / G5 Web API";
                    interfaceId = ActiveInterfaceGroupId.Hmi_Rcu;
                    break;
                case ApplicationType.G5RCU:
                    interfaceName = "G5.RCU / G5 Web API";
                    interfaceId = ActiveInterfaceGroupId.Hmi_Rcu;
                    break;
                default:
                    interfaceName = "Unknown";
                    interfaceId = ActiveInterfaceGroupId.Invalid;
                    break;
            }

            // A ValueItemException from either write is swallowed, so registration is best effort.
            // If SetSelfName throws, SetSelfGroupId is never attempted. Other exception types
            // propagate to the caller, which for ConnectionChanged is the code raising the
            // connection event.
            try
            {
                // Only a PoC connection creates ActiveInterfaceControl in InitSystemInterfaces.
                // This check keeps other device types from dereferencing the null property.
                if (TopConIo.DeviceType == G5DeviceType.PoC)
                {
                    // These three application types register the bare name. All others get the
                    // connection type appended. For example, G5Control over Ethernet with target
                    // port 8001 registers "G5.Control - 8001", and over a serial link "G5.Control
                    // - Serial/USB".
                    if ((_applicationType == ApplicationType.G5HMI) || (_applicationType == ApplicationType.G5RCU) ||
                        (_applicationType == ApplicationType.G5WebApi))
                    {
                        ActiveInterfaceControl.SetSelfName(interfaceName);
                    }
                    else
                    {
                        ActiveInterfaceControl.SetSelfName(interfaceName + " - " + connectionType);
                    }
                    ActiveInterfaceControl.SetSelfGroupId(interfaceId);
                }
            }
            catch (ValueItemException)
            {
            }
        }


        /// <summary>
        /// Sets the application type and configures the device information value item
        /// </summary>
        /// <param name="applicationType">the application type</param>
        public void SetApplicationType(ApplicationType applicationType)
        {
            // Re-registers at once, without a connection check. The PoC guard and the catch in
            // ConfigureActiveInterface decide whether anything is written.
            _applicationType = applicationType;
            ConfigureActiveInterface();
        }

        /// <summary>
        /// Waits until the G5 is in one of the given states. This method blocks until the state is changed or the time out is reached
        /// </summary>
        /// <param name="stateList">the states to wait until</param>
        /// <param name="timeOut">the maximum time to block for time out</param>
        /// <returns>true if the device has reached one of the given states, false if timeOut reached</returns>
        private bool WaitForState(IList<G5State> stateList, uint timeOut)
        {
            // The first check runs before any elapsed-time test, so even a timeOut of 0 polls
            // once. Time spent in GetState counts toward the timeout, and the last sleep can
            // overshoot it by up to 100 ms.
            var stopWatch = new Stopwatch();
            try
            {
                stopWatch.Start();
                do
                {
                    // The state source is taken in this order: the system-level SystemState
                    // (present only for PoC), then the connected device's DeviceState, then the
                    // connected board's BoardState if that board is a converter board. With no
                    // source at all the method returns false at once instead of waiting out the
                    // timeout. The lock covers a single check and is never held across the sleep.
                    lock (SystemLock)
                    {
                        // get state from the system or the device
                        var state = SystemState ?? GetConnectedDevice()?.DeviceState as IState ?? ((GetConnectedDevice()?.GetConnectedBoard()) as IConverterBoard)?.BoardState as IState;
                        if (state == null)
                        {
                            return false;
                        }

                        // query the state
                        if (stateList.Contains(state.GetState()))
                        {
                            return true;
                        }
                    }
                    Thread.Sleep(100);

                } while (stopWatch.ElapsedMilliseconds < timeOut);

                return false;
            }
            finally
            {
                stopWatch.Stop();
            }
        }

        /// <summary>
        /// Queries the system configuration from the actual connected G5
        /// </summary>
        /// <param name="topConIo">the connection the query</param>
        /// <returns>true if the system configuration could be queried, false otherwise</returns>
        private bool QuerySystemConfiguration(ITopConIo topConIo)
        {
            // Stored before the list is checked, so it is kept even when this method returns
            // false. A null DeviceOverview leaves _connectedTargetId at its reset value.
            var connectedDevice = DeviceOverview?.GetLocalTargetId();
            if (connectedDevice != null)
            {
                _connectedTargetId = connectedDevice;
            }

            var deviceList = DeviceOverview?.GetTargetIds();
            // An empty or missing target list tells the caller to build the single local fallback
            // device instead.
            if ((deviceList == null) || (deviceList.Count == 0))
            {
                return false;
            }

            // Already empty when called from InitSystemTopology. Dictionary.Add throws
            // ArgumentException if two targets share a DeviceId, which stops the rebuild with only
            // the entries added so far.
            _devices.Clear();
            foreach (var target in deviceList)
            {
                var controllerBoard = new ControllerBoard(_valueItemFactory, _valueItemHelper, topConIo, target.DeviceId, target.SubBoardId);
                // Each reported target becomes a device with one controller board at the reported
                // sub-board id. The device id is cast to ushort because devices are keyed by
                // ushort.
                var device = new TopCon5Device(_valueItemFactory, _valueItemHelper, topConIo, (ushort) target.DeviceId, controllerBoard);               
                device.InitDeviceTopology();
                _devices.Add(device.DeviceId, device);
            }

            return true;
        }

        /// <summary>
        /// Initializes the TopCon5System Interfaces of the software logic
        /// </summary>
        /// <param name="topConIo">the connection with the system</param>
        private void InitSystemInterfaces(ITopConIo topConIo)
        {
            // DeviceOverview comes first because QuerySystemConfiguration depends on it. Each
            // Monitoring property is the same object as its control property, cast with 'as'. It
            // becomes null, not an exception, if that implementation lacks the monitoring
            // interface.
            DeviceOverview = new DeviceOverview(_valueItemFactory, _valueItemHelper, topConIo, this);
            DeviceOverviewMonitoring = DeviceOverview as IDeviceOverviewMonitoring;

            SystemState = new SystemState(_valueItemFactory, _valueItemHelper, topConIo, this);
            SystemStateMonitoring = SystemState as ISystemStateMonitoring;

            SystemCommands = new SystemCommands(_valueItemHelper, topConIo, this);

            ActualControlValues = new SystemActualControlValues(_valueItemFactory, _valueItemHelper, topConIo, this);
            ActualControlValuesMonitoring = ActualControlValues as IActualSystemControlValuesMonitoring;

            EthernetSettings = new EthernetSettings(_valueItemHelper, topConIo, this);

            ReferenceValues = new ReferenceValues(_valueItemFactory, _valueItemHelper, topConIo, this);
            ReferenceValuesMonitoring = ReferenceValues as IReferenceValuesMonitoring;

            ReferenceValuesMultiplexer = new ReferenceValuesMultiplexer(_valueItemFactory, _valueItemHelper, topConIo, this);
            ReferenceValuesMultiplexerMonitoring = ReferenceValuesMultiplexer as IReferenceValuesMultiplexerMonitoring;

            OutputControl = new OutputControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            OutputControlMonitoring = OutputControl as IOutputControlMonitoring;

            VoltageOutputControl = new VoltageOutputControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            VoltageOutputControlMonitoring = VoltageOutputControl as IVoltageOutputControlMonitoring;

            CurrentOutputControl = new CurrentOutputControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            CurrentOutputControlMonitoring = CurrentOutputControl as ICurrentOutputControlMonitoring;

            PowerOutputControl = new PowerOutputControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            PowerOutputControlMonitoring = PowerOutputControl as IPowerOutputControlMonitoring;

            ResistanceControl = new ResistanceControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            ResistanceControlMonitoring = ResistanceControl as IResistanceOutputControlMonitoring;

            ConductanceControl = new ConductanceControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            ConductanceControlMonitoring = ConductanceControl as IResistanceOutputControlMonitoring;

            OutputMeasurement = new OutputMeasurement(_valueItemFactory, _valueItemHelper, topConIo, this);
            OutputMeasurementMonitoring = OutputMeasurement as IOutputMeasurementMonitoring;

            Safety = new Safety(_valueItemFactory, _valueItemHelper, topConIo, this);
            SafetyMonitoring = Safety as ISafetyMonitoring;

            DischargeActivity = new DischargeActivity(_valueItemFactory, _valueItemHelper, topConIo, this);
            DischargeActivityMonitoring = DischargeActivity as IDischargeActivityMonitoring;

            PfcConfiguration = new PfcConfiguration(_valueItemFactory, _valueItemHelper, topConIo, this);
            PfcConfigurationMonitoring = PfcConfiguration as IPfcConfigurationMonitoring;

            HighCapacity = new HighCapacity(_valueItemFactory, _valueItemHelper, topConIo, this);
            HighCapacityMonitoring = HighCapacity as IHighCapacityMonitoring;

            Sense = new Sense(_valueItemFactory, _valueItemHelper, topConIo, this);
            SenseMonitoring = Sense as ISenseMonitoring;

            SystemFanControl = new SystemFanControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            SystemFanControlMonitoring = SystemFanControl as IFanControlMonitoring;

            SystemTypePlate = new SystemTypePlate(_valueItemFactory, _valueItemHelper, topConIo);
            SystemTypePlateMonitoring = SystemTypePlate as ISystemTypePlateMonitoring;

            LoadProtect = new LoadProtect(_valueItemFactory, _valueItemHelper, topConIo, this);
            LoadProtectMonitoring = LoadProtect as ILoadProtectMonitoring;

            FunctionGeneratorManagement = new FunctionGeneratorManagement(_valueItemFactory, _valueItemHelper, topConIo, this);
            FunctionGeneratorManagementMonitoring = FunctionGeneratorManagement as IFunctionGeneratorManagementMonitoring;

            FunctionGeneratorSequenceControl = new FunctionGeneratorSequenceControl(_valueItemFactory, _valueItemHelper, topConIo, this);
            FunctionGeneratorSequenceControlMonitoring = FunctionGeneratorSequenceControl as IFunctionGeneratorSequenceControlMonitoring;

            FunctionGeneratorBlockConfiguration = new FunctionGeneratorBlockConfiguration(_valueItemFactory, _valueItemHelper, topConIo, this);
            FunctionGeneratorBlockConfigurationMonitoring = FunctionGeneratorBlockConfiguration as IFunctionGeneratorBlockConfigurationMonitoring;

            MultiUnitSystemConfigurationQuery = new MultiUnitSystemConfigurationQuery(_valueItemFactory, _valueItemHelper, topConIo, this);
            MultiUnitSystemConfigurationQueryMonitoring = MultiUnitSystemConfigurationQuery as IMultiUnitSystemConfigurationQueryMonitoring;

            MultiUnitSystemConfiguration = new MultiUnitSystemConfiguration(_valueItemFactory, _valueItemHelper, topConIo, this);
            MultiUnitSystemConfigurationMonitoring = MultiUnitSystemConfiguration as IMultiUnitSystemConfigurationMonitoring;

            FirmwareBroadcast = new FirmwareBroadCast(_valueItemFactory, _valueItemHelper, topConIo, this);
            FirmwareBroadcastMonitoring = FirmwareBroadcast as IFirmwareUpdateMonitoring;

            IncidentHistoryLists = new SystemIncidentHistoryLists(new SystemWrapper(this));

            SolarArraySimulation = new SolarArraySimulation(_valueItemHelper, topConIo, this);

            OutputIntegrator = new OutputIntegrator(_valueItemHelper, topConIo, this);

            TimeStamp = new TimeStamp(_valueItemFactory, _valueItemHelper, topConIo, this);
            TimeStampMonitoring = TimeStamp as ITimeStampMonitoring;

            FirmwareVersionsOverview = new SystemFirmwareVersions(_valueItemHelper, topConIo, this);

            SystemReversePolarityProtection = new SystemReversePolarityProtection(_valueItemFactory, _valueItemHelper, topConIo, this);
            SystemReversePolarityProtectionMonitoring = SystemReversePolarityProtection as ISystemReversePolarityProtectionMonitoring;

            ConnectionWatchdog = new ConnectionWatchdog(_valueItemFactory, _valueItemHelper, topConIo, this);
            ConnectionWatchdogMonitoring = ConnectionWatchdog as IConnectionWatchdogMonitoring;

            CrashRecordEventLists = new SystemCrashRecordEventLists(this);

            ActiveInterfaceInformation = new ActiveInterfaceInformation(_valueItemFactory, _valueItemHelper, topConIo);
            ActiveInterfaceInformationMonitoring = ActiveInterfaceInformation as IActiveInterfaceInformationMonitoring;

            ActiveInterfaceControl = new ActiveInterfaceControl(_valueItemFactory, _valueItemHelper, topConIo);
            ActiveInterfaceControlMonitoring = ActiveInterfaceControl as IActiveInterfaceControlMonitoring;

            // The presets have no monitoring counterpart and receive no back reference to this
            // system.
            AcGridVoltagePresets = new AcGridVoltagePresets(_valueItemHelper, topConIo);
            AcGridFrequencyPresets = new AcGridFrequencyPresets(_valueItemHelper, topConIo);
            AcGridVoltageSettings = new AcGridVoltageSettings(_valueItemFactory, _valueItemHelper, topConIo, this);
            AcGridVoltageSettingsMonitoring = AcGridVoltageSettings as IAcGridSettingsMonitoring;
            AcGridFrequencySettings = new AcGridFrequencySettings(_valueItemFactory, _valueItemHelper, topConIo, this);
            AcGridFrequencySettingsMonitoring = AcGridFrequencySettings as IAcGridSettingsMonitoring;

            BatControlSequenceConfig = new BatControlSequenceConfig(_valueItemFactory, _valueItemHelper, topConIo, this);
            BatControlSequenceConfigMonitoring = BatControlSequenceConfig as IBatControlSequenceConfigMonitoring;

            BatControlBlockConfig = new BatControlBlockConfig(_valueItemFactory, _valueItemHelper, topConIo, this);
            BatControlBlockConfigMonitoring = BatControlBlockConfig as IBatControlBlockConfigMonitoring;

            BatControlStopCriterionConfig = new BatControlStopCriterionConfig(_valueItemFactory, _valueItemHelper, topConIo, this);
            BatControlStopCriterionConfigMonitoring = BatControlStopCriterionConfig as IBatControlStopCriterionConfigMonitoring;

            BatControlActionConfig = new BatControlActionConfig(_valueItemFactory, _valueItemHelper, topConIo, this);
            BatControlActionConfigMonitoring = BatControlActionConfig as IBatControlActionConfigMonitoring;

            BatControlSequenceRun = new BatControlSequenceRun(_valueItemFactory, _valueItemHelper, topConIo, this);
            BatControlSequenceRunMonitoring = BatControlSequenceRun as IBatControlSequenceRunMonitoring;

            BatControlBatteryConfig = new BatControlBatteryConfig(_valueItemHelper, topConIo, this);
        }

        /// <summary>
        /// Reset the systems, setting all no more accessible ValueItems to null
        /// </summary>
        private void ResetSystem()
        {
            // Called with SystemLock held. Afterwards every interface property stays null until
            // InitSystemInterfaces runs again, which happens only for PoC connections. The
            // connected target id returns to a fresh TargetId.
            _connectedTargetId = new TargetId();

            DeviceOverview = null;
            DeviceOverviewMonitoring = null;
            SystemState = null;
            SystemStateMonitoring = null;
            SystemCommands = null;
            ActualControlValues = null;
            ActualControlValuesMonitoring = null;
            EthernetSettings = null;
            ReferenceValues = null;
            ReferenceValuesMonitoring = null;
            ReferenceValuesMultiplexer = null;
            ReferenceValuesMultiplexerMonitoring = null;
            OutputControl = null;
            OutputControlMonitoring = null;
            VoltageOutputControl = null;
            VoltageOutputControlMonitoring = null;
            CurrentOutputControl = null;
            CurrentOutputControlMonitoring = null;
            PowerOutputControl = null;
            PowerOutputControlMonitoring = null;
            ResistanceControl = null;
            ResistanceControlMonitoring = null;
            ConductanceControl = null;
            ConductanceControlMonitoring = null;
            OutputMeasurement = null;
            OutputMeasurementMonitoring = null;
            Safety = null;
            SafetyMonitoring = null;
            DischargeActivity = null;
            DischargeActivityMonitoring = null;
            PfcConfiguration = null;
            PfcConfigurationMonitoring = null;
            HighCapacity = null;
            HighCapacityMonitoring = null;
            Sense = null;
            SenseMonitoring = null;
            SystemFanControl = null;
            SystemFanControlMonitoring = null;
            // The order of these assignments has no effect. They only drop references and dispose
            // nothing.
            SystemTypePlateMonitoring = null;
            SystemTypePlate = null;
            LoadProtect = null;
            LoadProtectMonitoring = null;
            FunctionGeneratorManagement = null;
            FunctionGeneratorManagementMonitoring = null;
            FunctionGeneratorSequenceControl = null;
            FunctionGeneratorSequenceControlMonitoring = null;
            FunctionGeneratorBlockConfiguration = null;
            FunctionGeneratorBlockConfigurationMonitoring = null;
            MultiUnitSystemConfigurationQuery = null;
            MultiUnitSystemConfigurationQueryMonitoring = null;
            MultiUnitSystemConfiguration = null;
            MultiUnitSystemConfigurationMonitoring = null;
            FirmwareBroadcast = null;
            FirmwareBroadcastMonitoring = null;
            IncidentHistoryLists = null;
            SolarArraySimulation = null;
            OutputIntegrator = null;
            TimeStamp = null;
            TimeStampMonitoring = null;
            FirmwareVersionsOverview = null;
            SystemReversePolarityProtection = null;
            SystemReversePolarityProtectionMonitoring = null;
            ConnectionWatchdog = null;
            ConnectionWatchdogMonitoring = null;
            CrashRecordEventLists = null;
            ActiveInterfaceInformation = null;
            ActiveInterfaceInformationMonitoring = null;
            ActiveInterfaceControl = null;
            ActiveInterfaceControlMonitoring = null;
            AcGridVoltagePresets = null;
            AcGridFrequencyPresets = null;
            AcGridVoltageSettings = null;
            AcGridVoltageSettingsMonitoring = null;
            AcGridFrequencySettings = null;
            AcGridFrequencySettingsMonitoring = null;
            BatControlSequenceConfig = null;
            BatControlSequenceConfigMonitoring = null;
            BatControlBlockConfig = null;
            BatControlBlockConfigMonitoring = null;
            BatControlStopCriterionConfig = null;
            BatControlStopCriterionConfigMonitoring = null;
            BatControlActionConfig = null;
            BatControlActionConfigMonitoring = null;
            BatControlSequenceRun = null;
            BatControlSequenceRunMonitoring = null;
            BatControlBatteryConfig = null;
        }

        /// <summary>
        /// Gets all boards of G5 system
        /// </summary>
        /// <returns></returns>
        private IList<IBoard> GetAllBoards()
        {
            var boardList = new List<IBoard>();
            lock (SystemLock)
            {
                // Within each device the controller board is listed before its converter boards,
                // which sets the match order in GetDeviceTypeFromTargetId.
                foreach (var device in GetDevices())
                {
                    var controller = device.GetControllerBoard();
                    if (controller != null)
                    {
                        boardList.Add(controller);
                    }

                    var converters = device.GetConverterBoards();
                    if (converters.Any())
                    {
                        boardList.AddRange(converters);
                    }
                }
            }
            return boardList;
        }

        /// <summary>
        /// Sends the event in a thread.
        /// </summary>
        private void FireOnSystemChangedAsync()
        {
            // GetInvocationList takes a snapshot, so handlers added or removed afterwards do not
            // affect this call. Each handler runs on its own thread-pool task, so handlers may run
            // concurrently and in any order. An exception in one stays in its task and neither
            // stops the others nor reaches the caller.
            var invocationList = OnSystemChanged?.GetInvocationList();
            if (invocationList != null)
            {
                foreach (var singleInvocation in invocationList)
                {
                    // Entries that are not SystemChangedDelegate are skipped instead of throwing.
                    var onSystemChangedHandler = singleInvocation as SystemChangedDelegate;
                    if (onSystemChangedHandler != null)
                    {
                        Task.Run(() => onSystemChangedHandler(this));
                    }
                }
            }
        }
        #endregion system initialization
    }
}
