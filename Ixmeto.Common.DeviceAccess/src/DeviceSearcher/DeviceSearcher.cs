/*
 * Searches COM ports for devices in parallel, with one BackgroundWorker per port, behind a single
 * lazily created instance. A search call stores a filter and narrows the filter's port range to
 * the ports the system reports. It registers a worker for each port that yields a serial
 * connection and then starts them all. Each worker scans its connection off the calling thread.
 * Its completion handler adds the result if it passes the filter, drops the worker from the
 * pending dictionary and reports progress. When that dictionary empties, SearchCompleted fires and
 * the idle flag is set, which lets the next search start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class DeviceSearcher
    {
        #region Singleton and Thread Save

        /// <summary>
        /// Lock shared by search start, completion handlers, cancellation and the timeout setter.
        /// Monitor is reentrant, so CancelSearch can call RemoveWorker while it already holds this
        /// lock.
        /// </summary>
        private static readonly object SyncRoot = new object();

        private static DeviceSearcher _singleton;

        #endregion

        #region Events

        public delegate void ProgressChangedHandler(object sender, PercentCompletedEventArgs e);
        public event ProgressChangedHandler ProgressChanged;

        public delegate void SearchCompletedHandler(object sender, EventArgs e);
        public event SearchCompletedHandler SearchCompleted;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain a searcher.
        /// </summary>
        private DeviceSearcher()
        {
            Init();
        }

        #endregion

        #region Public

        /// <summary>
        /// Creates the instance on the first call and hands back that same object on every later
        /// call.
        /// </summary>
        public static DeviceSearcher Instance()
        {
            if (_singleton == null)
            {
                _singleton = new DeviceSearcher();
            }
            return _singleton;
        }

        /// <summary>
        /// Uses a default DeviceFilter, whose own defaults decide the ports, baud rates and device
        /// types.
        /// </summary>
        public void SearchAllDevices()
        {
            DeviceFilter filter = new DeviceFilter();
            SearchDevicesFiltered(filter);
        }

        /// <summary>
        /// A null filter becomes a default one. The filter is stored before the private overload
        /// checks whether a search is running. If one is running, no new search starts, but results
        /// still arriving are checked against this filter.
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
        /// Returns the shared list itself, not a copy. The lock only covers handing out the
        /// reference, and the next search clears and refills this same object.
        /// </summary>
        public ListOfConnections GetListOfConnections()
        {
            lock (_listOfConnections)
            {
                return _listOfConnections;
            }
        }

        /// <summary>
        /// Marks the searcher idle and asks every pending connection to stop its scan. It then
        /// removes the workers one by one as cancelled results, so listeners still get progress
        /// events and, on the last removal, SearchCompleted.
        /// </summary>
        public void CancelSearch()
        {
            lock (SyncRoot)
            {
                _searchCompleted = true;

                foreach (SerialConnection connection in _dicActualWorkerAndSerialConnection.Values)
                {
                    connection.CancelScan();
                } 
                // Removing a worker changes the dictionary, so the foreach takes only the first
                // key and breaks. The while loop then restarts the enumeration until no workers
                // remain.
                while (_dicActualWorkerAndSerialConnection.Count > 0)
                {
                    foreach (var worker in _dicActualWorkerAndSerialConnection.Keys)
                    {
                        // The worker is unsubscribed first, so its own completion, when it arrives
                        // later, no longer reaches WorkerRunWorkerCompleted and cannot change the
                        // counts again.
                        worker.RunWorkerCompleted -= WorkerRunWorkerCompleted;
                        // Cancelled is true, so RemoveWorker adds no result for this worker.
                        RunWorkerCompletedEventArgs e = new RunWorkerCompletedEventArgs(null, null, true);
                        RemoveWorker(worker, e);
                        break;
                    }
                }             
            }
        }

        /// <summary>
        /// Does the same bookkeeping as WorkerRunWorkerCompleted for a worker given directly,
        /// without checking that the worker is still in the dictionary.
        /// </summary>
        private void RemoveWorker(BackgroundWorker worker, RunWorkerCompletedEventArgs e)
        {
            lock (SyncRoot)
            {
                if ((!e.Cancelled) &&
                    (e.Result != null) &&
                    (CheckAgainstActFilter((ConnectionBase)e.Result)))
                {
                    _listOfConnections.Add((ConnectionBase)e.Result);
                }
                _dicActualWorkerAndSerialConnection.Remove(worker);

                PercentCompletedEventArgs progressChangedEventArgs = new PercentCompletedEventArgs();
                // Same progress formula as in WorkerRunWorkerCompleted.
                progressChangedEventArgs.PercentCompleted =
                    (((double)(_totalBackgroundWorkers - _dicActualWorkerAndSerialConnection.Count)) /
                     ((double)_totalBackgroundWorkers) * 100.0);
                ProgressChanged?.Invoke(this, progressChangedEventArgs);

                if (_dicActualWorkerAndSerialConnection.Count == 0)
                {
                    EventArgs eventArgs = new EventArgs();
                    SearchCompleted?.Invoke(this, eventArgs);
                    _searchCompleted = true;
                }
            }
        }

        /// <summary>
        /// The timeout is read when a search creates its serial connections, so a change only
        /// affects searches started afterwards.
        /// </summary>
        public void SetTimeOutForSerialConnections(TimeSpan timeout)
        {
            lock (SyncRoot)
            {
                _timeoutForSerialConnections = timeout;
            }
        }

        #region SystemComPortsInfo

        /// <summary>
        /// Refreshes the shared port snapshot in place and returns that same object. Every search
        /// calls this first, so the range and port checks use the ports present at search start.
        /// </summary>
        public SystemComPortsInfo RefreshSystemComPortsInfo()
        {
            _systemComPortsInfo.Refresh();

            return _systemComPortsInfo;
        }

        #endregion
        #endregion

        #region Private

        /// <summary>
        /// Runs when a worker finishes. A result is kept only if the run was not cancelled, the
        /// worker is still registered, the result is non-null and it passes the active filter. A
        /// null sender is the direct call made when a search creates no workers: nothing is added
        /// or removed, progress is reported and SearchCompleted fires.
        /// </summary>
        private void WorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (SyncRoot)
            {
                if ((!e.Cancelled) &&
                    (sender != null) &&
                    (_dicActualWorkerAndSerialConnection.ContainsKey((BackgroundWorker)sender)) &&
                    (e.Result != null) &&
                    (CheckAgainstActFilter((ConnectionBase)e.Result)))
                {
                    _listOfConnections.Add((ConnectionBase)e.Result);
                }
                if (sender != null)
                {
                    _dicActualWorkerAndSerialConnection.Remove((BackgroundWorker)sender);
                }

                PercentCompletedEventArgs progressChangedEventArgs = new PercentCompletedEventArgs();
                // Progress counts finished workers against _totalBackgroundWorkers, which is the
                // size of the port range rather than the number of workers started. Example: range
                // 3..8 gives 6. If only two workers were created, the first finish reports (6 - 1)
                // / 6 * 100, about 83.3, and the second reports 100.
                progressChangedEventArgs.PercentCompleted =
                    (((double) (_totalBackgroundWorkers - _dicActualWorkerAndSerialConnection.Count)) /
                     ((double) _totalBackgroundWorkers) * 100.0);
                ProgressChanged?.Invoke(this, progressChangedEventArgs);
                
                if (_dicActualWorkerAndSerialConnection.Count == 0)
                {
                    EventArgs eventArgs = new EventArgs();
                    // The idle flag is set only after the SearchCompleted handlers return. A
                    // search started from inside such a handler therefore finds the searcher busy
                    // and does nothing.
                    SearchCompleted?.Invoke(this, eventArgs);
                    _searchCompleted = true;
                }
            }
        }

        /// <summary>
        /// The idle flag starts true so the first search can run. The serial timeout is two seconds
        /// until SetTimeOutForSerialConnections changes it.
        /// </summary>
        private void Init()
        {
            _systemComPortsInfo = new SystemComPortsInfo();
            _actFilter = new DeviceFilter();
            _dicActualWorkerAndSerialConnection = new Dictionary<BackgroundWorker, SerialConnection>();
            _listOfConnections = new ListOfConnections();
            _totalBackgroundWorkers = 0;
            _searchCompleted = true;
            _timeoutForSerialConnections = TimeSpan.FromSeconds(2.0); //default timeout

        }

        /// <summary>
        /// The argument is the SerialConnection passed to RunWorkerAsync. Any argument that is not
        /// a ConnectionBase leaves Result null, which the completion handler then ignores.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            ConnectionBase connectionBase = e.Argument as ConnectionBase;

            if (connectionBase != null)
            {
                e.Result = connectionBase.ScanConnection();
            }
        }

        /// <summary>
        /// A connection passes only if its device type and state are in the include lists; an empty
        /// device-type list lets every type pass. A serial connection also needs serial enabled and a
        /// port within ComPortStart..ComPortEnd, both ends inclusive. An IP connection needs IP enabled.
        /// </summary>
        private bool CheckAgainstActFilter(ConnectionBase connectionBase)
        {
            if (_actFilter.DeviceTypeIncludedList.Count > 0 &&
                _actFilter.DeviceTypeIncludedList.Contains(connectionBase.DeviceType) == false)
            {
                return false;
            }

            // Unlike the device-type list, an empty state list lets nothing pass, since Contains
            // is then false for every state.
            if (_actFilter.StateIncludedList.Contains(connectionBase.ConnectionState) == false)
            {
                return false;
            }

            if (connectionBase is SerialConnection)
            {
                SerialConnection con = (SerialConnection)connectionBase;

                if (_actFilter.SerialConnectionFilter.EnableSerialConnections == false)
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
                if (_actFilter.IPConnectionFilter.EnableIPConnections == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Starts a search only while the searcher is idle. Otherwise the call returns without
        /// doing anything.
        /// </summary>
        private void SearchDevicesFiltered()

        {
            lock (SyncRoot)
            {
                if (_searchCompleted)
                {
                    _searchCompleted = false;

                    _listOfConnections.Clear();
                    _dicActualWorkerAndSerialConnection.Clear();

                    RefreshSystemComPortsInfo();

                    // The filter range is cut down to the lowest and highest ports the system
                    // reports. Example: filter 1..20 and system ports 3..8 give 3..8.
                    uint minComPort = Math.Max(_actFilter.SerialConnectionFilter.ComPortStart, _systemComPortsInfo.MinComPort);
                    uint maxComPort = Math.Min(_actFilter.SerialConnectionFilter.ComPortEnd, _systemComPortsInfo.MaxComPort);

                    _totalBackgroundWorkers = (int)(maxComPort - minComPort) + 1;

                    for (uint i = minComPort; i <= maxComPort; i++)
                    {
                        // When the port snapshot is not valid, every port in the range is tried.
                        // Otherwise only the ports the snapshot lists are tried.
                        if (_systemComPortsInfo.IsValid == false || _systemComPortsInfo.Contains(i) == true)
                        {
                            if (_actFilter.SerialConnectionFilter.EnableSerialConnections)
                            {
                                SerialConnection serialConnection = _systemComPortsInfo.CreateSerialConnection(i,
                                                                                  _actFilter.SerialConnectionFilter.BaudRateIncludeList,
                                                                                  _timeoutForSerialConnections,
                                                                                  _actFilter.DeviceTypeIncludedList);
                                // Ports for which CreateSerialConnection returns null get no
                                // worker but still count in _totalBackgroundWorkers.
                                if (serialConnection != null)
                                {
                                    BackgroundWorker worker = new BackgroundWorker();
                                    worker.WorkerSupportsCancellation = true;
                                    worker.DoWork += worker_DoWork;
                                    worker.RunWorkerCompleted += WorkerRunWorkerCompleted;
                                    _dicActualWorkerAndSerialConnection.Add(worker, serialConnection);
                                }
                            }
                        }
                    }

                    // With no workers, no completion would ever arrive. The handler is therefore
                    // called directly to report progress and raise SearchCompleted.
                    if (_dicActualWorkerAndSerialConnection.Count == 0)
                    {
                        RunWorkerCompletedEventArgs e = new RunWorkerCompletedEventArgs(null, null, false);
                        WorkerRunWorkerCompleted(null, e);
                        return;
                    }

                    // All workers are registered before any of them starts, so the pending count
                    // begins at its full value. Completions lock SyncRoot, which is held here, so
                    // they wait until this loop ends.
                    foreach (BackgroundWorker worker in _dicActualWorkerAndSerialConnection.Keys)
                    {
                        worker.RunWorkerAsync(_dicActualWorkerAndSerialConnection[worker]);
                    }
                }
            }
        }

        private ListOfConnections _listOfConnections;
        /// <summary>
        /// Maps each pending worker to the connection it scans. Its count is the number of
        /// outstanding scans, and reaching zero ends the search.
        /// </summary>
        private Dictionary<BackgroundWorker, SerialConnection> _dicActualWorkerAndSerialConnection;
        private int _totalBackgroundWorkers;
        private DeviceFilter _actFilter;
        /// <summary>
        /// True while idle. It gates new searches, is also set by CancelSearch, and is read and
        /// written from several threads.
        /// </summary>
        private volatile bool _searchCompleted;
        private TimeSpan _timeoutForSerialConnections;

        #region SystemComPortsInfo part
        private SystemComPortsInfo _systemComPortsInfo;
        #endregion

        #endregion
    }
}
