#region Using Directives

using Ch.Ixmeto.Common.Syncronisation;
using System;
using System.Collections.Generic;
using System.IO.Ports;

#endregion

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Talk Communication: Serial Rs-232
    /// </summary>
    public class SerialTalkCommunication : TalkComm
    {
        #region Fields

        private readonly SerialPort _serialPort;

        private bool _disposed;

        #endregion


        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public SerialTalkCommunication()
            : base()
        {
            Rs232TalkConfig commConfig = ConfigParameters as Rs232TalkConfig;

            // sets CommConfig
            commConfig = new Rs232TalkConfig();
            // Default baud rate until SetConnectionConfig provides another one; it is applied to
            // the port on the next Open.
            commConfig.BaudRate = 921600;
            // sets the communication parameters
            ConfigParameters = commConfig;
            // initializes serial port
            _serialPort = new SerialPort();
        }

        #endregion

        #region Private Methods

        private bool UpdateSerialPortConfig()
        {
            // The write lock is taken again here although Open already holds it, so CommLock must
            // allow re-entry by the same thread or Open would block on itself.
            using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
            {
                // The port settings must be applied before the port is opened, because Open copies
                // them into the driver.
                if (_serialPort != null && ConfigParameters != null)
                {
                    // configuration parameters which are not used yet
                    _serialPort.Parity = Parity.None;
                    _serialPort.StopBits = StopBits.One;
                    _serialPort.DataBits = 8;

                    // update the serial port configuration from the communication parameters
                    Rs232TalkConfig commConfig = ConfigParameters as Rs232TalkConfig;
                    // When the parameters are not Rs232TalkConfig, false is returned and Open
                    // leaves the port closed.
                    if (commConfig != null)
                    {
                        _serialPort.BaudRate = commConfig.BaudRate;
                        _serialPort.WriteTimeout = commConfig.AnswerTimeout;
                        _serialPort.ReadTimeout = commConfig.AnswerTimeout;
                        // The port name is built from the number alone, e.g. ComPortNr 3 gives
                        // "COM3".
                        _serialPort.PortName = string.Format("COM{0}", commConfig.ComPortNr);

                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region public methods

        /// <summary>
        /// returns the communication parameters
        /// </summary>
        /// <returns>communication parameters</returns>
        public override CommunicationParameterBase GetConnectionConfig()
        {
            return ConfigParameters;
        }

        /// <summary>
        /// sets new communication parameters
        /// </summary>
        /// <param name="newConfig">deep clone of the communication parameters</param>
        /// <returns>true: connection parameters valid</returns>
        public override bool SetConnectionConfig(CommunicationParameterBase newConfig)
        {
            // Values are copied into the existing config object instead of replacing it, so
            // callers holding the reference from GetConnectionConfig see the new values. They take
            // effect on the next Open, not on an already open port.
            Rs232TalkConfig mineConfig = ConfigParameters as Rs232TalkConfig;
            // copy all configuration parameters
            if (mineConfig != null)
            {
                Rs232TalkConfig newTalkConfig = newConfig as Rs232TalkConfig;
                if (newTalkConfig != null)
                {
                    mineConfig.AnswerTimeout = newTalkConfig.AnswerTimeout;
                    mineConfig.BaudRate = newTalkConfig.BaudRate;
                    mineConfig.ComPortNr = newTalkConfig.ComPortNr;
                    mineConfig.AbortOnError = newTalkConfig.AbortOnError;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Method to open Rs232 port
        /// </summary>
        /// <returns>CommResultT</returns>
        public override CommResultT Open()
        {
            CommResultT result = CommResultT.ERs232TalkErrRs232;
            using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
            {
                try
                {
                    // update serial port configuration; configuration parameters which are not used yet
                    if (UpdateSerialPortConfig())
                    {
                        // open serial port
                        _serialPort.Open();
                        Rs232TalkConfig mineConfig = ConfigParameters as Rs232TalkConfig;
                        if (mineConfig != null)
                        {
                            // CommLockTimoutTotal has to be larger than AnswerTimout
                            CommLockTimeoutTotal = CommLockTimeoutBase + mineConfig.AnswerTimeout;
                        }
                        // A fresh open starts with the protocol in sync, so an earlier desync does
                        // not carry over.
                        ProtocolOutOfSyncError = false;
                        result = CommResultT.ESuccess;
                    }
                }
                catch (Exception exception)
                {
                    bool ignoreException = false;
                    // Access denied and I/O errors, such as a port in use or absent, are logged
                    // only as warnings; every other exception is logged as an error. In both cases
                    // the result stays ERs232TalkErrRs232.
                    if (exception is UnauthorizedAccessException ||
                        exception is System.IO.IOException)
                    {
                        Logger.LogWarning(string.Format("Rs232 Open Exception: " + exception, System.Array.Empty<object>()));
                        ignoreException = true;
                    }
                    if (ignoreException == false)
                    {
                        Logger.LogError(string.Format("Rs232 Open Exception: " + exception, System.Array.Empty<object>()));
                    }
                }

                return result;
            }
        
        }

        /// <summary>
        /// Method to close Rs232 port
        /// </summary>
        /// <returns>CommResultT</returns>
        public override CommResultT Close()
        {
            CommResultT result = CommResultT.ERs232TalkErrRs232;
            using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
            {
                try
                {
                    // close serial port
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Close();
                    }
                    result = base.Close();
                }
                catch (Exception exception)
                {
                    Logger.LogError(string.Format("Rs232 Close Exception: " + exception, System.Array.Empty<object>()));
                }
                finally
                {
                    // base.Close runs here on every path, so a failing port close still resets the
                    // base state; the result returned comes from this call.
                    result = base.Close();
                }
                return result;
            }
        }

        /// <summary>
        ///  checks whether a connection is established
        /// </summary>
        /// <returns>boolean</returns>
        public override bool IsConnected()
        {
            using (new ReadGuard(this.CommLock, CommLockTimeoutTotal))
            {
                if (_serialPort != null)
                {
                    // indicates the connection status
                    return _serialPort.IsOpen;
                }

                return false;
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// blocking read access to read a single byte from the serial port
        /// </summary>
        internal override bool ReadByte(out byte readByte)
        {
            try
            {
                // The outer try catches a failed lock acquisition, which is logged as a lock
                // timeout; the inner try catches port errors while the lock is held.
                using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
                {
                    bool readSuccess = true;
                    // readByte is set before the try so the out parameter is assigned on every
                    // return path.
                    readByte = 0;
                    try
                    {
                        // IsConnected takes a read guard while this write guard is held, so the
                        // lock must allow a read entry from the thread that already writes.
                        if (IsConnected())
                        {
                            int value = this._serialPort.ReadByte();
                            // SerialPort.ReadByte returns -1 at end of stream and throws
                            // TimeoutException when ReadTimeout passes with no data, so a timeout
                            // arrives through the catch below.
                            if (value >= 0)
                            {
                                readByte = (byte)value;
                            }
                            else
                            {
                                Logger.LogWarning(string.Format("Rs232 ReadByte failed (read less than 0 bytes)", System.Array.Empty<object>()));
                                readSuccess = false;
                            }
                        }
                        else
                        {
                            // Reading while closed is not an error: it is logged at info level and
                            // reported as failure.
                            Logger.LogInfo(string.Format("Rs232 ReadByte skipped (not connected)", System.Array.Empty<object>()));
                            readSuccess = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(string.Format("Rs232 ReadByte Exception: " + ex, System.Array.Empty<object>()));
                        readSuccess = false;
                    }
                    return readSuccess;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Rs232 ReadByte SyncLock Timeout: " + ex, System.Array.Empty<object>()));
                readByte = 0;
                return false;
            }
        }

        /// <summary>
        /// sets the add Answer Timeout for the Receive
        /// </summary>
        protected override bool SetAddAnswerTimeout(int addAnswerTimeout)
        {
            bool success = true;
            try
            {
                using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
                {
                    try
                    {
                        // valid timeout value >= 0
                        if (addAnswerTimeout >= 0)
                        {
                            Rs232TalkConfig mineConfig = ConfigParameters as Rs232TalkConfig;
                            if (mineConfig != null)
                            {
                                // Only the read timeout is extended, since the answer may take
                                // longer than a plain reply; the write timeout is reset to the
                                // configured value each call. A negative addAnswerTimeout leaves
                                // both timeouts unchanged and still reports success.
                                _serialPort.ReadTimeout = mineConfig.AnswerTimeout + addAnswerTimeout;
                                _serialPort.WriteTimeout = mineConfig.AnswerTimeout;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.LogError(string.Format("SetAddAnswerTimeout Exception: " + exception, System.Array.Empty<object>()));
                        success = false;
                    }
                    return success;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("SetAddAnswerTimeout SyncLock Timeout: " + ex, System.Array.Empty<object>()));
                return false;
            }
        }

        /// <summary>
        /// deletes SIO in buffer
        /// </summary>
        protected override void DeleteInBuffer()
        {
            try
            {
                using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
                {
                    // Discarding stale input keeps bytes from an earlier exchange out of the next
                    // answer.
                    _serialPort.DiscardInBuffer();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("DeleteInBuffer SyncLock Timeout: " + ex, System.Array.Empty<object>()));
            }
        }

        /// <summary>
        /// writes txBuffer to SIO
        /// </summary>
        protected override bool SendTxBuffer(List<byte> txBuffer)
        {
            try
            {
                using (new WriteGuard(this.CommLock, CommLockTimeoutTotal))
                {
                    bool sendSuccess = true;
                    try
                    {
                        // provide only data in the size of the txBufferCount otherwise 'old' data from a prev. send might be sent as well
                        _serialPort.Write(txBuffer.ToArray(), 0, txBuffer.Count);
                    }
                    catch (Exception exception)
                    {
                        Logger.LogError(string.Format($"Rs232 Send Exception {exception}", System.Array.Empty<object>()));
                        sendSuccess = false;
                    }
                    return sendSuccess;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("SendTxBuffer SyncLock Timeout: " + ex, System.Array.Empty<object>()));
                return false;
            }
        }

        /// <summary>
        /// Called from Dispose and the Destructor, Dispose Method gets called when object is deleted explicitly
        /// Destructor Method gets called when program is already finished. When we get the Destructor call the objects we are using may already have been deleted
        /// so they are not available anymore , and we don't need to call Close().
        /// </summary>
        /// <param name="disposing">True .. Dispose called, False .. destructor called</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // The port is closed on both dispose paths without taking CommLock, and _disposed
                // makes repeated calls do nothing.
                _serialPort?.Close();
                base.Dispose(disposing);
                _disposed = true;
            }
        }

        #endregion
    }
}
