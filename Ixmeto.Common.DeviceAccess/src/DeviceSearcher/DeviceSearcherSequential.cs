/*
 * Searches COM ports for devices one after another on a single BackgroundWorker, behind one lazily
 * created instance. A search stores a filter, builds a SerialConnection for each port in range
 * that the system snapshot lists, and starts the worker. The worker scans a copy of that list in
 * order, skips Bluetooth-enumerated ports, adds filtered results and reports progress after each
 * port. On completion it raises 100 percent progress and SearchCompleted, and the searcher becomes
 * idle. Each connection's descending-sort query is forwarded to this object's OnSortDescending
 * event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class DeviceSearcherSequential
    {
        #region Singleton and Thread Save

        /// <summary>
        /// Guards the connection list, result list, worker and idle flag. DoWork takes it only to
        /// copy the list and to add each result, so the scans run without holding it.
        /// </summary>
        private static readonly object SyncRoot = new object();

        private static DeviceSearcherSequential _singleton;

        #endregion

        #region Events

        public delegate void ProgressChangedHandler(object sender, PercentCompletedEventArgs e);

        public delegate void SearchCompletedHandler(object sender, EventArgs e);

        public event ProgressChangedHandler ProgressChanged;
        public event SearchCompletedHandler SearchCompleted;

        #endregion

        #region Constructor

        private DeviceSearcherSequential()
        {
            Init();
        }

        #endregion

        #region Public

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DeviceSearcherSequential UniqueInstance()
        {
            if (_singleton == null)
            {
                _singleton = new DeviceSearcherSequential();
            }

            return _singleton;
        }

        /// <summary>
        /// When true, the filter's port range is used as is instead of being cut to the system's
        /// lowest and highest ports. Ports the snapshot does not list are still skipped while the
        /// snapshot is valid.
        /// </summary>
        public bool SkipSearchRangeOptimization { get; set; }

        public void SearchAllDevices()

        {
            var filter = new DeviceFilter();
            SearchDevicesFiltered(filter);
        }

        /// <summary>
        /// A null filter becomes a default one. The filter is stored before any check of whether a
        /// search is running.
        /// </summary>
        public void SearchDevicesFiltered(DeviceFilter filter)

        {
            if (filter != null)
            {
                _actFilter = filter;
            }
            else
            {
                _actFilter = new DeviceFilter();
            }

            SearchDevicesFiltered();
        }

        /// <summary>
        /// Returns the shared list itself. The worker fills it as it goes, and the next search
        /// clears it.
        /// </summary>
        public ListOfConnections GetListOfConnections()
        {
            lock (_listOfConnections)
            {
                return _listOfConnections;
            }
        }

        /// <summary>
        /// Reads the count at call time, so during a search it reflects partial results.
        /// </summary>
        public bool ConnectionsFound
        {
            get
            {
                lock (_listOfConnections)
                {
                    return _listOfConnections.Count > 0;
                }
            }
        }

        /// <summary>
        /// Marks the searcher idle, interrupts each connection's scan and asks the worker to stop.
        /// DoWork sees the pending cancellation before the next port and before adding a result.
        /// The completion handler is unsubscribed, so a cancelled search raises neither the final
        /// 100 percent progress nor SearchCompleted.
        /// </summary>
        public void CancelSearch()
        {
            lock (SyncRoot)
            {
                _searchCompleted = true;
                foreach (var connection in _serialConnections)
                {
                    connection.CancelScan();
                }

                if (_worker != null)
                {
                    _worker.CancelAsync();
                    _worker.RunWorkerCompleted -= WorkerRunWorkerCompleted;
                }
            }
        }

        /// <summary>
        /// Read when a search builds its connections, so it only affects later searches.
        /// </summary>
        public void SetTimeOutForSerialConnections(TimeSpan timeout)
        {
            lock (SyncRoot)
            {
                _timeoutForSerialConnections = timeout;
            }
        }

        #region SystemComPortsInfo

        public SystemComPortsInfo RefreshSystemComPortsInfo()

        {
            _systemComPortsInfo.Refresh();

            return _systemComPortsInfo;
        }

        /// <summary>
        /// Unsubscribes this object from each connection's sort query before dropping the
        /// connections, so discarded connections no longer forward to OnSortDescending.
        /// </summary>
        public void ClearSerialConnections()
        {
            foreach (var e in _serialConnections)
            {
                e.OnSortDescending -= SortDescendingDelegate;
            }

            _serialConnections.Clear();
        }

        #endregion

        #region SortDescending

        /// <summary>
        /// Answers each connection's descending-sort query through SortDescendingDelegate. With no
        /// subscriber the answer is false.
        /// </summary>
        public event SerialConnection.SortDescendingDelegate OnSortDescending;

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// Runs when the worker ends, whether or not it finished every port, and always reports 100
        /// percent. It is also called directly with a null sender when a search has no ports to
        /// scan.
        /// </summary>
        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (SyncRoot)
            {
                var progressChangedEventArgs = new PercentCompletedEventArgs
                {
                    PercentCompleted = 100
                };

                ProgressChanged?.Invoke(this, progressChangedEventArgs);

                var eventArgs = new EventArgs();

                SearchCompleted?.Invoke(this, eventArgs);

                _searchCompleted = true;
            }
        }

        /// <summary>
        /// Starts idle so the first search can run. The serial timeout defaults to two seconds and
        /// the range optimization is on.
        /// </summary>
        private void Init()

        {
            SkipSearchRangeOptimization = false;
            _systemComPortsInfo = new SystemComPortsInfo();

            _actFilter = new DeviceFilter();
            _serialConnections = new List<SerialConnection>();

            _listOfConnections = new ListOfConnections();
            _searchCompleted = true;

            _timeoutForSerialConnections = TimeSpan.FromSeconds(2.0); //default timeout
        }

        private bool CheckAgainstActFilter(ConnectionBase connectionBase)

        {
            // An empty device-type list lets every type pass.
            if (_actFilter.DeviceTypeIncludedList.Count > 0 &&
                !_actFilter.DeviceTypeIncludedList.Contains(connectionBase.DeviceType))
            {
                return false;
            }

            // An empty state list lets nothing pass, since Contains is then false for every state.
            if (!_actFilter.StateIncludedList.Contains(connectionBase.ConnectionState))
            {
                return false;
            }

            if (connectionBase is SerialConnection con)
            {
                if (!_actFilter.SerialConnectionFilter.EnableSerialConnections)
                {
                    return false;
                }

                if (_actFilter.SerialConnectionFilter.ComPortEnd < con.ComPort)
                {
                    return false;
                }

                if (_actFilter.SerialConnectionFilter.ComPortStart > con.ComPort)
                {
                    return false;
                }
            }

            if (connectionBase is IPConnection)
            {

                if (!_actFilter.IPConnectionFilter.EnableIPConnections)

                {

                    return false;

                }

            }

            return true;
        }

        /// <summary>
        /// Before the idle check, a disabled serial filter or a start port above the end port
        /// clears connections and results and marks the searcher idle without raising any event.
        /// This applies whether or not a search is running. Otherwise a new search starts only when
        /// the searcher is idle.
        /// </summary>
        private void SearchDevicesFiltered()

        {
            lock (SyncRoot)
            {
                if (!_actFilter.SerialConnectionFilter.EnableSerialConnections ||
                    _actFilter.SerialConnectionFilter.ComPortStart > _actFilter.SerialConnectionFilter.ComPortEnd)
                {
                    _totalSerialConnections = 0;
                    ClearSerialConnections();
                    _listOfConnections.Clear();
                    _searchCompleted = true;
                    return;
                }

                if (_searchCompleted)
                {
                    _searchCompleted = false;
                    ClearSerialConnections();
                    _listOfConnections.Clear();
                    RefreshSystemComPortsInfo();

                    var minComPort = _actFilter.SerialConnectionFilter.ComPortStart;
                    var maxComPort = _actFilter.SerialConnectionFilter.ComPortEnd;

                    if (!SkipSearchRangeOptimization)
                    {
                        minComPort = Math.Max(_actFilter.SerialConnectionFilter.ComPortStart,
                            _systemComPortsInfo.MinComPort);
                        maxComPort = Math.Min(_actFilter.SerialConnectionFilter.ComPortEnd,
                            _systemComPortsInfo.MaxComPort);
                    }

                    // A SerialConnection is built for "COM" plus the port number, for every listed
                    // port in range, or for every port when the snapshot is invalid. Nothing here
                    // checks whether the port opens.
                    for (var i = minComPort; i <= maxComPort; i++)
                    {
                        if (!_systemComPortsInfo.IsValid || _systemComPortsInfo.Contains(i))
                        {
                            SerialConnection serialConnection = new SerialConnection(
                                new SerialPort($"COM{i}"), i,
                                _actFilter.SerialConnectionFilter.BaudRateIncludeList,
                                _timeoutForSerialConnections, _actFilter.DeviceTypeIncludedList);

                            // Hooking each connection lets its sort query reach OnSortDescending,
                            // and ClearSerialConnections undoes this.
                            serialConnection.OnSortDescending += SortDescendingDelegate;

                            _serialConnections.Add(serialConnection);
                        }
                    }

                    _worker = new BackgroundWorker
                    {
                        WorkerSupportsCancellation = true
                    };

                    _worker.DoWork += DoWork;
                    _worker.RunWorkerCompleted += WorkerRunWorkerCompleted;

                    // With no ports the worker has nothing to do and is never started. The total
                    // is set to 1, and the completion handler is called directly to report 100
                    // percent and raise SearchCompleted.
                    if (_serialConnections.Count == 0)
                    {
                        _totalSerialConnections = 1;
                        var e = new RunWorkerCompletedEventArgs(null, null, false);
                        WorkerRunWorkerCompleted(null, e);
                        return;
                    }

                    // The number of connections built, used as the divisor for DoWork's progress.
                    _totalSerialConnections = _serialConnections.Count;
                    _worker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// With several subscribers, the value from the last one called is returned, as for any
        /// multicast delegate with a return value.
        /// </summary>
        private bool SortDescendingDelegate(List<ushort> deviceTypeIncludedList, string portName)
        {
            return OnSortDescending != null && OnSortDescending.Invoke(deviceTypeIncludedList, portName);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so ProgressChanged is raised there rather than through
        /// ReportProgress. Handlers that touch UI must marshal the call themselves.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)

        {
            // Keeps the progress division below from dividing by zero.
            if (_totalSerialConnections <= 0)
            {
                _totalSerialConnections = 1;
            }

            var worker = (BackgroundWorker)sender;
            List<SerialConnection> connections;
            // The list is copied under the lock, so clearing the shared list elsewhere does not
            // disturb this enumeration.
            lock (SyncRoot)
            {
                connections = new List<SerialConnection>(_serialConnections);
            }

            var counter = 0;
            foreach (var serialConnection in connections)
            {
                if (worker.CancellationPending)
                {
                    break;
                }

                var comPort = serialConnection.ComPort;

                // Skipped ports still advance the counter, so progress stays tied to the number of
                // connections built.
                if (IsSerialPortSupported((ushort)comPort))

                {
                    // The scan runs outside SyncRoot, so cancellation and other callers are not
                    // blocked while a port is probed.
                    var connection = serialConnection.ScanConnection();

                    lock (SyncRoot)
                    {
                        if (!worker.CancellationPending && connection != null && CheckAgainstActFilter(connection))
                        {
                            _listOfConnections.Add(connection);
                        }
                    }
                }

                // Example: with 4 connections the events report 25, 50, 75 and 100.
                counter++;
                var progressChangedEventArgs = new PercentCompletedEventArgs
                {
                    PercentCompleted = counter * 100.0 / _totalSerialConnections
                };

                ProgressChanged?.Invoke(this, progressChangedEventArgs);
            }
        }

        /// <summary>
        /// Returns false only when the port's plug-and-play ID starts with the prefix below. A port
        /// with no information is treated as supported and is scanned.
        /// </summary>
        private bool IsSerialPortSupported(ushort comPort)
        {
            var serialPortInfoProvider = new SerialPortInformationProvider();
            var serialPortInformation = serialPortInfoProvider.GetSerialPortInformation(comPort);
            //Detect wireless/bluetooth serial ports
            return serialPortInformation?.SerialPortPlugAndPlayId.StartsWith(@"BTHENUM") != true;
        }

        private ListOfConnections _listOfConnections;
        private DeviceFilter _actFilter;
        private volatile bool _searchCompleted;
        private TimeSpan _timeoutForSerialConnections;

        #region SystemComPortsInfo part

        private SystemComPortsInfo _systemComPortsInfo;
        private List<SerialConnection> _serialConnections;
        private BackgroundWorker _worker;

        #endregion

        /// <summary>
        /// Number of connections in the current search, used as the progress divisor, or zero after
        /// a disabled or empty-range request.
        /// </summary>
        private int _totalSerialConnections;

        #endregion
    }
}
