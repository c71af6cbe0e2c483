using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Ch.Ixmeto.Common.Syncronisation;
using Newtonsoft.Json;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase {
    /// <summary>
    /// Base for periodic providers: each tick reads device values under a write lock, then
    /// serializes StreamObject to JSON and sends it to all streaming clients. Subclasses must
    /// override ReadValues, because the base version always throws.
    /// </summary>
    public abstract class ValueProviderBase:PeriodicTaskBase, IValueProvider {
        #region private members
        /// <summary>
        /// The logger name is fixed to "ValueProviderBase" for every subclass, so messages are told
        /// apart by the ProviderName prefix.
        /// </summary>
        protected readonly ILogging ProviderLog = new LoggingProvider().GetLogger("ValueProviderBase");
        private string _providerName = "Base";
        /// <summary>
        /// A recursive write lock, so a subclass may call UpdateValues again from inside ReadValues
        /// on the same thread without deadlocking.
        /// </summary>
        private readonly ReaderWriterLockSlim _updateLock;
        /// <summary>
        /// Used both as the default tick interval and as the lock timeout in milliseconds, so one
        /// update blocks another for at most about one interval.
        /// </summary>
        private const int UpdateTime = 1000;
        private readonly IWebApiSettings _settings;
        private bool _profilingEnabled = false;
        /// <summary>
        /// Number of ticks to time before profiling switches itself off. Zero or a negative value
        /// means no profiling.
        /// </summary>
        private int _nrOfProfileLoopSamples;
        private int _recordedSamples;
        private Stopwatch _profileSw;
        private long _totalRecordTimeMs;
        #endregion

        #region public properties

        /// <summary>
        /// Reference to computed output data object. This data object will be sent out to all streaming clients.
        /// </summary>
        protected object StreamObject { get; set; }
        /// <summary>
        /// May be null. In that case nothing is propagated and the update still counts as
        /// successful.
        /// </summary>
        protected IValuePropagator ValuePropagator { get; set; }
        /// <summary>
        /// May be null. In that case the provider reports itself as not connected.
        /// </summary>
        protected ITargetConnectionManager ConnectionManager { get; set; }

        /// <summary>
        /// Defines if the provider shall push every change or just on regular timing.
        /// </summary>
        public bool PushOnChange { get; set; }

        /// <summary>
        /// Gets or Sets name of the value provider. For Logging reasons.
        /// </summary>
        protected string ProviderName { get =>_providerName; set => _providerName = value; }

        #endregion

        /// <summary>
        /// Provider manages base task by providing IWebApiSettings to get loop profiling information in UpdateValues.
        /// Profiling for a value provider is enabled by ValueBrokerUpdateProfileSamples higher > 0 in settings.
        /// </summary>
        /// <param name="valPropagator"></param>
        /// <param name="connectionMgr"></param>
        /// <param name="settings"></param>
        protected ValueProviderBase(IValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IWebApiSettings settings) {
            ProviderName = "Base";
            // Subclasses that need a different rate must set UpdateIntervallMs after this base
            // constructor runs.
            UpdateIntervallMs = UpdateTime;
            ValuePropagator = valPropagator;
            ConnectionManager = connectionMgr;
            _updateLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            _settings = settings;
            PushOnChange = false;
            // Runs last, after _settings is assigned. Only the sample count from construction time
            // is used, so later changes to the settings have no effect.
            ReadProfileLoopSamples();
        }

        /// <summary>
        /// Acquires new data from streaming sources and propagates all streamObjects to their destinations.
        /// 
        /// Caller:
        /// <para> ContinuousTaskBase.ExecuteProvider()</para>
        /// </summary>
        public bool UpdateValues() {
            // Logged at info level on every tick, about once per second by default.
            ProviderLog.LogInfo(ProviderName+" - UpdateValues");
            DoProfileLoggingStart();
            try {
                // If the lock cannot be taken within UpdateTime ms, SynchronizationLockException
                // is caught below and the tick returns false without reading.
                using (new WriteGuard(_updateLock, UpdateTime)) {
                    bool readSuccess = false;
                    try {
                        ReadValues();
                        // no need to return or verify result - if the propagation fails, the data will be updated anyway at the next UpdateValues()...
                        PropagateValuesAsync().Wait(CancelToken);
                        // Reached only if ReadValues does not throw. Its bool result is ignored,
                        // so a read that returns false still counts as a success.
                        readSuccess = true;
                    }
                    catch (Exception e) {
                        // Cancellation of the Wait also lands here and is logged as an error.
                        ProviderLog.LogError($"UpdateValues failed: {e}");
                    }

                    // Runs while the lock is still held, so the timing covers the read and the
                    // send but not the time spent waiting for the lock.
                    DoProfileLoggingEnd();
                    return readSuccess;
                }
            }
            catch (SynchronizationLockException ex) {
                ProviderLog.LogWarning(ProviderName + " - UpdateValues lock timeout (" + ex.Message + ")");
                return false;
            }
        }

        /// <summary>
        /// Starts the Update-thread.
        /// 
        /// Caller:
        /// <para>ValueBrokerController.StartUpdater()</para>
        /// </summary>
        public virtual bool StartUpdate() {
            return Start();
        }

        /// <summary>
        /// Stops the Update-thread.
        /// 
        /// Caller:
        /// <para>ValueBrokerController.ShutDown()</para>
        /// </summary>
        public virtual bool StopUpdate() {
            return Stop();
        }
        /// <summary>
        /// Informs about the status of the broker
        /// </summary>
        /// <returns></returns>
        public bool IsUpdateActive() {
            return IsTaskActive();
        }

        /// <summary>
        /// Returns upon successful requests the values as requested in data object.
        /// </summary>
        /// <returns>true if the communication with the TopCon device was OK, otherwise false.</returns>
        public (bool, object) GetModelValues() {
            // Connectivity is checked live on each call. StreamObject is whatever the last update
            // left behind and may be null before the first read.
            bool connectedToTopCon = IsConnectedToTopConDevice();
            return (connectedToTopCon,StreamObject);
        }

        /// <inheritdoc cref="PeriodicTaskBase.DoWork(CancellationToken)"/>
        public override void DoWork(CancellationToken cancelToken) {
            // The success flag is dropped here, so a failed tick is visible only in the log.
            UpdateValues();
        }


        /// <summary>
        /// Send message to all connected clients (webSockets) asynchronously
        /// </summary>
        protected virtual async Task PropagateValuesAsync() {
            // Serialized outside the try block, so a serialization failure is caught and logged by
            // UpdateValues rather than here.
            var message = JsonConvert.SerializeObject(StreamObject);
            try {
                if(ValuePropagator!=null)
                    await ValuePropagator.SendMessageToAllAsync(message).ConfigureAwait(false);
            }
            catch (Exception e) {
                // Send failures are swallowed, so UpdateValues still reports success for that
                // tick.
                ProviderLog.LogError($"Propagate failed: {e}");
            }
        }
        /// <summary>
        /// Read all values from streaming source.
        /// 
        /// Caller:
        /// <para>UpdateValues()</para>
        /// </summary>
        protected virtual bool ReadValues() {
            // Every subclass must override this. The base version throws, and UpdateValues logs
            // that as a failure on every tick.
            ProviderLog.LogError("ReadValues not implemented!");
            throw new NotImplementedException();
        }
        /// <summary>
        ///  checks if comm to TopCon is running - simulated flag or 
        ///  ConnectionManager != null and ConnectionManager.ConnectionStateEnum = connected
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsConnectedToTopConDevice() {
            // The null check lets providers run without a connection manager. In that case they
            // always report disconnected.
            return ConnectionManager!=null && ConnectionManager.IsConnectedToTopConDevice();
        }
        private void DoProfileLoggingStart(){
            try {
                if (_profilingEnabled){
                    _profileSw.Reset();
                    _profileSw.Start();
                }
            }catch (Exception e){
                ProviderLog.LogError(ProviderName+": profile logging start caught exception. " + e.Message);
            }
        }
        private void DoProfileLoggingEnd(){
            try {
                if (_profilingEnabled){
                    _profileSw.Stop();
                    _totalRecordTimeMs += _profileSw.ElapsedMilliseconds;
                    ++_recordedSamples;
                    if (_recordedSamples >= _nrOfProfileLoopSamples){
                        _profilingEnabled = false;
                        // Integer division rounds down. For example, 1234 ms over 5 samples gives
                        // 246 ms. _recordedSamples is at least 1 at this point, so it never
                        // divides by zero.
                        long avgTimeMs = _totalRecordTimeMs / _recordedSamples;
                        // Logged at error level so the result shows up even when lower log levels
                        // are filtered out.
                        ProviderLog.LogError($"{ProviderName}.Profiling ended with {_recordedSamples} samples and interval time of {UpdateIntervallMs}. Average Update Time {avgTimeMs}ms");
                    }
                }
            }catch( Exception e){
                ProviderLog.LogError(ProviderName+": profile logging start caught exception. " + e.Message);
            }
        }
        private void ReadProfileLoopSamples() {
            try {
                if(_settings!=null){
                    _nrOfProfileLoopSamples = _settings.ValueBrokerUpdateProfileSamples;
                    // The stopwatch is created only when profiling is on. The start and end
                    // helpers test _profilingEnabled before they touch it.
                    _profilingEnabled = _nrOfProfileLoopSamples > 0;
                    if (_profilingEnabled){
                        _profileSw = new Stopwatch();
                    }
                }else{
                    _nrOfProfileLoopSamples = 0;
                }
            }catch( Exception e) {
                ProviderLog.LogError(ProviderName+": exception while parsing the settings file. " + e.Message);
                //  reset the settings values
                _nrOfProfileLoopSamples = 0;
                // Also turning off the flag keeps the start and end helpers from using a stopwatch
                // that may never have been created.
                _profilingEnabled = false;
            }
        }
    }
}
