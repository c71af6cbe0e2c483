/*
 * Shared base for device wrappers that tracks the link's connection state and turns the worker's
 * low-level device interfaces into API objects. Construction subscribes to the connection driver's
 * ConnectionChanged event, stores the worker and then reports a connection. That report makes
 * SetConnection capture the device interfaces and build DeviceInformation. The state, reverse
 * polarity protection and multi-unit wrappers are instead created lazily by their getters and
 * cached. A disconnect unsubscribes from the driver, and Release clears the cached wrappers and
 * interfaces, so the getters return null or rebuild afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     Base class for all devices
    /// </summary>
    public abstract class
    DeviceBase<TControllerBoard, TConverterBoard> : ApiBase
        where TControllerBoard : ControllerBoard
        where TConverterBoard : ConverterBoard
    {
        /// <summary>
        /// Built eagerly in SetConnection; stays null when the type plate or time stamp is missing.
        /// </summary>
        private DeviceInformation _deviceInformation;
        /// <summary>
        /// Wrapper caches created lazily by GetState and GetDeviceReversePolarityProtection and
        /// cleared only by Release.
        /// </summary>
        private DeviceState _deviceStateInstance;
        private DeviceReversePolarityProtection _deviceReversPolarityProtectionInstance;
        private DeviceWorker _worker;

        /// <summary>
        ///     The connection driver
        /// </summary>
        private readonly ConnectionDriver _connectionDriver;

        /// <summary>
        /// Raw interfaces captured from _worker.Device on each connect and nulled by Release; the
        /// wrappers above are built from them.
        /// </summary>
        private IDeviceTypePlate _deviceTypePlate;
        private ApplicationLogic.Base.ITimeStamp _timeStamp;
        private IDeviceState _deviceState;
        private IMultiUnitDeviceConfigurationQuery _multiUnitDeviceConfigurationQuery;
        private IDeviceReversePolarityProtection _deviceReversePolarityProtection;
        private MultiUnitDeviceConfiguration _multiUnitDeviceConfiguration;

        /// <summary>
        ///     Gets the available converter boards.
        /// </summary>
        /// <returns>If any returns a list of ConverterBoards, null otherwise.</returns>
        public abstract List<TConverterBoard> GetConverterBoards();

        /// <summary>
        ///     Gets the available controller board.
        /// </summary>
        /// <returns>If found returns a ControllerBoard, null otherwise.</returns>
        public abstract TControllerBoard GetControllerBoard();

        /// <summary>
        ///     Gets the device identifier.
        /// </summary>
        /// <value>
        ///     The device identifier.
        /// </value>
        public ushort DeviceId => _worker.GetDeviceId();

        /// <summary>
        ///     Gets the device information.
        /// </summary>
        /// <returns>DeviceInformation instance.</returns>
        public DeviceInformation GetInformation()
        {
            // No connection check: returns whatever SetConnection last built, which is null before
            // a connect with both interfaces present or after Release.
            return _deviceInformation;
        }

        /// <summary>
        ///     Gets the device state.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public DeviceState GetState()
        {
            // A null interface, as before connect or after Release, gives null rather than an
            // exception.
            if (_deviceState == null)
                return null;
            try
            {
                // Created once and reused until Release clears it; the first call after a
                // reconnect then builds a new wrapper on the refreshed interface.
                if (_deviceStateInstance == null)
                    _deviceStateInstance = new DeviceState(_deviceState, Logger, CallerId);

                return _deviceStateInstance;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets the device reverse polarity protection information.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public DeviceReversePolarityProtection GetDeviceReversePolarityProtection()
        {
            // Same pattern as GetState: null without the captured interface, otherwise one cached
            // wrapper.
            if (_deviceReversePolarityProtection == null)
                return null;
            try
            {
                if (_deviceReversPolarityProtectionInstance == null)
                    _deviceReversPolarityProtectionInstance = new DeviceReversePolarityProtection(_deviceReversePolarityProtection, Logger, CallerId);
                return _deviceReversPolarityProtectionInstance;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     The system
        /// </summary>
        protected ISystem System { get; }

        /// <summary>
        ///     Gets the licensing options manager.
        /// </summary>
        protected ILicensingOptionsManager LicensingOptionsManager { get; }

        [ExcludeFromCodeCoverage]
        private DeviceBase()
        {
        }

        internal DeviceWorker Worker => _worker;

        internal DeviceBase(ISystem system, DeviceWorker deviceWorker, ILogging logger, ConnectionDriver connectionDriver, ILicensingOptionsManager licensingOptionsManager)
            : this(system, logger, connectionDriver, licensingOptionsManager)
        {
            // The worker must be set before ConnectionChanged(true), because SetConnection reads
            // _worker.Device.
            _worker = deviceWorker ?? throw new ArgumentNullException(nameof(deviceWorker));

            // Reports the initial connection directly instead of waiting for the driver to raise
            // the event.
            ConnectionChanged(true);
        }

        [ExcludeFromCodeCoverage]
        internal DeviceBase(ISystem system, ILogging logger, ConnectionDriver connectionDriver, ILicensingOptionsManager licensingOptionsManager)
            : base(logger)
        {
            System = system ?? throw new ArgumentNullException(nameof(system));
            _connectionDriver = connectionDriver ?? throw new ArgumentNullException(nameof(connectionDriver));
            LicensingOptionsManager = licensingOptionsManager ?? throw new ArgumentNullException(nameof(licensingOptionsManager));

            // The subscription is made once here; ConnectionChanged removes it on the first
            // disconnect.
            _connectionDriver.ConnectionChanged += ConnectionChanged;
        }

        internal void SetWorker(DeviceWorker deviceWorker)
        {
            // Only replaces the reference; interfaces captured from the previous worker stay in
            // place until the next SetConnection(true), while DeviceId uses the new worker at
            // once.
            _worker = deviceWorker;
        }

        private void ConnectionChanged(bool isConnected)
        {
            if (!isConnected)
            {
                // After the first disconnect this instance no longer receives driver
                // notifications, so a later reconnect is not seen through the event.
                _connectionDriver.ConnectionChanged -= ConnectionChanged;
            }
            SetConnection(isConnected, CallerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is stored before any wrapper is built, so the new wrappers receive the
            // current value.
            CallerId = callerId;
            Initialized = connected;

            if (connected)
            {
                _deviceTypePlate = _worker.Device.DeviceTypePlate;
                _timeStamp = _worker.Device.TimeStamp;
                // DeviceInformation needs both the type plate and the time stamp; if either is
                // missing it is set to null.
                if (_deviceTypePlate != null && _timeStamp != null)
                {
                    var productTypeService = new ProductTypeService(LicensingOptionsManager);
                    _deviceInformation = new DeviceInformation(_worker, _deviceTypePlate, _timeStamp, Logger, productTypeService, CallerId);
                    _deviceInformation.SetConnection(true, CallerId);
                }
                else
                    _deviceInformation = null;

                // Interfaces are re-read on every connect, but cached wrappers are not reset here,
                // so wrappers built earlier keep their old interfaces unless Release ran in
                // between.
                _deviceState = _worker.Device.DeviceState;
                _multiUnitDeviceConfigurationQuery = _worker.Device.MultiUnitDeviceConfigurationQuery;
                _deviceReversePolarityProtection = Worker.Device.DeviceReversePolarityProtection;
            }
            else
            {
                // Disconnect path: Initialized is already false, and the virtual Release clears
                // the captured state while the worker stays assigned.
                Release();
            }
        }

        internal virtual void Release()
        {
            // Drops wrappers and interfaces but leaves _worker and the driver subscription
            // untouched.
            _deviceInformation = null;
            _deviceReversPolarityProtectionInstance = null;
            _deviceStateInstance = null;
            _multiUnitDeviceConfiguration = null;
            _deviceTypePlate = null;
            _timeStamp = null;
            _deviceState = null;
            _multiUnitDeviceConfigurationQuery = null;
            _deviceReversePolarityProtection = null;
        }

        /// <summary>
        /// Preliminary method for multi-unit support. Subject to change.
        /// <para>Gets the device's multi-unit configuration.</para>
        /// </summary>
        /// <returns>MultiUnitDeviceConfiguration instance.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        [Obsolete("Preliminary method. Subject to change.")]
        public MultiUnitDeviceConfiguration GetMultiUnitConfiguration()
        {
            try
            {
                // Created on first call from whatever query interface SetConnection last captured,
                // and reused until Release clears it.
                if (_multiUnitDeviceConfiguration == null)
                    _multiUnitDeviceConfiguration = new MultiUnitDeviceConfiguration(_multiUnitDeviceConfigurationQuery, Logger, CallerId);

                return _multiUnitDeviceConfiguration;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}
