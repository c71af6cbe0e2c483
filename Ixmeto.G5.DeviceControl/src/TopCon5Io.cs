/*
 * Connects to a G5 board over an IDeviceCommunication channel, logs in, and then reads and writes
 * typed or block parameters through user-defined value items. A public Connect stores the channel
 * and options under a recursive write lock and runs the open and login sequence. On success it
 * hooks channel errors, starts the connection monitor and real-value auto update, and raises
 * OnConnectionChanged. Each read or write builds a RequestData from the parameter, gets a value
 * item from the factory, calls Update, and converts between the item's raw fields and the
 * parameter's runtime type. Several failure paths lead to Disconnect: connection-class read or
 * write failures when abort-on-error is set, channel error events, one updater error code, and
 * monitor interruptions. Disconnect unhooks the handlers, stops monitoring and auto update, closes
 * the channel, releases the items and resets DeviceType to Unknown.
 */
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.DeviceControl
{
    /// <summary>
    /// Implements ITopConIo. Provides devices from the G5 architecture.
    /// </summary>
    public class TopCon5Io : ITopConIo, IDeviceConnectionMonitoring
    {
        /// <summary>
        /// Provides methods to create and release realvalue items from value item definitions of the device.
        /// </summary>
        private IRealValueItemFactory RealValueItemFactory { get; }

        private const byte InitialTalkProtocolVersion = 0x20;
        /// <summary>
        /// Serves as the minimum talk version accepted from the talk handshake and as the version
        /// requested by the login that follows it; a handshake reporting 0x20 fails because 0x20 is
        /// below 0x30.
        /// </summary>
        private const byte SupportedTalkProtocolVersion = 0x30;
        /// <summary>
        /// The constructor sets TransferUnitSize to this value. A login that reaches the transfer
        /// size step replaces it with the block size derived from the channel's TalkFrameSize.
        /// </summary>
        private const byte DefaultTransferUnitSize = 250;
        /// <summary>
        /// Created once per instance in the constructor and reused across connects;
        /// StartCommunication subscribes to it and starts it, and StopCommunication unsubscribes
        /// and stops it.
        /// </summary>
        private readonly IConnectionMonitor _connectionMonitor;
        /// <summary>
        /// Requested once per instance, keyed by a fresh GUID string, and used for the heartbeat
        /// reads. Public reads and writes use the caller id passed in instead.
        /// </summary>
        private readonly byte _callerId;
        /// <summary>
        /// Null until the first Connect and replaced by each Connect; Disconnect closes it but
        /// keeps the reference.
        /// </summary>
        private IDeviceCommunication _deviceCommunication;
        /// <summary>
        /// Index per board type. Only ControllerBoard and ConverterBoard have entries, so indexing
        /// with any other G5DeviceType, Unknown included, throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<G5DeviceType, ushort> _addressAccessParameterIndex = 
            new Dictionary<G5DeviceType, ushort>
        {
            {G5DeviceType.ControllerBoard, 0x2009 },
            {G5DeviceType.ConverterBoard, 0x4025 },
        };
        /// <summary>
        /// Subindex per board type, paired with the index table above.
        /// </summary>
        private readonly Dictionary<G5DeviceType, byte> _addressAccessParameterSubIndex =
            new Dictionary<G5DeviceType, byte>
        {
            {G5DeviceType.ControllerBoard, 1 },
            {G5DeviceType.ConverterBoard, 1 },
        };
        /// <summary>
        /// Read subindex per board type and value TypeCode. Types of the same width share a
        /// subindex: Int32, UInt32 and Single all map to 4 on the ControllerBoard. The
        /// ConverterBoard table has no Byte entry.
        /// </summary>
        private readonly Dictionary<G5DeviceType, Dictionary<TypeCode, byte>> _addressReadParameterSubIndex =
            new Dictionary<G5DeviceType, Dictionary<TypeCode, byte>>
        {
            {G5DeviceType.ControllerBoard, new Dictionary<TypeCode, byte>
                {
                    {TypeCode.Byte, 2 },
                    {TypeCode.Int16, 3 },
                    {TypeCode.UInt16, 3 },
                    {TypeCode.Int32, 4 },
                    {TypeCode.UInt32, 4 },
                    {TypeCode.Single, 4 },
                }
            },
            {G5DeviceType.ConverterBoard, new Dictionary<TypeCode, byte>
                {
                    {TypeCode.Int16, 2 },
                    {TypeCode.UInt16, 2 },
                    {TypeCode.Int32, 3 },
                    {TypeCode.UInt32, 3 },
                    {TypeCode.Single, 3 },
                }
            },
        };
        /// <summary>
        /// Same shape as the read table and identical for the ControllerBoard. On the
        /// ConverterBoard the values differ: Int16 maps to 4 here but to 2 for reading.
        /// </summary>
        private readonly Dictionary<G5DeviceType, Dictionary<TypeCode, byte>> _addressWriteParameterSubIndex =
            new Dictionary<G5DeviceType, Dictionary<TypeCode, byte>>
        {
            {G5DeviceType.ControllerBoard, new Dictionary<TypeCode, byte>
                {
                    {TypeCode.Byte, 2 },
                    {TypeCode.Int16, 3 },
                    {TypeCode.UInt16, 3 },
                    {TypeCode.Int32, 4 },
                    {TypeCode.UInt32, 4 },
                    {TypeCode.Single, 4 },
                }
            },
            {G5DeviceType.ConverterBoard, new Dictionary<TypeCode, byte>
                {
                    {TypeCode.Int16, 4 },
                    {TypeCode.UInt16, 4 },
                    {TypeCode.Int32, 5 },
                    {TypeCode.UInt32, 5 },
                    {TypeCode.Single, 5 },
                }
            }
        };
        /// <summary>
        /// Heartbeat parameter per board type, read by Heartbeat. A DeviceType missing from this
        /// map, such as Unknown after Disconnect or a rejected login, makes Heartbeat throw
        /// NotSupportedException. Because it is ReadWrite, GetValueItem requests verify-write for
        /// it.
        /// </summary>
        private readonly Dictionary<G5DeviceType, DeviceParameter<ushort>> _deviceHeartbeatParameter = 
            new Dictionary<G5DeviceType, DeviceParameter<ushort>>
        {
            {G5DeviceType.ControllerBoard, new DeviceParameter<ushort>(0xc8, 0x201C, 2, AccessType.ReadWrite) },
            {G5DeviceType.ConverterBoard, new DeviceParameter<ushort>(0xc9, 0x2009, 2, AccessType.ReadWrite) },
        };

        /// <summary>
        /// The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, giving the
        /// 500 ms interval handed to the connection monitor.
        /// </summary>
        private readonly TimeSpan _connectionMonitoringIntervall = new TimeSpan(0, 0, 0, 0, 500); // in ms
        /// <summary>
        /// Recursion support is required: the public Connect holds this write lock while the
        /// private Connect takes it again on the same thread.
        /// </summary>
        private readonly ReaderWriterLockSlim _connectionLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>
        /// When true, a read or write whose result ValueItemHelper classes as a connection problem
        /// calls Disconnect before throwing. Each public Connect overload sets it; it defaults to
        /// true.
        /// </summary>
        private bool _abortOnError = true;
        /// <summary>
        /// Decides whether StartCommunication subscribes to and starts the connection monitor;
        /// Connect stores it before login.
        /// </summary>
        private bool _activateMonitoring = true;

        private IValueItemHelper ValueItemHelper { get; }
        /// <summary>
        /// Every read and write gets its value item from this factory, and Disconnect calls Release
        /// on it.
        /// </summary>
        private ValueItemFactoryBase ValueItemFactory { get; }
        private ICallerIdFactory CallerIdFactory { get; }
        private ILogging Logger { get; }

        /// <inheritdoc cref="ITopConIo.OnConnectionChanged"/>
        public event ConnectionChangedDelegate OnConnectionChanged;

        /// <summary>
        /// A constructor with the helpers and factories used to access the device.
        /// </summary>
        /// <param name="valueItemHelper">Helper to evaluate value item results</param>
        /// <param name="valueItemFactory">Factory of the user defined value items</param>
        /// <param name="realValueItemFactory">Factory of the realvalue items</param>
        /// <param name="callerIdFactory">Factory of the caller ids</param>
        /// <param name="logger">The logger</param>
        public TopCon5Io(IValueItemHelper valueItemHelper, ValueItemFactoryBase valueItemFactory, IRealValueItemFactory realValueItemFactory, ICallerIdFactory callerIdFactory, ILogging logger)
        {
            // The logger is checked first, so when several arguments are null the exception names
            // the logger.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            ValueItemHelper = valueItemHelper ?? throw new ArgumentNullException(nameof(valueItemHelper));
            ValueItemFactory = valueItemFactory ?? throw new ArgumentNullException(nameof(valueItemFactory));
            RealValueItemFactory = realValueItemFactory ?? throw new ArgumentNullException(nameof(realValueItemFactory));
            CallerIdFactory = callerIdFactory ?? throw new ArgumentNullException(nameof(callerIdFactory));
            // These properties are static, so every new instance rewrites the values that all
            // instances share, taking them from the TargetId constants.
            LocalDeviceId = TargetId.LocalDeviceId;
            LocalBoardId = TargetId.LocalBoardId;
            // Stays Unknown until a login maps the device type; the heartbeat map has no entry for
            // Unknown.
            DeviceType = G5DeviceType.Unknown;
            TransferUnitSize = DefaultTransferUnitSize;
            // Each instance asks for its own caller id under a new GUID string, so two instances
            // never use the same key.
            _callerId = CallerIdFactory.RequestCallerId(Guid.NewGuid().ToString());
            // The monitor is built with this instance and the 500 ms interval. It does not start
            // until StartCommunication runs with monitoring enabled.
            _connectionMonitor = new ConnectionMonitor(this, _connectionMonitoringIntervall);
        }

        /// <summary>
        /// The board id of the local board.
        /// </summary>
        public static ushort LocalBoardId { get; private set; }

        /// <summary>
        /// The device id of the local device.
        /// </summary>
        public static ushort LocalDeviceId { get; private set; }

        /// <inheritdoc cref="ITopConIo.Connect(IDeviceCommunication)"/>
        public bool Connect(IDeviceCommunication deviceCommunication)
        {
            // Defaults are monitoring on, abort on error, and one command retry.
            return Connect(deviceCommunication, true, true, 1);
        }

        /// <inheritdoc cref="ITopConIo.Connect(IDeviceCommunication, bool)"/>
        public bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring)
        {
            // Keeps abort-on-error on and one command retry; only monitoring is chosen by the
            // caller.
            return Connect(deviceCommunication, activateMonitoring, true, 1);
        }

        /// <inheritdoc cref="ITopConIo.Connect(IDeviceCommunication, bool, bool)"/>
        public bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring, bool abortOnError)
        {
            return Connect(deviceCommunication, activateMonitoring, abortOnError, 1);
        }

        /// <inheritdoc cref="ITopConIo.Connect(IDeviceCommunication, bool, bool, ushort)"/>
        public bool Connect(IDeviceCommunication deviceCommunication, bool activateMonitoring, bool abortOnError, ushort numberOfCommandRetries)
        {
            // The write lock is held while the options are stored, the login runs and the events
            // are wired, so no other Connect or Disconnect can interleave. The private Connect
            // takes it again on this thread.
            using (new WriteGuard(_connectionLock))
            {
                // A null channel throws before any other field changes. The options are stored
                // before login because the read and write paths use them afterwards.
                _deviceCommunication = deviceCommunication ?? throw new ArgumentNullException(nameof(deviceCommunication));
                _abortOnError = abortOnError;
                _activateMonitoring = activateMonitoring;
                // False means the open or login failed. For a non-success result, the finally
                // block of the private Connect has already closed the channel.
                if (!Connect(numberOfCommandRetries))
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.Connect: connection failed after {numberOfCommandRetries} retries");
                    return false;
                }
                // Login can succeed while the channel reports that it is not connected. Only a
                // connected channel gets the error hook, the monitor and update start, and the
                // change notification.
                if (IsConnected == true)
                {
                    // A channel error event ends in Disconnect, which removes this handler again
                    // under the channel's own lock.
                    _deviceCommunication.CommunicationErrorEvent += OnCommunicationErrorHandler;
                    StartCommunication();
                    // Raised while the write lock is still held, so subscribers run inside the
                    // lock.
                    OnConnectionChanged?.Invoke(this);
                }
                else
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.Connect: not connected");
                }
            }
            // Read again after the lock is released, so the return value reflects the channel's
            // state at that moment.
            return IsConnected;
        }

        /// <inheritdoc cref="ITopConIo.Disconnect"/>
        public bool Disconnect()
        {
            try
            {
                // Runs even when no channel was ever set. In every case it stops monitoring and
                // updates, releases the items, resets DeviceType and raises OnConnectionChanged.
                using (new WriteGuard(_connectionLock))
                {
                    if (_deviceCommunication != null)
                    {
                        // The handler is removed under the channel's own write lock, so the
                        // removal cannot overlap with work that holds that lock.
                        using (new WriteGuard(_deviceCommunication.CurrentDeviceCommunicationLock))
                        {
                            _deviceCommunication.CommunicationErrorEvent -= OnCommunicationErrorHandler;
                        }
                    }
                    // Monitoring and auto update are stopped before the channel is closed and the
                    // items are released.
                    StopCommunication();
                    _deviceCommunication?.Close();
                    // Releases the items obtained through GetValueItem on every disconnect.
                    ValueItemFactory.Release();
                    // Resetting DeviceType to Unknown makes Heartbeat throw NotSupportedException
                    // until the next accepted login.
                    DeviceType = G5DeviceType.Unknown;
                    OnConnectionChanged?.Invoke(this);
                }
            }
            catch(SynchronizationLockException lockException)
            {
                // Only SynchronizationLockException becomes a false result; other exceptions
                // propagate to the caller.
                Logger?.LogError("Disconnect: Connection locked", lockException);
                return false;
            }
            return true;
        }
        /// <inheritdoc cref="ITopConIo.DeviceTypeNumber"/>
        public short DeviceTypeNumber { get; private set; }
        /// <inheritdoc cref="ITopConIo.DeviceType"/>
        public G5DeviceType DeviceType { get; private set; }
        /// <inheritdoc cref="ITopConIo.IsConnected"/>
        public bool IsConnected
        {
            get
            {
                try
                {
                    // With no channel set, the result is false. A lock exception from the
                    // channel's own check is logged and rethrown.
                    return _deviceCommunication?.IsConnected() ?? false;
                }
                catch(SynchronizationLockException lockException)
                {
                    Logger?.LogError(lockException);
                    throw;
                }
            }
        }

        /// <summary>
        /// Taken from the real-value factory during login; stays null until a login first reaches
        /// that step.
        /// </summary>
        private RealValueUpdater ValueItemUpdater { get; set; }
        /// <inheritdoc cref="ITopConIo.StartCommunication"/>
        public bool StartCommunication()
        {
            // On a disconnected channel nothing is started and the result is false.
            if (IsConnected)
            {
                if (_activateMonitoring)
                {
                    // Subscribing here and unsubscribing in StopCommunication pairs the handler
                    // with each start and stop.
                    _connectionMonitor.OnConnectionMonitorConnectionInterrupted += ConnectionMonitorConnectionInterruptedHandler;
                    _connectionMonitor.Start();
                }
                // Null before the first complete login, in which case only monitoring starts.
                if (ValueItemUpdater != null)
                {
                    ValueItemUpdater.RealValueItemUpdateErrorEvent += OnRealValueItemUpdateErrorEventHandler;
                    ValueItemUpdater.AutoUpdateDisabled = false;
                }
                return true;
            }
            return false;
        }

        /// <inheritdoc cref="ITopConIo.StopCommunication"/>
        public bool StopCommunication()
        {
            // Runs whether or not the channel is connected, so Disconnect can stop everything
            // after the link is gone. Always returns true.
            if (ValueItemUpdater != null)
            {
                ValueItemUpdater.RealValueItemUpdateErrorEvent -= OnRealValueItemUpdateErrorEventHandler;
                ValueItemUpdater.AutoUpdateDisabled = true;
            }
            _connectionMonitor.OnConnectionMonitorConnectionInterrupted -= ConnectionMonitorConnectionInterruptedHandler;
            _connectionMonitor.Stop();

            return true;
        }

        /// <inheritdoc cref="ITopConIo.GetConnectionConfig"/>
        public CommunicationParameterBase GetConnectionConfig()
        {
            // Null when no channel has been set.
            return _deviceCommunication?.GetConnectionConfig();
        }

        /// <inheritdoc cref="ITopConIo.ReadParameter{T}(IDeviceParameter{T},ushort,ushort,byte)"/>
        public T ReadParameter<T>(IDeviceParameter<T> deviceParameter, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            return ReadParameterFromDevice<T>(deviceParameter, deviceId, boardId, callerId);
        }

        /// <inheritdoc cref="ITopConIo.WriteParameter{T}(IDeviceParameter{T},ushort,ushort,byte)"/>
        public T WriteParameter<T>(IDeviceParameter<T> deviceParameter, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            return WriteParameterToDevice<T>(deviceParameter, deviceId, boardId, callerId);
        }

        /// <inheritdoc cref="ITopConIo.ReadParameter(IDeviceParameter{byte[]},ushort,ushort,uint,int,byte)"/>
        public byte[] ReadParameter(IDeviceParameter<byte[]> deviceParameter, ushort deviceId, ushort boardId, uint dataSize, int timeout, byte callerId)
        {
            // dataSize sets the block size and timeout sets the answer timeout of the block item
            // used for this read.
            return ReadParameterFromDevice(deviceParameter, deviceId, boardId, dataSize, timeout, callerId);
        }

        /// <inheritdoc cref="ITopConIo.WriteParameter(IDeviceParameter{byte[]},ushort,ushort,int,byte)"/>
        public byte[] WriteParameter(IDeviceParameter<byte[]> deviceParameter, ushort deviceId, ushort boardId, int timeout, byte callerId)
        {
            // The block size comes from the length of the caller's array; timeout sets the answer
            // timeout.
            return WriteParameterToDevice(deviceParameter, deviceId, boardId, timeout, callerId);
        }

        /// <inheritdoc cref="ITopConIo.ReadVariable{T}(IDeviceVariable{T},ushort,ushort,byte)"/>
        public T ReadVariable<T>(IDeviceVariable<T> deviceVariable, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            return ReadVariableFromDevice<T>(deviceVariable, deviceId, boardId, callerId);
        }

        /// <inheritdoc cref="ITopConIo.WriteVariable{T}(IDeviceVariable{T},ushort,ushort,byte)"/>
        public T WriteVariable<T>(IDeviceVariable<T> deviceVariable, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            return WriteVariableToDevice<T>(deviceVariable, deviceId, boardId, callerId);
        }

        /// <inheritdoc cref="ITopConIo.ReadVariable(IDeviceVariable{byte[]},ushort,ushort,uint,int,byte)"/>
        public byte[] ReadVariable(IDeviceVariable<byte[]> deviceVariable, ushort deviceId, ushort boardId, uint dataSize, int timeout, byte callerId)
        {
            return ReadVariableFromDevice(deviceVariable, deviceId, boardId, dataSize, timeout, callerId);
        }

        /// <inheritdoc cref="ITopConIo.WriteVariable(IDeviceVariable{byte[]},ushort,ushort,int,byte)"/>
        public byte[] WriteVariable(IDeviceVariable<byte[]> deviceVariable, ushort deviceId, ushort boardId, int timeout, byte callerId)
        {
            return WriteVariableToDevice(deviceVariable, deviceId, boardId, timeout, callerId);
        }

        /// <inheritdoc cref="ITopConIo.TransferUnitSize"/>
        public ushort TransferUnitSize { get; private set; }

        /// <inheritdoc cref="ITopConIo.SuspendAutoUpdate()"/>
        public void SuspendAutoUpdate()
        {
            // ValueItemUpdater is null until a login reaches the updater step, so calling this
            // before then throws NullReferenceException.
            ValueItemUpdater.AutoUpdateDisabled = true;
        }

        /// <inheritdoc cref="ITopConIo.ResumeAutoUpdate()"/>
        public void ResumeAutoUpdate()
        {
            // Has the same precondition as SuspendAutoUpdate: it needs an updater set by a login.
            ValueItemUpdater.AutoUpdateDisabled = false;
        }

        private bool LastAutoUpdateDisableValue { get; set; } = false;

        /// <inheritdoc cref="IDeviceConnectionMonitoring.Heartbeat"/>
        public bool Heartbeat()
        {
            // Checked before any read, so an unmapped DeviceType fails with NotSupportedException
            // instead of a dictionary lookup exception.
            if (!_deviceHeartbeatParameter.ContainsKey(DeviceType))
            {
                string message = $"Connection monitoring not supported for devices of type {DeviceType}";
                Logger?.LogError(message);
                throw new NotSupportedException(message);
            }
            try
            {
                DeviceParameter<ushort> deviceHeartbeatParameter = _deviceHeartbeatParameter[DeviceType];
                // Reads the local device and board with this instance's caller id and discards the
                // value; only success or failure matters. With abort-on-error set, a
                // connection-class failure here calls Disconnect before the exception reaches the
                // catch.
                _ = ReadParameterFromDevice(deviceHeartbeatParameter, LocalDeviceId, LocalBoardId, _callerId);
                return true;
            }
            catch (ValueItemException ex)
            {
                // A failed read counts as a lost heartbeat only when the helper classes the result
                // as a connection problem. Any other error means the device answered, so the
                // heartbeat still succeeds and the error is logged at debug level.
                if (ValueItemHelper.IsValueItemErrorConnectionProblem(ex.Result))
                {
                    Logger?.LogError(ex);
                    return false;
                }
                Logger?.LogDebug(ex);
                return true;
            }
        }

        /// <summary>
        /// Any interruption the connection monitor reports ends the connection.
        /// </summary>
        private void ConnectionMonitorConnectionInterruptedHandler()
        {
            Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(ConnectionMonitorConnectionInterruptedHandler)} - disconnect");
            Disconnect();
        }
        /// <summary>
        /// Every error the channel reports leads to Disconnect; the log records index, subindex and
        /// error string.
        /// </summary>
        private void OnCommunicationErrorHandler(ushort index, byte subIndex, string errorString, string errorStringDetails)
        {
            Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(OnCommunicationErrorHandler)} {index}/{subIndex}/{errorString} - disconnect");
            Disconnect();
        }
        private void OnRealValueItemUpdateErrorEventHandler(IRequestData requestData, CommResultT result)
        {
            // Only this result code disconnects; the updater's other error results are ignored
            // here.
            if (result == CommResultT.ERs232TalkErrRs232)
            {
                Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(OnRealValueItemUpdateErrorEventHandler)} - disconnect");
                Disconnect();
            }
        }

        /// <summary>
        /// Opens the channel, performs login and sets the device type and transfer size. The
        /// finally block closes the channel on any non-success result, so every failure path must
        /// leave result set to something other than ESuccess.
        /// </summary>
        private bool Connect(ushort numberOfCommandRetries)
        {
            // Starts as ESuccess, so a CommunicationException thrown before result is reassigned
            // skips the close in finally.
            CommResultT result = CommResultT.ESuccess;
            try
            {
                // The public Connect already holds this lock on the same thread, so taking it
                // again relies on the lock's recursion support.
                using (new WriteGuard(_connectionLock))
                {
                    // The error flag is cleared and the retry count set before Open, so both apply
                    // to this attempt.
                    _deviceCommunication.ErrorReported = false;
                    _deviceCommunication.NumberOfCommandRetries = numberOfCommandRetries;
                    // The channel is handed to the real-value factory for the hardware sink before
                    // it is opened.
                    RealValueItemFactory.SetDeviceCommChannelForTarget(_deviceCommunication, DeviceIoSink.Hardware);
                    result = _deviceCommunication.Open();
                    // A failed Open leaves result non-success, so the finally block closes the
                    // channel.
                    if (result != CommResultT.ESuccess)
                    {
                        Logger?.LogError($"Cannot open the communication channel. Error {result}");
                        return false;
                    }

                    string comment = string.Empty;
                    // Only channels implementing ITalkCommunicationV2 go through this extra
                    // handshake and version check; other channels go straight to the login request
                    // below.
                    if (_deviceCommunication is ITalkCommunicationV2 talkCommunication)
                    {
                        result = talkCommunication.MonActLogin(comment, out TalkLoginData talkLoginData);
                        if (result == CommResultT.ESuccess)
                        {
                            if (talkLoginData.TalkVersion < SupportedTalkProtocolVersion)
                            {
                                string message = $"Talk protocol version {talkLoginData.TalkVersion} is not supported.";
                                Logger?.LogError(message);
                                // The handshake itself returned success, so result is forced to
                                // non-success to make the finally block close the channel.
                                result = CommResultT.EGeneralError;
                                return false;
                            }
                        }
                        else
                        {
                            string message = $"TalkLogin handshake failed. Error {result}";
                            Logger?.LogError(message);
                            // The message above keeps the original code, while result is set to
                            // EGeneralError, which the finally block treats as failure.
                            result = CommResultT.EGeneralError;
                            return false;
                        }
                    }
                    // The login always asks for SupportedTalkProtocolVersion, whether or not the
                    // handshake ran.
                    result = _deviceCommunication.MonActLogin(SupportedTalkProtocolVersion, string.Empty);
                    if (result != CommResultT.ESuccess)
                    {
                        Logger?.LogError($"Login request failed. Error {result}");
                        return false;
                    }
                    _deviceCommunication.GetLoginData(out TalkLoginData talkLoginDataNew);
                    // The raw number is stored even when the enum mapping fails, so it reflects
                    // the last login that got this far.
                    DeviceTypeNumber = talkLoginDataNew.DevType;
                    // A DevType with no matching G5DeviceType maps to Unknown through the default
                    // argument. The log prints it with the x4 format, so a value of 0x1a appears
                    // as 0x001a.
                    DeviceType = EnumParser.ToEnum((int)talkLoginDataNew.DevType, G5DeviceType.Unknown);
                    if (DeviceType == G5DeviceType.Unknown)
                    {
                        string message = $"Device type 0x{talkLoginDataNew.DevType:x4} is not supported.";
                        Logger?.LogError(message);
                        // Set to non-success so the finally block closes the channel for a
                        // rejected device.
                        result = CommResultT.EGeneralError;
                        return false;
                    }

                    // The updater and transfer size are taken only after the device type is
                    // accepted, so a rejected login leaves the previous values in place.
                    ValueItemUpdater = RealValueItemFactory.ValueItemUpdater;
                    // TransferUnitSize becomes the largest talk block the channel's frame size
                    // allows, replacing the default of 250.
                    TransferUnitSize = RealValueItemBlock.GetMaximumTalkBlockSize(_deviceCommunication.TalkFrameSize);
                    Logger?.LogInfo($"Device connected. {talkLoginDataNew}");
                }
                return true;
            }
            catch(SynchronizationLockException lockException)
            {
                // Rethrown after logging. The finally block still runs and closes the channel if
                // result is already non-success.
                Logger?.LogError("Connect: Connection locked.", lockException);
                throw;
            }
            catch (CommunicationException communicationException)
            {
                // Logged and swallowed; control falls through to the final return false after the
                // finally block.
                Logger?.LogError("Connection in use.", communicationException);
            }
            finally
            {
                if (result != CommResultT.ESuccess)
                {
                    _deviceCommunication.Close();
                }
            }
            return false;
        }

        private T ReadParameterFromDevice<T>(IDeviceParameter<T> parameter, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            // Value must not be null because the switch below picks its case from Value.GetType(),
            // not from T.
            if (parameter.Value == null)
            {
                throw new ArgumentException(nameof(parameter));
            }

            // GetValueItem builds the request from the parameter's device type, index and
            // subindex. A null item means the factory has no item for that request.
            ValueItem valueItem = GetValueItem(parameter, deviceId, boardId, callerId);
            if (valueItem is null)
            {
                throw new NotSupportedException($"Parameter not supported: Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.");
            }

            //true read requested
            valueItem.Update();
            // On failure, Disconnect runs first if abort-on-error is set and the result is
            // connection-class. The caller always gets a ValueItemException carrying the item's
            // result, which Heartbeat inspects.
            if (valueItem.Result != CommResultT.ESuccess)
            {
                if (_abortOnError && ValueItemHelper.IsValueItemErrorConnectionProblem(valueItem.Result))
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(ReadParameterFromDevice)} {valueItem.Result}/{valueItem.ValueItemKey} - disconnect");
                    Disconnect();
                }
                throw new ValueItemException(
                    $"Cannot read parameter from Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.",
                    valueItem.Result);
            }

            // Each case loads the item's raw unsigned value into a sized helper and takes the
            // field that matches the requested type. If the item's class does not match the case,
            // or the type code has no case (Boolean, Char, Decimal, DateTime), parameter.Value
            // keeps the caller's value and that value is returned.
            switch (Type.GetTypeCode(parameter.Value.GetType()))
            {
                case TypeCode.Int64:
                    // convert the value in device format to app format
                    if (valueItem is ValueItem64Bit signedInt64)
                    {
                        Value64Bit value = new Value64Bit
                        {
                            UnsignedInt = signedInt64.UnsignedValue
                        };
                        // The (T)(object) double cast is needed because C# cannot convert a long
                        // directly to an open generic T. The unboxing succeeds because T is the
                        // type whose code matched.
                        parameter.Value = (T)(object)value.SignedInt;
                    }
                    break;
                case TypeCode.UInt64:
                    if (valueItem is ValueItem64Bit unsignedInt64)
                    {
                        Value64Bit value = new Value64Bit
                        {
                            UnsignedInt = unsignedInt64.UnsignedValue
                        };
                        parameter.Value = (T)(object)value.UnsignedInt;
                    }
                    break;

                case TypeCode.Int32:
                    if (valueItem is ValueItem32Bit signedInt32)
                    {
                        Value32Bit value = new Value32Bit
                        {
                            UnsignedInt = signedInt32.UnsignedValue
                        };
                        parameter.Value = (T)(object)value.SignedInt;
                    }
                    break;
                case TypeCode.UInt32:
                    if (valueItem is ValueItem32Bit unsignedInt32)
                    {
                        Value32Bit value = new Value32Bit
                        {
                            UnsignedInt = unsignedInt32.UnsignedValue
                        };
                        parameter.Value = (T)(object)value.UnsignedInt;
                    }
                    break;

                case TypeCode.Int16:
                    if (valueItem is ValueItem16Bit signedInt16)
                    {
                        Value16Bit value = new Value16Bit
                        {
                            UnsignedInt = signedInt16.UnsignedValue
                        };
                        parameter.Value = (T)(object)value.SignedInt;
                    }
                    break;
                case TypeCode.UInt16:
                    if (valueItem is ValueItem16Bit unsignedInt16)
                    {
                        Value16Bit value = new Value16Bit
                        {
                            UnsignedInt = unsignedInt16.UnsignedValue
                        };
                        parameter.Value = (T)(object)value.UnsignedInt;
                    }
                    break;

                // 8-bit types are read through 16-bit items. The 16-bit union field is narrowed to
                // the 8-bit type before the cast back to T.
                case TypeCode.SByte:
                    if (valueItem is ValueItem16Bit signedInt8)
                    {
                        Value16Bit value = new Value16Bit
                        {
                            UnsignedInt = signedInt8.UnsignedValue
                        };
                        // In an unchecked context the narrowing cast keeps only the low eight
                        // bits, so a 16-bit signed value of 255 becomes sbyte -1.
                        parameter.Value = (T)(object)(sbyte)value.SignedInt;
                    }
                    break;
                case TypeCode.Byte:
                    if (valueItem is ValueItem16Bit unsignedInt8)
                    {
                        Value16Bit value = new Value16Bit
                        {
                            UnsignedInt = unsignedInt8.UnsignedValue
                        };
                        // Likewise, an unsigned 16-bit value of 0x1234 becomes byte 0x34.
                        parameter.Value = (T)(object)(byte)value.UnsignedInt;
                    }
                    break;

                case TypeCode.Single:
                    if (valueItem is ValueItem32Bit single)
                    {
                        Value32Bit value = new Value32Bit
                        {
                            UnsignedInt = single.UnsignedValue
                        };
                        // The float comes from the helper's Float field after the raw unsigned
                        // value is loaded, not from a numeric cast of the integer.
                        parameter.Value = (T)(object)value.Float;
                    }
                    break;
                case TypeCode.Double:
                    if (valueItem is ValueItem64Bit douuble)
                    {
                        Value64Bit value = new Value64Bit
                        {
                            UnsignedInt = douuble.UnsignedValue
                        };
                        // Double takes the 64-bit helper's Float field in the same way.
                        parameter.Value = (T)(object)value.Float;
                    }
                    break;

                case TypeCode.String:
                    if (valueItem is ValueItemString vis)
                    {
                        // Strings come straight from the string item, without a helper.
                        string value = vis.Value;
                        parameter.Value = (T)(object)value;
                    }
                    break;
            }
            // The result is also stored in parameter.Value, so the caller's parameter object holds
            // the value read.
            return parameter.Value;
        }

        private byte[] ReadParameterFromDevice(IDeviceParameter<byte[]> parameter, ushort deviceId, ushort boardId, uint dataSize, int timeout, byte callerId)
        {
            // Same non-null rule as the typed read, even though the block size comes from dataSize
            // and not from the length of Value.
            if (parameter.Value == null)
            {
                throw new ArgumentException(nameof(parameter));
            }
            ValueItem valueItem = GetValueItem(parameter, deviceId, boardId, callerId);
            // The item must be a block item; any other item class is treated like a missing item.
            if (valueItem is null || valueItem is not ValueItemBlock valueItemBlock)
            {
                throw new NotSupportedException($"Parameter not supported: Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.");
            }
            // Timeout and block size are set on the item before Update, so each call can request
            // its own size.
            valueItemBlock.WriteAnswerTimeout = timeout;
            valueItemBlock.BlockSize = (int)dataSize;
            valueItemBlock.Update();
            if (valueItem.Result != CommResultT.ESuccess)
            {
                if (_abortOnError && ValueItemHelper.IsValueItemErrorConnectionProblem(valueItem.Result))
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(ReadParameterFromDevice)} 2 {valueItem.Result}/{valueItem.ValueItemKey} - disconnect");
                    Disconnect();
                }
                throw new ValueItemException(
                    $"Cannot read parameter from Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.",
                    valueItem.Result);
            }
            // A fresh array sized to the item's BlockSize, as it stands after Update, is filled
            // from the item's buffer and replaces parameter.Value.
            parameter.Value = new byte[valueItemBlock.BlockSize];
            Array.Copy(valueItemBlock.ByteArray, parameter.Value, valueItemBlock.BlockSize);
            return parameter.Value;
        }
        private T WriteParameterToDevice<T>(IDeviceParameter<T> parameter, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            if (parameter.Value == null)
            {
                throw new ArgumentException(nameof(parameter));
            }

            ValueItem valueItem = GetValueItem(parameter, deviceId, boardId, callerId);
            if (valueItem is null)
            {
                throw new NotSupportedException($"Parameter not supported: Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.");
            }

            // Starts as the caller's value; each matching case replaces it with the value the item
            // holds after Update.
            T newValue = parameter.Value;
            // Unlike the read, there is no SByte or Byte case, so those types reach default and
            // throw NotSupportedException, as do Boolean, Char, Decimal and DateTime.
            switch (Type.GetTypeCode(parameter.Value.GetType()))
            {
                case TypeCode.Int64:
                    if (valueItem is ValueItem64Bit signedInt64)
                    {
                        // The value is set on the item and Update performs the transfer. For
                        // read-write parameters the item was requested with verify-write, and the
                        // returned value is read from the item after the update.
                        signedInt64.SignedValue = (long)(object)parameter.Value;
                        signedInt64.Update();
                        newValue = (T)(object)signedInt64.SignedValue;
                    }
                    break;
                case TypeCode.UInt64:
                    if (valueItem is ValueItem64Bit unsignedInt64)
                    {
                        unsignedInt64.UnsignedValue = (ulong)(object)parameter.Value;
                        unsignedInt64.Update();
                        newValue = (T)(object)unsignedInt64.UnsignedValue;
                    }
                    break;

                case TypeCode.Int32:
                    if (valueItem is ValueItem32Bit signedInt32)
                    {
                        signedInt32.SignedValue = (int)(object)parameter.Value;
                        signedInt32.Update();
                        newValue = (T)(object)signedInt32.SignedValue;
                    }
                    break;
                case TypeCode.UInt32:
                    if (valueItem is ValueItem32Bit unsignedInt32)
                    {
                        unsignedInt32.UnsignedValue = (uint)(object)parameter.Value;
                        unsignedInt32.Update();
                        newValue = (T)(object)unsignedInt32.UnsignedValue;
                    }
                    break;

                case TypeCode.Int16:
                    if (valueItem is ValueItem16Bit int16)
                    {
                        int16.SignedValue = (short)(object)parameter.Value;
                        int16.Update();
                        newValue = (T)(object)int16.SignedValue;
                    }
                    break;
                case TypeCode.UInt16:
                    if (valueItem is ValueItem16Bit unsignedInt16)
                    {
                        unsignedInt16.UnsignedValue = (ushort)(object)parameter.Value;
                        unsignedInt16.Update();
                        newValue = (T)(object)unsignedInt16.UnsignedValue;
                    }
                    break;

                case TypeCode.Single:
                    if (valueItem is ValueItem32Bit single)
                    {
                        // Floats go through the item's FloatValue field, not its integer fields.
                        single.FloatValue = (float)(object)parameter.Value;
                        single.Update();
                        newValue = (T)(object)single.FloatValue;
                    }
                    break;
                case TypeCode.Double:
                    if (valueItem is ValueItem64Bit douuble)
                    {
                        douuble.FloatValue = (double)(object)parameter.Value;
                        douuble.Update();
                        newValue = (T)(object)douuble.FloatValue;
                    }
                    break;

                case TypeCode.String:
                    if (valueItem is ValueItemString vis)
                    {
                        vis.Value = (string)(object)parameter.Value;
                        vis.Update();
                        newValue = (T)(object)vis.Value;
                    }
                    break;
                default:
                    // Thrown after the item is fetched but before any Update, so no transfer is
                    // made for an unsupported type.
                    throw new NotSupportedException($"Type Code not supported: {Type.GetTypeCode(parameter.Value.GetType())}");
            }
            // Same failure rule as the reads: disconnect first for a connection-class result when
            // abort-on-error is set, then throw with the item's result.
            if (valueItem.Result != CommResultT.ESuccess)
            {
                if (_abortOnError && ValueItemHelper.IsValueItemErrorConnectionProblem(valueItem.Result))
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(WriteParameterToDevice)} {valueItem.Result}/{valueItem.ValueItemKey} - disconnect");
                    Disconnect();
                }
                throw new ValueItemException(
                    $"Cannot write parameter to Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.",
                    valueItem.Result);
            }
            // Returns the value taken from the item after Update. Unlike the read path,
            // parameter.Value is not reassigned.
            return newValue;
        }

        private byte[] WriteParameterToDevice(IDeviceParameter<byte[]> parameter, ushort deviceId, ushort boardId, int timeout, byte callerId)
        {
            if (parameter.Value == null)
            {
                throw new ArgumentException(nameof(parameter));
            }

            ValueItem valueItem = GetValueItem(parameter, deviceId, boardId, callerId);
            if (valueItem is null || valueItem is not ValueItemBlock valueItemBlock)
            {
                throw new NotSupportedException($"Parameter not supported: Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.");
            }
            valueItemBlock.WriteAnswerTimeout = timeout;
            // The caller's array is assigned to the item and its length becomes the block size, so
            // an empty array requests a zero-sized block.
            valueItemBlock.ByteArray = parameter.Value;
            valueItemBlock.BlockSize = parameter.Value.Length;
            valueItemBlock.Update();

            CommResultT result = valueItem.Result;
            if (result != CommResultT.ESuccess)
            {
                if (_abortOnError && ValueItemHelper.IsValueItemErrorConnectionProblem(result))
                {
                    Logger?.LogError($"{nameof(TopCon5Io)}.{nameof(WriteParameterToDevice)} 2 {valueItem.Result}/{valueItem.ValueItemKey} - disconnect");
                    Disconnect();
                }
                throw new ValueItemException(
                    $"Cannot write parameter to Device. DeviceId: 0x{deviceId:x} | BoardId: 0x{boardId:x} | Index: 0x{parameter.Index:x} | SubIndex: 0x{parameter.SubIndex:x}.",
                    valueItem.Result);
            }
            // Returns a new array copied from the item's buffer after Update, a different instance
            // from the one passed in; parameter.Value stays as the caller set it.
            byte[] value = new byte[valueItemBlock.ByteArray.Length];
            Array.Copy(valueItemBlock.ByteArray, value, valueItemBlock.ByteArray.Length);
            return value;
        }
        private T ReadVariableFromDevice<T>(IDeviceVariable<T> variable, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            throw new NotSupportedException("Reading a variable from the device is currently not supported because the firmware does not provide the necessary interface.");
        }
        private byte[] ReadVariableFromDevice(IDeviceVariable<byte[]> variable, ushort deviceId, ushort boardId, uint dataSize, int timeout, byte callerId)
        {
            throw new NotSupportedException("Reading a variable from the device is currently not supported because the firmware does not provide the necessary interface.");
        }
        private T WriteVariableToDevice<T>(IDeviceVariable<T> variable, ushort deviceId, ushort boardId, byte callerId) where T : IConvertible
        {
            throw new NotSupportedException("Writing a variable to the device is currently not supported because the firmware does not provide the necessary interface.");
        }

        private byte[] WriteVariableToDevice(IDeviceVariable<byte[]> variable, ushort deviceId, ushort boardId, int timeout, byte callerId)
        {
            throw new NotSupportedException("Writing a variable to the device is currently not supported because the firmware does not provide the necessary interface.");
        }

        private ValueItem GetValueItem<T>(IDeviceParameter<T> parameter, ushort deviceId, ushort boardId, byte callerId)
        {
            // Checked again here because both the typed and block paths depend on it before asking
            // the factory.
            if (parameter.Value == null)
            {
                throw new ArgumentException(nameof(parameter));
            }

            // The third argument of GetUserDefinedValueItem is verify-write: a written value is read
            // back for objects that are both written and read, as for the mapped device objects.
            bool verifyWrite = parameter.AccessType == AccessType.ReadWrite;
            // Only the low byte of deviceId and boardId is used: in an unchecked context a
            // deviceId of 0x0105 becomes 0x05. Index is narrowed to ushort and SubIndex to byte in
            // the same way.
            RequestData requestData = new RequestData(parameter.DeviceType, (ushort)parameter.Index, (byte)parameter.SubIndex, (byte)deviceId, (byte)boardId);
            // The factory receives the caller id, the request and the verify-write flag. Each
            // caller treats a null return as an unsupported parameter.
            return ValueItemFactory.GetUserDefinedValueItem<T>(callerId, requestData, verifyWrite);
        }
    }
}
