/*
 * Probes one serial port for an attached device by trying each included baud rate in turn. Each
 * attempt opens the shared Rs232TalkComm instance, logs in and reads the login data. The first
 * successful attempt records the baud rate, state, device type and description and ends the loop.
 * An optional OnSortDescending handler chooses whether rates are tried highest or lowest first. A
 * locked configuration marks a connection opened elsewhere: it is reused as it is, never
 * reconfigured and never closed here.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    public class SerialConnection : ConnectionBase
    {
        /// <summary>
        /// Receives the included device types and the port name; returning true makes the scan try
        /// baud rates from highest to lowest.
        /// </summary>
        public delegate bool SortDescendingDelegate(List<ushort> deviceTypeIncludedList, string portName);
        public event SortDescendingDelegate OnSortDescending;
        private readonly ILogging _logger = CommonDeviceAccessAssemblyLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Volatile so that a CancelScan call on another thread is seen by the thread running the
        /// scan.
        /// </summary>
        private volatile bool _canceled = false;
        /// <summary>
        /// Only the full constructor sets this; it stays null after the parameterless constructor
        /// and is only passed to the sort handler.
        /// </summary>
        private readonly List<ushort> _deviceTypeIncludedList;
        private TimeSpan _timeout;
        private int _baudRate;
        private uint _comPort;
        private readonly List<BaudRate> _baudRateIncludeList;
        /// <summary>
        /// Supplies the port name for AddressAsString, the sort handler and the per-attempt port;
        /// it must exist before either is used.
        /// </summary>
        private SerialPort _serialPort;

        public SerialConnection()
        {
            Description = string.Empty;
            _baudRateIncludeList = new List<BaudRate>();

        }

        /// <summary>
        /// Chains to this() so Description is empty and a baud list exists; a null baudRates keeps
        /// that empty list. A non-null list is stored by reference, so the sort in ScanConnection
        /// reorders the caller's list.
        /// </summary>
        public SerialConnection(SerialPort serialPort, uint port, List<BaudRate> baudRates, TimeSpan timeOut,
            List<ushort> deviceTypeIncludedList) : this()
        {
            _deviceTypeIncludedList = deviceTypeIncludedList;
            _serialPort = serialPort;
            _comPort = port;
            if (baudRates != null)
            {
                _baudRateIncludeList = baudRates;
            }
            Timeout = timeOut;
        }

        [Category("Serial Connection Settings")]
        [Description("Serial COM Port Number (e.g. 1,2,3, ...)")]
        public uint ComPort
        {
            get => _comPort;
            // Creates the port named from the number, so 3 gives "COM3", but only if none exists
            // yet; later values change ComPort only, not the port name.
            set
            {
                _comPort = value;
                if (_serialPort == null)
                {
                    _serialPort = new SerialPort($"COM{_comPort}");
                }
            }
        }
        internal List<BaudRate> BaudRateIncludeList => _baudRateIncludeList;

        /// <summary> Time to wait for an answer of the comport </summary>
        [Category("Serial Connection Settings")]
        [Description("Time to wait for an answer of the comport [s]")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set => _timeout = value;
        }
        
        /// <summary>String representation of Port (COM1, COM2, ...)</summary>
        [Category("Serial Connection Settings")]
        [Description("String representation of the serial port address")]
        public override string AddressAsString => _serialPort.PortName;

        /// <summary>Baudrate on which the connection was successful [bit/s]</summary>
        [Category("Serial Connection Settings")]
        [Description("Baudrate on which the connection was successful")]
        public int BaudRate
        {
            // Remains 0 until a scan attempt succeeds.
            get => _baudRate;
            set => _baudRate = value;
        }

        /// <summary>Scans the serial connection for attached devices</summary>
        public override ConnectionBase ScanConnection()
        {
            // With no baud rates to try, the port is reported as NoResponse without being opened.
            if (_baudRateIncludeList == null || _baudRateIncludeList.Count == 0)
            {
                ConnectionState = ConnectionState.NoResponse;
                return this;
            }
            
            ConnectionBase result = this;

            bool sortDescending = false;
            
            if (OnSortDescending != null)
            {
                // With several handlers attached, only the last handler's return value counts.
                sortDescending = OnSortDescending.Invoke(_deviceTypeIncludedList, _serialPort.PortName);
            }

            // Sorts by the enum's underlying values; Reverse then turns ascending into descending.
            _baudRateIncludeList.Sort();
            if (sortDescending)
            {
                _baudRateIncludeList.Reverse();
            }
            
            // Example: rates 9600, 19200 and 115200 in descending order try 115200 first; if 19200
            // succeeds, 9600 is never tried and BaudRate becomes 19200.
            for (int baudIndex = 0; baudIndex < _baudRateIncludeList.Count; baudIndex++)
            {
                int baudRate = (int)_baudRateIncludeList[baudIndex];
                
                // Each attempt replaces result, so after the loop it holds the outcome of the last
                // attempt, which is null if that attempt failed early.
                result = ScanConnection(baudRate, out bool searchNextBaudRate);
                if (searchNextBaudRate == false) break;
            }

            return result;
        }

        /// <summary>Initiates a Cancel of all asynchronously started searches</summary>
        public override void CancelScan()
        {
            // The flag is checked after Open, after login and after reading login data, and the
            // attempt returns null at the first check that finds it set.
            _canceled = true;
        }

        /// <summary>Scans the serial connection on the given baudrate for attached device</summary>
        /// <param name="baudRate"> </param>
        /// <param name="searchForNextBaudRate"> </param>
        private ConnectionBase ScanConnection(int baudRate, out bool searchForNextBaudRate)
        {
            // Starts true, so every failure path lets the caller go on to the next baud rate.
            searchForNextBaudRate = true;
            _canceled = false;
            ConnectionState = ConnectionState.Unknown;
            
            // Both ports are disposed at the end of the attempt; serPort supplies the port name
            // for log messages.
            using (var rs232 = new SerialPort(_serialPort.PortName, baudRate))
            using (var serPort = new SerialPortInterface(rs232))
            {
                var comm = Rs232TalkComm.Instance();

                // A missing instance or a configuration of another type ends the attempt with null
                // before anything is opened or closed.
                if (!(comm?.GetConnectionConfig() is Rs232TalkConfig config))
                {
                    return null;
                }

                // Read before the try so the finally block decides on closing from the same value.
                var locked = config.Locked;
                try
                {

                    CommResultT commResult;
                    
                    if (!locked)
                    { 
                        config.ComPortNr = (int)ComPort;
                        config.BaudRate = baudRate;
                        // Clamps the timeout to int range: 2 seconds gives 2000, while 30 days
                        // (2,592,000,000 ms) becomes Int32.MaxValue.
                        config.AnswerTimeout = Timeout.TotalMilliseconds < Int32.MaxValue ? (int)Timeout.TotalMilliseconds : Int32.MaxValue;
                        config.AbortOnError = false;
                        commResult = comm.Open();

                        if (_canceled || commResult != CommResultT.OK)
                        {
                            return null;
                        }
                    }

                    // A locked configuration may point at another port, and then this port cannot
                    // be probed through it.
                    if (config.ComPortNr != ComPort)
                    {
                        return null;
                    }

                    commResult = comm.MonActLogin(string.Empty);

                    if (_canceled || commResult != CommResultT.OK)
                    {
                        return null;
                    }

                    commResult = comm.GetLoginData(out TalkLoginData talkLoginData);

                    if (_canceled || commResult != CommResultT.OK)
                    {
                        return null;
                    }

                    // A locked connection was not reconfigured, so it runs at its own configured
                    // rate, not the rate being tried.
                    this.BaudRate = locked ? config.BaudRate : baudRate;

                    if (locked)
                    {
                        ConnectionState = ConnectionState.Locked;
                    }
                    else
                    {
                        ConnectionState = ConnectionState.Ready;
                    }

                    this.DeviceType = (ushort) talkLoginData.DevType;
                    this.Description = talkLoginData.Description;

                    searchForNextBaudRate = false;

                }
                catch (CommunicationException ex)
                {
                    // Each caught exception sets a state but leaves searchForNextBaudRate true, so
                    // the next baud rate is still tried and the final state comes from the last
                    // attempt.
                    _logger.LogInfo("Scanning Connection for " + serPort.PortName + " caught exception" + ex +
                                    ". State set to BUSY");
                    ConnectionState = ConnectionState.Busy;
                }
                catch (IOException ioException)
                {
                    _logger.LogInfo("Scanning Connection for " + serPort.PortName + " caught exception" + ioException +
                                    ". State set to NotAvailable");
                    ConnectionState = ConnectionState.NotAvailable;
                }
                catch (UnauthorizedAccessException accessException)
                {
                    _logger.LogInfo("Scanning Connection for " + serPort.PortName + " caught exception" + accessException +
                                    ". State set to BUSY");
                    ConnectionState = ConnectionState.Busy;
                }
                catch (Exception generalException)
                {
                    _logger.LogInfo("Scanning Connection for " + serPort.PortName + " caught general exception" + generalException +
                                    ". State set to UNKNOWN");
                    ConnectionState = ConnectionState.Unknown;
                }
                finally
                {
                    // Closes only a connection this attempt opened; a locked one stays open for
                    // its owner.
                    if (!locked)
                    {
                        comm.Close();
                    }
                }
            }
            // Reached after a success or a caught exception; early failures inside the try return
            // null, though the finally block still runs.
            return this;
        }
    }
}
