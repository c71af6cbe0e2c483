/*
 * Sets up the API's connection to the device system and hands out Device wrappers for the devices
 * it finds. The constructor fixes the culture to en-US, initialises the shared device object item
 * repository, stores the logic system and creates the ConnectionDriver. The connection and
 * user-level methods then call straight through to that driver. Device lookups build Device
 * objects, each with its own DeviceWorker carrying CallerId, and return null when not connected.
 * The connected-device wrapper is cached until ResetConnectedDevice clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.BootStrapping;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;

namespace Ixmeto.G5.Api.System.Internals
{
    /// <summary>
    /// The SystemMediator is a wrapper for the actual topcon and all internal functionality.
    /// It contains the general data used for connection, for the system, user management and
    /// all devices.
    /// This class is only intentionally for internal usage.
    /// </summary>
    internal class SystemMediator
    {
        #region Construction

        internal SystemMediator(ILogicSystem logicSystem)
        {
            try
            {
                // Setting both the current thread and the process-wide defaults makes number and
                // date formatting follow en-US regardless of the machine locale. This holds on
                // this thread and on threads that have not set their own culture.
                CultureInfo culture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;

                // The repository is a shared singleton and is initialised before logicSystem is
                // checked for null. This side effect therefore happens even when the constructor
                // then throws.
                IDeviceObjectItemsBuilder deviceObjectItemsBuilder = new DeviceObjectItemsBuilder(Logger);
                DeviceObjectItemRepository.Instance.Init(deviceObjectItemsBuilder);

                LogicSystem = logicSystem ?? throw new ArgumentNullException(nameof(logicSystem));
                // CallerId has not been assigned at this point, so the driver receives the byte
                // default 0. Setting CallerId later does not change the value already passed here.
                ConnectionDriver = new ConnectionDriver(Logger, LogicSystem.TopConIo, LogicSystem.System, CallerId);
            }
            catch (Exception ex)
            {
                // The exception is logged with its full text and rethrown with a bare throw, which
                // keeps the original stack trace.
                Logger.LogError("Connection.Constructor() caught an exception: " + ex);
                throw;
            }
        }

        #endregion Construction

        #region Properties

        internal ILogicSystem LogicSystem { get; }

        /// <summary>
        /// A static initializer, so the logger exists before any constructor runs and is available
        /// in the constructor's catch block.
        /// </summary>
        internal static ILogging Logger = TopCon5ApiAssemblyLogging.Instance.AssemblyLogger;

        internal ConnectionDriver ConnectionDriver { get; }

        /// <summary>
        /// Read when each DeviceWorker is created, so a change affects only workers created
        /// afterwards. A cached connected device picks up the change only after
        /// ResetConnectedDevice.
        /// </summary>
        internal byte CallerId { get; set; }

        #endregion Properties

        #region Methods

        #region HandleConnection

        internal UserLevelType GetUserLevelType()
        {
            return ConnectionDriver.GetUserLevelType();
        }

        internal void SetUserLevel(UserLevelType userLevel, string passWord)
        {
            ConnectionDriver.SetUserLevel(userLevel, passWord);
        }

        internal G5DeviceType GetDeviceType(ushort deviceId, ushort boardId)
        {
            // Both ids are narrowed to byte without a check, so values above 255 wrap: a deviceId
            // of 257 becomes 1.
            TargetId targetId = new TargetId((byte)deviceId, (byte)boardId);
            // When LogicSystem.System is null, the default G5DeviceType value comes back instead
            // of an exception.
            return LogicSystem.System?.GetDeviceTypeFromTargetId(targetId) ?? default(G5DeviceType);
        }

        internal IDeviceObjectItem GetDeviceObjectItem(
            G5DeviceType deviceType,
            ushort objectGroupIndex,
            ushort objectIndex)
        {
            // objectIndex is narrowed to byte while objectGroupIndex is passed as is, so an
            // objectIndex of 300 looks up index 44.
            return DeviceObjectItemRepository.Instance.GetDeviceObjectItem(deviceType, objectGroupIndex, (byte)objectIndex);
        }

        /// <summary>
        /// Every Connect overload forwards its arguments unchanged to the ConnectionDriver overload
        /// with the same parameters. The shorter overloads leave the omitted settings to the
        /// driver.
        /// </summary>
        internal bool Connect(int comPortNumber, int baudRate, int readTimeout)
        {
            return ConnectionDriver.Connect(comPortNumber, baudRate, readTimeout);
        }

        internal bool Connect(int comPortNumber, int baudRate)
        {
            return ConnectionDriver.Connect(comPortNumber, baudRate);
        }

        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber, int answerTimeout, bool enableWatchdog)
        {
            return ConnectionDriver.Connect(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber, answerTimeout, enableWatchdog);
        }

        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber, int answerTimeout)
        {
            return ConnectionDriver.Connect(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber, answerTimeout);
        }

        internal bool Connect(string targetIpAddress, ushort targetPortNumber, string hostIpAddress, ushort hostPortNumber)
        {
            return ConnectionDriver.Connect(targetIpAddress, targetPortNumber, hostIpAddress, hostPortNumber);
        }

        internal bool Connect(string targetIpAddress, ushort targetPortNumber, int answerTimeout)
        {
            return ConnectionDriver.Connect(targetIpAddress, targetPortNumber, answerTimeout);
        }

        internal bool Connect(string targetIpAddress, ushort targetPortNumber)
        {
            return ConnectionDriver.Connect(targetIpAddress, targetPortNumber);
        }

        internal bool IsConnected => ConnectionDriver.IsConnected;

        internal bool Disconnect()
        {
            return ConnectionDriver.Disconnect();
        }
        #endregion HandleConnection

        #region GetDevices

        internal List<Device> GetDevices()
        {
            // When not connected this returns null, not an empty list, so callers must check for
            // null.
            if (IsConnected)
            {
                List<Device> devices = new List<Device>();
                foreach (IDevice logicSystemDevice in LogicSystem.System.GetDevices())
                {
                    // A new Device and DeviceWorker are built on every call, so two calls give
                    // distinct wrappers for the same logic device.
                    Device device = new Device(
                        LogicSystem.System,
                        new DeviceWorker(logicSystemDevice, CallerId),
                        Logger,
                        ConnectionDriver,
                        LogicSystem.LicensingOptionsManager);

                    devices.Add(device);
                }

                return devices;
            }

            return null;
        }

        internal Device GetDevice(ushort deviceId)
        {
            if (IsConnected)
            {
                // Like GetDevices, this builds a fresh wrapper on each call and passes whatever
                // GetDevice returns into DeviceWorker without a check.
                IDevice logicSystemDevice = LogicSystem.System.GetDevice(deviceId);
                Device device = new Device(
                    LogicSystem.System,
                    new DeviceWorker(logicSystemDevice, CallerId),
                    Logger,
                    ConnectionDriver,
                    LogicSystem.LicensingOptionsManager);
                return device;
            }

            return null;
        }

        private Device _connectedDevice;
        internal Device GetConnectedDevice()
        {
            if (IsConnected)
            {
                // Only the first call while connected creates the wrapper. Later calls, even after
                // a disconnect and reconnect, return the same instance until ResetConnectedDevice
                // is called.
                if (_connectedDevice == null)
                {
                    IDevice logicSystemDevice = LogicSystem.System.GetConnectedDevice();
                    _connectedDevice = new Device(
                        LogicSystem.System,
                        new DeviceWorker(logicSystemDevice, CallerId),
                        Logger,
                        ConnectionDriver,
                        LogicSystem.LicensingOptionsManager);
                }

                return _connectedDevice;
            }

            // The cached wrapper is kept while disconnected; it is simply not returned.
            return null;
        }

        internal void ResetConnectedDevice()
        {
            // Clearing the cache makes the next GetConnectedDevice call while connected build a
            // new wrapper from the current connected device and CallerId.
            _connectedDevice = null;
        }

        #endregion GetDevices

        #endregion Methods
    }
}
