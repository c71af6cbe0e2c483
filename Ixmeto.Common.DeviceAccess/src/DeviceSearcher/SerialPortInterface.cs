/*
 * Sends data over a SerialPort and reads back one telegram for the device search. Open attaches
 * the receive handler, sets DTR and RTS, creates a fresh receive buffer and opens the port. Send
 * writes bytes or text and reports failure as false. The receive handler collects bytes until they
 * form one complete telegram, raises DataReceived with it and detaches itself, so each Open
 * delivers at most one telegram. Close and the handler share the buffer and the _done flag to stop
 * processing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Ports;
using Ixmeto.Common.DeviceAccess.ConnectionMedium;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// class for serial port.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    /// <seealso cref="Ixmeto.Common.DeviceAccess.DeviceSearcher.IPortInterface" />
    [SuppressMessage(category: "Microsoft.Design",
        checkId: "CA1063:ImplementIDisposableCorrectly",
        Justification = "Reviewed. Suppression is OK here.")]
    internal class SerialPortInterface : IPortInterface, IDisposable
    {
        /// <summary>
        /// First byte of every telegram the receive handler accepts.
        /// </summary>
        private const byte TelegramHeader = 0xA5;

        private readonly ILogging _logger = CommonDeviceAccessAssemblyLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Makes Dispose act only once.
        /// </summary>
        bool AlreadyDisposed = false;

        #region Fields

        private readonly SerialPort _serialPort;
        private string _tString;
        private byte _terminator;
        private bool _hasTerminator;
        private int _receivedBytesThreshold;

        /// <summary>
        /// Volatile because the receive handler runs on a SerialPort event thread while Open and
        /// Close run on the caller's thread; once true, the handler ignores incoming data.
        /// </summary>
        private volatile bool _done = false;

        /// <summary>
        /// Bytes gathered so far for the current telegram; replaced on each Open and set to null by
        /// Close.
        /// </summary>
        private List<byte> _workingBuffer;

        #endregion

        #region Constructor

        /// <summary>
        /// The SerialPort comes from the caller, and Dispose disposes it.
        /// </summary>
        public SerialPortInterface(SerialPort serialPort)
        {
            _serialPort = serialPort;
            _tString = string.Empty;
            _terminator = 0x04;
            _hasTerminator = false;
            _receivedBytesThreshold = 1;
        }


        #endregion

        #region Methods

        public int BaudRate
        {
            get
            {
                return _serialPort.BaudRate;
            }

            set
            {
                _serialPort.BaudRate = value;
            }
        }

        public int DataBits
        {
            get
            {
                return _serialPort.DataBits;
            }

            set
            {
                _serialPort.DataBits = value;
            }
        }

        public Handshake Handshake
        {
            get
            {
                return _serialPort.Handshake;
            }

            set
            {
                _serialPort.Handshake = value;
            }
        }

        public Parity Parity
        {
            get
            {
                return _serialPort.Parity;
            }

            set
            {
                _serialPort.Parity = value;
            }
        }

        public string PortName
        {
            get
            {
                return _serialPort.PortName;
            }

            set
            {
                _serialPort.PortName = value;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return _serialPort.StopBits;
            }

            set
            {
                _serialPort.StopBits = value;
            }
        }

        public byte Terminator
        {
            get
            {
                return _terminator;
            }

            set
            {
                _terminator = value;
            }
        }

        public bool HasTerminator
        {
            get
            {
                return _hasTerminator;
            }

            set
            {
                _hasTerminator = value;
            }
        }

        public int ReceivedBytesThreshold
        {
            get
            {
                return _receivedBytesThreshold;
            }

            set
            {
                _receivedBytesThreshold = value;
            }
        }

        /// <summary>
        /// The handler is attached before opening, and the port's own threshold is set to 1 rather
        /// than to ReceivedBytesThreshold, so DataReceived fires as soon as any byte arrives.
        /// </summary>
        public void Open()
        {
            _done = false;
            _serialPort.DataReceived += SerialPortDataReceived;
            _serialPort.ReceivedBytesThreshold = 1;
            _serialPort.DtrEnable = true;
            _serialPort.RtsEnable = true;
            _workingBuffer = new List<byte>();
            _logger.LogInfo(_serialPort.PortName + @" open with treshhold of   " + _serialPort.ReceivedBytesThreshold.ToString());

            _serialPort.Open();
        }

        public event DataReceivedDelegate DataReceived;

        /// <summary>
        /// Any exception from the write is swallowed and reported as false.
        /// </summary>
        public bool Send(byte[] data)
        {
            try
            {
                _serialPort.Write(data, 0, data.Length);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public bool Send(string data)
        {
            try
            {
                _serialPort.Write(data);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes the serial port.
        /// </summary>
        public void Close()
        {
            if (_serialPort == null)
            {
                return;
            }

            // Once the field is null, a handler that starts afterwards returns at once; a handler
            // already running keeps its own reference and checks _done under the lock.
            _workingBuffer = null;

            _done = true;

            _serialPort.DataReceived -= SerialPortDataReceived;

            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }

        #region IDisposable Methods

        /// <summary>
        /// Closes the port if it is open and disposes it; the flag makes further calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!AlreadyDisposed)
            {
                AlreadyDisposed = true;

                if (_serialPort != null)
                {
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Close();

                    }

                    _serialPort.Dispose();

                    GC.SuppressFinalize(this);
                }
            }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on a SerialPort event thread. The buffer reference is copied first so Close nulling
        /// the field cannot cause a null access here. The lock keeps the reads and completion check
        /// of one call from interleaving with another.
        /// </summary>
        private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int count = 0;
            List<byte> buffer = _workingBuffer;
            if (buffer != null)
            {
                lock (buffer)
                {
                    if (!_done)
                    {
                        // Reads all bytes available now and stops if the port closes meanwhile.
                        while (((SerialPort)sender).BytesToRead > 0)
                        {
                            if (!((SerialPort)sender).IsOpen)
                            {
                                break;
                            }

                            buffer.Add((byte)((SerialPort)sender).ReadByte());
                            count++;
                        }

                        //Telegramm should be complete
                        if (buffer.Count >= 3 &&
                            buffer[0] == TelegramHeader &&
                            buffer[1] + 3 <= buffer.Count &&
                            DataReceived != null)
                        {
                            // A telegram starts with 0xA5, its second byte gives a length n, and
                            // the whole telegram is n + 3 bytes. Example: A5 02 11 22 33 44 55 has
                            // n = 2, so 5 bytes are kept and the last two are removed. A buffer
                            // whose first byte is not the header never completes, and nothing
                            // completes while no DataReceived handler is attached.
                            buffer.RemoveRange(buffer[1] + 3, buffer.Count - (buffer[1] + 3));
                            // The event receives the working list itself, not a copy.
                            SerialPortEventArgs eventArgs = new SerialPortEventArgs(buffer);

                            DataReceived(this, eventArgs);

                            // Stops further processing and detaches the handler, so later bytes
                            // are ignored until the next Open.
                            _done = true;
                            _serialPort.DataReceived -= SerialPortDataReceived;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
