using System.ComponentModel;
using Ch.Ixmeto.Common.Syncronisation;
namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// This class is used to configure the RS232 'Talk' communication channel.
    /// </summary>
    [DefaultProperty("RS232 Parameters")]
    public class Rs232TalkConfig : CommunicationParameterBase
    {
        private int _comPortNr;
        private int _baudRate;
        private int _answerTimeout;

        /// <summary>
        /// Constructor of the RS232Talk configuration
        /// </summary>
        public Rs232TalkConfig()
        {
            // The defaults are COM1, 38400 baud and a 100 ms answer timeout.
            _comPortNr = 1;
            _baudRate = 38400;
            _answerTimeout = 100;
        }

        /// <summary>
        /// Number of the serial (RS232) COM port to use.<br />
        /// The <see cref="DeviceCommunication" /> base class
        /// internally calls
        /// <see cref="SerialTalkCommunication.Open" />
        /// in order to open a serial communication channel with this
        /// address.
        /// <para>
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </para>
        /// </summary>
        [Category("ComPortNr")]
        [Description("Serial COM Port Number (e.g. 1,2,3, ...)")]
        public int ComPortNr
        {
            get
            {
                // The read guard makes a reader see a value written completely under the write
                // guard.
                using (new ReadGuard(LockObject))
                {
                    return _comPortNr;
                }
            }


            set
            {
                // The lock check and the assignment happen under the same write guard, so Locked
                // cannot change in between.
                using (new WriteGuard(LockObject))
                {
                    // A locked configuration rejects changes with an exception rather than
                    // ignoring them, because a connected channel may be using these values.
                    if (Locked)
                    {
                        Logger.LogError("RS232 Config LOCKED!! Setting baudreate prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _comPortNr = value;
                }
            }
        }

        /// <summary>
        /// Baudrate of the serial (RS232)
        /// Ignored when using TCP/IP communication
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </summary>
        [Category("RS232 Parameters")]
        [Description("Serial Baudrate (e.g. 9600, 19200, 38400,...)")]
        public int BaudRate
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _baudRate;
                }
            }

            set
            {
                using (new WriteGuard(LockObject))
                {
                    // The same lock rule applies as for ComPortNr: a locked configuration throws
                    // and keeps its old value.
                    if (Locked)
                    { 
                        Logger.LogError("RS232 Config LOCKED!! Setting baudreate prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _baudRate = value;
                }
            }
        }

        /// <summary>
        /// Timeout used when waiting for a TALK response
        /// Current configuration is locked. Use Try-Finally or using to unlock.
        /// </summary>
        [Category("RS232 Parameters")]
        [Description("Answer Timeout. \n "
            + "A constant used to calculate the total time-out period for read operations, in milliseconds. For each read operation, this value is added to the product of the ReadTotalTimeoutMultiplier member and the requested number of bytes. \n "
            + "See also: ReadTotalTimeoutConstant member of the COMMTIMEOUTS in the WinAPI")]
        public int AnswerTimeout
        {
            get
            {
                using (new ReadGuard(LockObject))
                {
                    return _answerTimeout;
                }
            }
            set
            {
                using (new WriteGuard(LockObject))
                {
                    // While the configuration is locked, the timeout cannot be changed either,
                    // because a running read may depend on it.
                    if (Locked)
                    {
                        Logger.LogError("RS232 Config LOCKED!! Setting AnswerTimeout prohibited!");
                        throw new CommunicationException("Configuration is locked. Device may be connected and running.");
                    }
                    _answerTimeout = value;
                }
            }
        }
    }
}
