using System.Collections.Generic;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.DeviceControl.CommonSystem;
using System;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Reduced Interface for access & test operation to Ixmeto TopCon devices from Test-PC.
    /// </summary>
    public sealed class G5FactorySystem : G5SystemBase<FactoryDevice, FactoryControllerBoard, FactoryConverterBoard>
    {
        /// <summary>
        /// This field is created lazily by Instance and is never reset in the code shown, so a
        /// created instance is reused for the lifetime of the process.
        /// </summary>
        private static G5FactorySystem _g5FactorySystemForSingletonReplacement = null;

        private SystemFirmwareUpdate _systemFirmwareUpdate;
        private List<FactoryDevice> _factoryDeviceList;
        private IncidentHistory _incidentHistory;
        private LicenseManagement _licensingMgr;
        private FactoryLicenseInformation _factoryLicenseInformation;

        /// <summary>
        /// Initializes a system that connects to the currently selected controller type.
        /// This property is only available for backward compatibility with the older API interface, to check the custom system instead of this one.
        /// <see cref="G5ConnectSystem.SetApplicationType(ApplicationType)"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="Exception"/>
        public static G5FactorySystem Instance
        {
            get
            {
                // The first access creates the instance without locking, so the first call from
                // concurrent threads can create more than one instance.
                if (_g5FactorySystemForSingletonReplacement != null)
                {
                    return _g5FactorySystemForSingletonReplacement;
                }

                _g5FactorySystemForSingletonReplacement = CreateSystem();

                return _g5FactorySystemForSingletonReplacement;
            }
        }

        /// <summary>
        /// Sets the system to communicate with.
        /// Only to be used if the singleton Instance is used.
        /// <see cref="G5ConnectSystem.Instance"/>.
        /// </summary>
        /// <param name="applicationType">The type of application that is supposed to be used.</param>
        /// <exception cref="NullReferenceException"/>
        [Obsolete("SetApplicationType is only to be used if the singleton Instance is used.")]
        public static void SetApplicationType(ApplicationType applicationType)
        {
            // This requires Instance to have been read before; a system built with CreateSystem is
            // not reached from here.
            if (_g5FactorySystemForSingletonReplacement == null)
            {
                throw new NullReferenceException("Instance of G5FactorySystem is null.");
            }

            ((TopCon5System)_g5FactorySystemForSingletonReplacement.SystemMediator.LogicSystem.System).SetApplicationType(applicationType);
        }

        /// <summary>
        /// System to communicate with.
        /// </summary>
        /// <param name="applicationType">The type of application that is supposed to be used.</param>
        public static G5FactorySystem CreateSystem(ApplicationType applicationType = ApplicationType.Factory)
        {
            // Each call builds its own mediator and logic system, independent of the singleton.
            SystemMediator systemMediator = new SystemMediator(new LogicSystemFactory().GetLogicG5System(applicationType));
            return new G5FactorySystem(systemMediator);
        }

        private G5FactorySystem(SystemMediator systemMediator)
            : base(systemMediator)
        {
            CallerId = (byte)ApplicationLogic.Base.CallerId.External;

            // Devices and sub-services are only built once this event reports a connection; until
            // then most getters throw or return null.
            SystemMediator.ConnectionDriver.ConnectionChanged += ConnectionChangedHandler;
        }

        /// <summary>
        /// Provides an reference to the access of the incident history. <see cref="IncidentHistory"/>.
        /// </summary>
        /// <returns><see cref="IncidentHistory"/></returns>
        public IncidentHistory GetIncidentHistory()
        {
            // The incident history is null until a connection is made, so the check ensures a
            // caller gets no stale null.
            ThrowExceptionIfNotInitialized();

            return _incidentHistory;
        }

        /// <summary>
        /// provides a list of all devices that were connected at the time of the connection establishment.
        /// </summary>
        /// <returns>List of all connected devices</returns>
        public override List<FactoryDevice> GetDeviceList()
        {
            ThrowExceptionIfNotInitialized();

            return this._factoryDeviceList;
        }

        /// <summary>
        /// Gets a device specified by the given device Id.
        /// </summary>
        /// <param name="deviceId">Device id of the specified device.</param>
        /// <returns>The specified device or <c>null</c> if none is available.</returns>
        public override FactoryDevice GetDevice(ushort deviceId)
        {
            ThrowExceptionIfNotInitialized();

            // The search is linear over the device list built at the last connect; a device
            // attached later is not found.
            foreach (FactoryDevice cDevice in _factoryDeviceList)
            {
                if (cDevice.DeviceId == deviceId)
                {
                    return cDevice;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the device the device that is currently connected.
        /// </summary>
        /// <returns>Device that is currently connected.</returns>
        public override FactoryDevice GetConnectedDevice()
        {
            // Maps the mediator's device onto the matching factory wrapper by id; if the id is not
            // in the cached list, the result is null.
            Device device = SystemMediator.GetConnectedDevice();
            if (device == null)
            {
                return null;
            }

            return GetDevice(device.DeviceId);
        }

        /// <summary>
        /// Provides a reference to the access of the system firmware update. <see cref="BroadcastFirmwareUpdate"/>
        /// </summary>
        /// <returns><see cref="BroadcastFirmwareUpdate"/></returns>
        public BroadcastFirmwareUpdate GetFirmwareUpdate()
        {
            // There is no initialization check here, so the firmware update object returns null
            // while disconnected; the two license getters below behave the same way.
            return _systemFirmwareUpdate;
        }

        /// <summary>
        /// Provides access to the License Management system features. <see cref="LicenseManagement"/>
        /// </summary>
        /// <returns><see cref="LicenseManagement"/></returns>
        public LicenseManagement GetLicenseManagement()
        {
            return _licensingMgr;
        }

        /// <summary>
        /// Provides access to the license query system. <see cref="FactoryLicenseInformation"/>
        /// </summary>
        /// <returns><see cref="FactoryLicenseInformation"/></returns>
        public FactoryLicenseInformation GetFactoryLicenseInformation()
        {
            return _factoryLicenseInformation;
        }

        private void ConnectionChangedHandler(bool connected)
        {
            SetConnection(connected, SystemMediator.LogicSystem.System);
        }

        private void SetConnection(bool connected, ISystem system)
        {
            // Initialized is set again right after the base call, so this class's state follows
            // the raw connection flag only.
            base.SetConnection(connected, CallerId);
            Initialized = connected;

            if (connected)
            {
                // build the device list
                _factoryDeviceList = new List<FactoryDevice>();

                // Each device's incident history list is collected in the same order as the device
                // list, so the combined history lines up with the devices by index.
                IList<IList<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>> incidentHistories = new List<IList<Ixmeto.Common.DeviceControl.Board.IIncidentHistory>>();
                foreach (Device device in SystemMediator.GetDevices())
                {
                    // A fresh wrapper is built per device on every connect; the previous wrappers
                    // were released on disconnect.
                    FactoryDevice nextDevice = new FactoryDevice(device, system, SystemMediator.LogicSystem.TopConIo, SystemMediator.ConnectionDriver, SystemMediator.LogicSystem.LicensingOptionsManager);
                    _factoryDeviceList.Add(nextDevice);
                    incidentHistories.Add(nextDevice.IncidentHistoryList);
                }

                // Sub-services are recreated on every connect and marked connected at once with
                // the external caller id.
                _incidentHistory = new IncidentHistory(system.IncidentHistoryLists, incidentHistories, Logger);
                _incidentHistory.SetConnection(true, (byte)ApplicationLogic.Base.CallerId.External);

                _systemFirmwareUpdate = new SystemFirmwareUpdate(system, Logger);
                _systemFirmwareUpdate.SetConnection(true, (byte)ApplicationLogic.Base.CallerId.External);

                _licensingMgr = new LicenseManagement(SystemMediator, SystemMediator.LogicSystem.LicensingOptionsManager, Logger, (byte)ApplicationLogic.Base.CallerId.External);
                _licensingMgr.SetConnection(true, (byte)ApplicationLogic.Base.CallerId.External);

                _factoryLicenseInformation = new FactoryLicenseInformation(SystemMediator.LogicSystem.LicensingOptionsManager, Logger, (byte)ApplicationLogic.Base.CallerId.External);
                _factoryLicenseInformation.SetConnection(true, (byte)ApplicationLogic.Base.CallerId.External);
            }
            else
            {
                if (_factoryDeviceList != null)
                {
                    foreach (FactoryDevice device in _factoryDeviceList)
                    {
                        // Devices are released before the list is cleared, so each wrapper can
                        // detach from the connection first.
                        device.Release();
                    }

                    _factoryDeviceList.Clear();
                }

                if (_incidentHistory != null)
                {
                    _incidentHistory.SetConnection(false, (byte)ApplicationLogic.Base.CallerId.External);
                    // Each sub-service is marked disconnected and then dropped, so the getters
                    // return null until the next connect.
                    _incidentHistory = null;
                }

                if (_systemFirmwareUpdate != null)
                {
                    _systemFirmwareUpdate.SetConnection(false, (byte)ApplicationLogic.Base.CallerId.External);
                    _systemFirmwareUpdate = null;
                }

                if (_licensingMgr != null)
                {
                    // The license manager is disconnected with caller id 0, unlike the external id
                    // used for the other sub-services.
                    _licensingMgr.SetConnection(false, 0);
                    _licensingMgr = null;
                }

                if (_factoryLicenseInformation != null)
                {
                    _factoryLicenseInformation.SetConnection(false, (byte)ApplicationLogic.Base.CallerId.External);
                    _factoryLicenseInformation = null;
                }
            }
        }
    }
}
