using System;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceAccess.Resources;
using Ixmeto.Common.Logging;
namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Abstraction of a device that can be communicated with.
    /// </summary>
    public abstract class DeviceCommunication : IDeviceCommunication
    {
        /// <summary>
        /// Mechanism to exchange logger information between
        /// </summary>
        protected readonly ILogging Logger = CommonDeviceAccessAssemblyLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Constructor of the referenced DeviceCommunication class
        /// </summary>
        protected DeviceCommunication()
        {
            // ErrorReported starts false so that the first connection abort can notify listeners;
            // after that NotifyOnConnectionAbort stays silent until someone resets the flag.
            ErrorReported = false;

            // Until a login reports the device's real version, the newest talk version is assumed
            // so that the frame size is not limited too early.
            TalkVersion = 32; // assume latest version until a specific value is read from a device
            // The frame size follows from the talk version, so TalkFrameSize has to be set again
            // whenever TalkVersion changes.
            TalkFrameSize = ProtocolSwitch.GetMaximumTalkFrameSize(TalkVersion);

            // The value 1 means a single attempt and no retries.
            NumberOfCommandRetries = 1;
            // Recursion is allowed so that an inheriting class can take the lock again while it
            // already holds it, for example when one locked method calls another.
            CurrentDeviceCommunicationLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        }

        /// <summary>
        /// Safely fires the after login event
        /// </summary>
        /// <param name="sender">The control who fires the event</param>
        /// <param name="talkVersion">The talk version of the connection</param>
        protected void FireAfterLogin(object sender, byte talkVersion)
        {
            // If nobody has subscribed, the null-conditional makes this do nothing.
            OnAfterLoginEvent?.Invoke(sender, talkVersion);
        }

        /// <summary>
        /// This <see cref="DeviceCommunication">DeviceCommunication class</see> offers a lock.
        /// <para>
        /// This lock can be used by all inheriting classes to prevent concurrent access.
        /// </para>
        /// </summary>
        public ReaderWriterLockSlim CurrentDeviceCommunicationLock { get; }

        /// <summary>
        /// Open communication to the device.
        /// </summary>
        /// <returns>
        /// ESuccess if open was OK.
        /// </returns>
        public abstract CommResultT Open();

        /// <summary>
        /// Testable if the device is disconnected.
        /// </summary>
        /// <returns>
        /// true if the device is already disconnected,
        /// false otherwise.
        /// </returns>
        public virtual bool IsConnected()
        {
            // The base class has no link, so it always reports false; subclasses that own a
            // channel override this.
            return false;
        }

        /// <summary>
        /// Close communication to the device.
        /// </summary>
        /// <returns>
        /// ESuccess if close was OK.
        /// </returns>
        public abstract CommResultT Close();

        /// <summary>
        /// Number of retries if a monitor command fails with an exception.
        /// Default is 1 (no retries).<br />
        /// If this is set to a value greater then 1, the communication layer (class 'DeviceCommunication')
        /// will ignore communication exceptions and will retry sending the command as soon as
        /// the device is up again.
        /// </summary>
        public ushort NumberOfCommandRetries { get; set; }

        /// <summary>
        /// Gets the communication config - must be overwritten by the derived communication class.
        /// </summary>
        /// <returns>Returns the communication parameters</returns>
        public abstract CommunicationParameterBase GetConnectionConfig();
        
        /// <summary>
        /// Sets the communication config - must be overwritten by the derived communication class.
        /// </summary>
        /// <returns>True, if success, otherwise false</returns>
        public abstract bool SetConnectionConfig(CommunicationParameterBase newConfig);

        /// <summary>
        /// Logs in to the device with the given password.
        /// </summary>
        public abstract CommResultT MonActLogin(string pwd);

        /// <summary>
        /// Logs in to the device with the given talk version and password.
        /// </summary>
        public abstract CommResultT MonActLogin(byte talkVersion, string pwd);

        /// <summary>
        /// Gets the data of the last login.
        /// </summary>
        public abstract CommResultT GetLoginData(out TalkLoginData loginData);

        /// <summary>
        /// Logs in to the device and returns the login data.
        /// </summary>
        public abstract CommResultT MonActLogin(string password, out TalkLoginData data);

        /// <summary>
        /// Reads a 16 bit parameter.
        /// </summary>
        public abstract CommResultT MonGetParam16Bit(ushort index, byte subindex, out Value16Bit data);

        /// <summary>
        /// Writes a 16 bit parameter.
        /// </summary>
        public abstract CommResultT MonSetParam16Bit(ushort index, byte subindex, Value16Bit data);

        /// <summary>
        /// Reads a 32 bit parameter.
        /// </summary>
        public abstract CommResultT MonGetParam32Bit(ushort index, byte subindex, out Value32Bit data);

        /// <summary>
        /// Writes a 32 bit parameter.
        /// </summary>
        public abstract CommResultT MonSetParam32Bit(ushort index, byte subindex, Value32Bit data, int answerTimeout = 0);

        /// <summary>
        /// Reads a parameter block.
        /// </summary>
        public abstract CommResultT MonGetParamBlock(ushort index, byte subindex, out byte[] block, byte blocksize, int answerTimeout = 0);

        /// <summary>
        /// Writes a parameter block.
        /// </summary>
        public abstract CommResultT MonSetParamBlock(ushort index, byte subindex, byte[] block, byte blocksize, int answerTimeout = 0);

        /// <summary>
        /// Reads a string parameter.
        /// </summary>
        public abstract CommResultT MonGetParamString(ushort index, byte subindex, byte maxChar, ref string strValue);

        /// <summary>
        /// Writes a string parameter.
        /// </summary>
        public abstract CommResultT MonSetParamString(ushort index, byte subindex, string strValue);

        /// <summary>
        /// Reads 16 bit from the device memory.
        /// </summary>
        public abstract CommResultT MonGetMem16Bit(uint address, out Value16Bit data);

        /// <summary>
        /// Writes 16 bit to the device memory.
        /// </summary>
        public abstract CommResultT MonSetMem16Bit(uint address, Value16Bit data);

        /// <summary>
        /// Reads 32 bit from the device memory.
        /// </summary>
        public abstract CommResultT MonGetMem32Bit(uint address, out Value32Bit data);

        /// <summary>
        /// Writes 32 bit to the device memory.
        /// </summary>
        public abstract CommResultT MonSetMem32Bit(uint address, Value32Bit data, int answerTimeout = 0);

        /// <summary>
        /// Logs in to the given target and returns the login data.
        /// </summary>
        public abstract CommResultT MonActLogin(ITargetId targetId, string password, out TalkLoginData data);

        /// <summary>
        /// Reads a 16 bit parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetParam16Bit(IRequestData requestData, out Value16Bit data);

        /// <summary>
        /// Writes a 16 bit parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetParam16Bit(IRequestData requestData, Value16Bit data);

        /// <summary>
        /// Reads a 32 bit parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetParam32Bit(IRequestData requestData, out Value32Bit data);

        /// <summary>
        /// Writes a 32 bit parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetParam32Bit(IRequestData requestData, Value32Bit data, int answerTimeout = 0);

        /// <summary>
        /// Reads a parameter block (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetParamBlock(IRequestData requestData, out byte[] block, ushort blocksize, int answerTimeout = 0);

        /// <summary>
        /// Writes a parameter block (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetParamBlock(IRequestData requestData, byte[] block, ushort blocksize, int answerTimeout = 0);

        /// <summary>
        /// Reads a string parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetParamString(IRequestData requestData, ushort maxChar, ref string strValue);

        /// <summary>
        /// Writes a string parameter (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetParamString(IRequestData requestData, string strValue);

        /// <summary>
        /// Reads 16 bit from the device memory (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetMem16Bit(IRequestData requestData, uint address, out Value16Bit data);

        /// <summary>
        /// Writes 16 bit to the device memory (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetMem16Bit(IRequestData requestData, uint address, Value16Bit data);

        /// <summary>
        /// Reads 32 bit from the device memory (extended protocol).
        /// </summary>
        public abstract CommResultT MonGetMem32Bit(IRequestData requestData, uint address, out Value32Bit data);

        /// <summary>
        /// Writes 32 bit to the device memory (extended protocol).
        /// </summary>
        public abstract CommResultT MonSetMem32Bit(IRequestData requestData, uint address, Value32Bit data, int answerTimeout = 0);
        
        /// <summary>
        /// Informs, wether the event 'AfterLoginEvent' has been subscribed to - or not 
        /// </summary>
        public bool HasAfterLoginCallback => OnAfterLoginEvent != null;

        /// <summary>
        /// This event is triggered after a successful LOGIN command.
        /// </summary>
        public event AfterLoginDelegate OnAfterLoginEvent;

        /// <summary>
        /// This event is triggered if the communication detects any important error (f.e. version mismatch).
        /// </summary>
        public event CommunicationErrorDelegate CommunicationErrorEvent;

        /// <summary>
        /// If Talk is used, protocol Version might be set, or fall back to official uncounted
        /// </summary>
        public byte TalkVersion { get; protected set; }
        
        /// <summary>
        /// Gets the talk frame size
        /// </summary>
        public ushort TalkFrameSize { get; protected set; }
        
        /// <summary>
        /// protect against multiple error delegate instantiation. initial value <see langword="false"/>.
        /// set <see langword="true"/> to allow delegate etc.
        /// </summary>
        public bool ErrorReported { get; set; }

        /// <summary>
        /// Notification method, when connection aborts 
        /// </summary>
        /// <param name="index">The index of the failed parameter</param>
        /// <param name="subIndex">The subindex of the failed parameter</param>
        /// <param name="errorMsg">The error message</param>
        /// <param name="errorMsgDetail">The detailed error messsage</param>
        protected void NotifyOnConnectionAbort(ushort index, byte subIndex, string errorMsg, string errorMsgDetail)
        {
            // Only the first abort is reported. Later aborts are dropped while ErrorReported is
            // true, and they are also dropped when no handler is attached.
            if (CommunicationErrorEvent == null || ErrorReported)
                return;

            void FireDelegate()
            {
                CommunicationErrorEventIfAvailable(index, subIndex, errorMsg, errorMsgDetail);
            }

            // The handler runs on a pool thread, so the thread that hit the abort does not wait on
            // listener code or on the lock it takes.
            ThreadPool.QueueUserWorkItem(s => FireDelegate());
            // The flag is set right after queueing and on the caller's thread, so a second abort
            // that arrives before the pool thread runs is already suppressed.
            ErrorReported = true;
        }

        /// <summary>
        /// Method which fires the CommunicationErrorDelegate
        /// </summary>
        /// <param name="index">The index of the failed parameter</param>
        /// <param name="subIndex">The subindex of the failed parameter</param>
        /// <param name="errorMsg">The error message</param>
        /// <param name="errorMsgDetail">The detailed error messsage</param>
        private void CommunicationErrorEventIfAvailable(ushort index, byte subIndex, string errorMsg, string errorMsgDetail)
        {
            // This is a Monitor lock on the ReaderWriterLockSlim object, not a read or write lock
            // taken through it. Other code that also uses lock() on this object is serialized with
            // the handler, but it does not block holders of the reader/writer lock.
            lock (CurrentDeviceCommunicationLock)
            {
                CommunicationErrorEvent?.Invoke(index, subIndex, errorMsg, errorMsgDetail);
            }
        }
    }
}
