/*
 * Talks to a device through a request/reply protocol over a byte channel that derived classes
 * supply. It covers login, parameter reads and writes by index and subindex, and memory reads and
 * writes by address. Each public call takes the CommLock write guard, gets frames from a
 * ProtocolSwitch, and encodes data with the widths from the last login. The exchange then runs
 * through DoTalkCommunication or, for login, CommunicationHandshake; both retry via
 * SendRequestAndReadResponse and end in HandleProtocolOutOfSyncError. Evaluate helpers check and
 * decode the reply, and ParseToCommResultT maps the code. Only MonActLogin(byte, string) stores
 * the negotiated sizes, and it needs ConfigParameters set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Base for device transports. Derived classes supply the byte channel by overriding
    /// SetAddAnswerTimeout, SendTxBuffer, DeleteInBuffer and ReadByte. Every public operation runs
    /// under the CommLock write guard and returns a CommResultT instead of throwing.
    /// </summary>
    public abstract class TalkComm : DeviceCommunication, IDisposable
    {
        /// <summary>
        /// This is the pause in milliseconds between failed attempts of one exchange.
        /// </summary>
        private const int CommandRetryWaitTime = 10;

        #region Fields
        /// <summary>
        /// This switch builds request frames and buffers for all calls after login. Only a
        /// successful MonActLogin(byte, string) replaces it.
        /// </summary>
        private ProtocolSwitch _protocolSwitch;
        /// <summary>
        /// Its AddressSize and DataSize decide how every address and value is encoded and checked.
        /// The shown assignments never store null.
        /// </summary>
        private TalkLoginData _loginData;

        /// <summary>
        /// Parameter requests carry index low, index high and subindex in data bytes 0..2, so
        /// payload starts at offset 3. The memory setters start their value at offset 3, or right
        /// after the address when AddressSize is larger.
        /// </summary>
        protected const int TalkHeaderSize = 3;
        protected const int CommLockTimeoutBase = 5000; //default write timeout ReaderWriterLockSlim

        /// <summary>
        /// CommLock supports recursion because every public call takes the write guard and then
        /// takes it again in DoTalkCommunication or CommunicationHandshake on the same thread. A
        /// non-recursive ReaderWriterLockSlim throws LockRecursionException on that second entry.
        /// </summary>
        protected readonly ReaderWriterLockSlim CommLock;

        /// <summary>
        /// AbortOnError decides whether a sync error stops all further traffic. Locked is true
        /// while a login is active and false after Close.
        /// </summary>
        protected CommunicationParameterBase ConfigParameters;

        /// <summary>
        /// This is the timeout passed to every WriteGuard. An exception raised while acquiring the
        /// guard is caught by the calling method and reported as ErrGeneralError.
        /// </summary>
        protected int CommLockTimeoutTotal { get; set; }

        /// <summary>
        /// This flag is set in four cases: an exchange ends in a checksum, talk-id, sync or RS-232
        /// error; sending fails; setting the answer timeout fails; or the exchange throws. With
        /// AbortOnError on, the flag stays set and every later exchange is refused before anything
        /// is sent. The shown code clears it only when AbortOnError is off.
        /// </summary>
        protected bool ProtocolOutOfSyncError { get; set; }

        #endregion       
        #region Methodes

        #region Protcol handling internal
        /// <summary>
        /// Each device code maps to its namesake. Anything without a case falls back to
        /// ETalkGeneralError. That includes ErrGeneralError, which this class produces itself, and
        /// byte values with no named DeviceResultCode. A new DeviceResultCode needs a case here, or
        /// callers will see ETalkGeneralError.
        /// </summary>
        private CommResultT ParseToCommResultT(DeviceResultCode res)
        {
            var resCode = CommResultT.ETalkGeneralError;
            switch (res)
            {
                // Rs232TalkSuccess is the only code that yields ESuccess. A public method
                // therefore reports success only when the transport, the device result byte and
                // every size and format check all passed. A helper that fails leaves a non-success
                // code in result, and that code reaches this switch unchanged.
                case DeviceResultCode.Rs232TalkSuccess:
                    resCode = CommResultT.ESuccess;
                    break;
                // The Rs232Talk codes describe transport and framing. They come from the size and
                // format checks in this class, from send failures in SendRequestAndReadResponse,
                // or from the protocol switch's Read. When Read returns the checksum, talk-id,
                // sync or Rs232 code, ProtocolOutOfSyncError is also set.
                case DeviceResultCode.Rs232TalkErrRs232:
                    resCode = CommResultT.ERs232TalkErrRs232;
                    break;
                case DeviceResultCode.Rs232TalkErrTalkResult:
                    resCode = CommResultT.ERs232TalkErrTalkResult;
                    break;
                case DeviceResultCode.Rs232TalkErrSync:
                    resCode = CommResultT.ERs232TalkErrSync;
                    break;
                case DeviceResultCode.Rs232TalkErrSize:
                    resCode = CommResultT.ERs232TalkErrSize;
                    break;
                case DeviceResultCode.Rs232TalkErrTalkId:
                    resCode = CommResultT.ERs232TalkErrTalkId;
                    break;
                case DeviceResultCode.Rs232TalkErrChecksum:
                    resCode = CommResultT.ERs232TalkErrChecksum;
                    break;
                case DeviceResultCode.Rs232TalkErrParameter:
                    resCode = CommResultT.ERs232TalkErrParameter;
                    break;
                case DeviceResultCode.Rs232TalkErrUnsupportedDataLen:
                    resCode = CommResultT.ERs232TalkErrUnsupportedDataLen;
                    break;
                case DeviceResultCode.Rs232TalkErrUnsupportedAddrLen:
                    resCode = CommResultT.ERs232TalkErrUnsupportedAddrLen;
                    break;
                case DeviceResultCode.Rs232TalkErrNotOpen:
                    resCode = CommResultT.ERs232TalkErrNotOpen;
                    break;
                case DeviceResultCode.Rs232TalkErrFrameSize:
                    resCode = CommResultT.ERs232TalkErrFrameSize;
                    break;
                // The TalkResult codes are the device's own answer. UpdateTalkResultCode takes
                // them from reply data byte 0, or Read may return them. The read helpers pass them
                // through to the caller. The setter helpers turn a non-zero reply byte into
                // ErrGeneralError before this mapping runs.
                case DeviceResultCode.TalkResultCheckSum:
                    resCode = CommResultT.ETalkResultChecksum;
                    break;
                // Some target names are spelled differently from their source. TalkResultUnknownId
                // maps to ETalkResultUnknowdId, and TalkResultSubIndexNotExist maps to
                // ETalkResultSubindexNotExist. When adding or searching cases, match by the case
                // label rather than by copying the name across.
                case DeviceResultCode.TalkResultUnknownId:
                    resCode = CommResultT.ETalkResultUnknowdId;
                    break;
                case DeviceResultCode.TalkResultWrongSize:
                    resCode = CommResultT.ETalkResultWrongSize;
                    break;
                case DeviceResultCode.TalkResultUnsupportedId:
                    resCode = CommResultT.ETalkResultUnsupportedId;
                    break;
                case DeviceResultCode.TalkResultErrorFlashWrite:
                    resCode = CommResultT.ETalkResultErrorFlashWrite;
                    break;
                case DeviceResultCode.TalkResultInvalidAddr:
                    resCode = CommResultT.ETalkResultInvalidAddr;
                    break;
                case DeviceResultCode.TalkResultFlashNotReady:
                    resCode = CommResultT.ETalkResultFlashNotReady;
                    break;
                case DeviceResultCode.TalkResultFlashNotEmpty:
                    resCode = CommResultT.ETalkResultFlashNotEmpty;
                    break;
                case DeviceResultCode.TalkResultAccessDenied:
                    resCode = CommResultT.ETalkResultAccessDenied;
                    break;
                case DeviceResultCode.TalkResultDeviceNotStopped:
                    resCode = CommResultT.ETalkResultDeviceNotStopped;
                    break;
                case DeviceResultCode.TalkResultErrorModUpdate:
                    resCode = CommResultT.ETalkResultErrorModUpdate;
                    break;
                case DeviceResultCode.TalkResultInvalidData:
                    resCode = CommResultT.ETalkResultInvalidData;
                    break;
                case DeviceResultCode.TalkResultEepromNotReady:
                    resCode = CommResultT.ETalkResultEepromNotReady;
                    break;
                case DeviceResultCode.TalkResultUndefined:
                    resCode = CommResultT.ETalkResultUndefined;
                    break;
                case DeviceResultCode.TalkResultUnsupportedAccess:
                    resCode = CommResultT.ETalkResultUnsupportedAccess;
                    break;
                case DeviceResultCode.TalkResultWriteOnlyParameter:
                    resCode = CommResultT.ETalkResultWriteOnlyParameter;
                    break;
                case DeviceResultCode.TalkResultReadOnlyParameter:
                    resCode = CommResultT.ETalkResultReadOnlyParameter;
                    break;
                case DeviceResultCode.TalkResultParameterNotExist:
                    resCode = CommResultT.ETalkResultParameterNotExist;
                    break;
                case DeviceResultCode.TalkResultGeneralParProblem:
                    resCode = CommResultT.ETalkResultGeneralParProblem;
                    break;
                case DeviceResultCode.TalkResultGeneralIntProblem:
                    resCode = CommResultT.ETalkResultGeneralIntProblem;
                    break;
                case DeviceResultCode.TalkResultSubIndexNotExist:
                    resCode = CommResultT.ETalkResultSubindexNotExist;
                    break;
                case DeviceResultCode.TalkResultRangeExceeded:
                    resCode = CommResultT.ETalkResultRangeExceeded;
                    break;
                case DeviceResultCode.TalkResultValueTooHigh:
                    resCode = CommResultT.ETalkResultValueTooHigh;
                    break;
                case DeviceResultCode.TalkResultValueTooLow:
                    resCode = CommResultT.ETalkResultValueTooLow;
                    break;
                case DeviceResultCode.TalkResultProgramRunning:
                    resCode = CommResultT.ETalkResultProgramRunning;
                    break;
                case DeviceResultCode.TalkResultIbcNotReady:
                    resCode = CommResultT.ETalkResultIbcNotReady;
                    break;
                case DeviceResultCode.TalkResultMaxNumberOfConnectionsExceeded:
                    resCode = CommResultT.ETalkResultMaxNumberOfConnectionsExceeded;
                    break;
                case DeviceResultCode.TalkResultDeviceIdUnknown:
                    resCode = CommResultT.ETalkResultDeviceIdUnknown;
                    break;
                case DeviceResultCode.TalkResultBoardIdUnknown:
                    resCode = CommResultT.ETalkResultBoardIdUnknown;
                    break;
                case DeviceResultCode.TalkResultWrongContext:
                    resCode = CommResultT.ETalkResultWrongContext;
                    break;
                case DeviceResultCode.TalkResultNoLicense:
                    resCode = CommResultT.ETalkResultNoLicense;
                    break;
                case DeviceResultCode.TalkResultWrongDeviceConfig:
                    resCode = CommResultT.ETalkResultWrongDeviceConfig;
                    break;
                case DeviceResultCode.TalkResultApplicationSpecificProblem:
                    resCode = CommResultT.ETalkResultApplicationSpecificProblem;
                    break;
                case DeviceResultCode.TalkResultRoutingProhibited:
                    resCode = CommResultT.ETalkResultRoutingProhibited;
                    break;
                case DeviceResultCode.TalkResultNoActiveInterface:
                    resCode = CommResultT.ETalkResultNoActiveInterface;
                    break;
            }
            return resCode;
        }
        #endregion

        #region protected Methods
        /// <summary>
        /// addAnswerTimeout is the extra wait a public call passes down. It is 0 except where the
        /// caller supplies answerTimeout or answerTimeOut. It is applied again before every attempt
        /// of an exchange, and only a true return lets that attempt go on to send.
        /// </summary>
        protected virtual bool SetAddAnswerTimeout(int addAnswerTimeout) { return false; }
        /// <summary>
        /// Called when a sync error is handled and when an exchange throws outside a single
        /// attempt. Stale reply bytes are then dropped before the next request goes out. The
        /// default does nothing, so a transport with its own input buffer has to override it for
        /// that clean-up to happen.
        /// </summary>
        protected virtual void DeleteInBuffer() { }
        /// <summary>
        /// Receives the complete request encoded by the protocol switch. The same list is resent
        /// unchanged on every retry and is cleared only after the retry loop ends. True means the
        /// bytes went out; false is reported as Rs232TalkErrRs232 and flags loss of sync.
        /// </summary>
        protected virtual bool SendTxBuffer(List<byte> requestBuffer) { return false; }
        #endregion

        #region Notifying Method and helpers
        /// <summary>
        /// Produces text such as "MonGetParam16Bit:  0x1234/0x05 - 0x…, details". Index is printed
        /// as four hex digits and subindex as two. The result is printed as the hexadecimal of its
        /// numeric value, unlike the memory overload below, which prints the enum name.
        /// </summary>
        private string GetParameterStatusLogMessage(string methodName, ushort index, byte subindex, DeviceResultCode result, string additionalInformation = "")
        {
            return $"{methodName}:  0x{index.ToString("X4")}/0x{subindex.ToString("X2")} - 0x{result.ToString("X")}, {additionalInformation}";
        }

        /// <summary>
        /// The first data byte of every reply is the device result code. Zero leaves result
        /// untouched and returns true. A non-zero byte is stored in result and the method returns
        /// false. A null frame gives ErrGeneralError and false. The enum cast does not check the
        /// value, so an undefined byte is kept as an unnamed DeviceResultCode and later mapped to
        /// ETalkGeneralError.
        /// </summary>
        private bool UpdateTalkResultCode(TalkFrame talkFrameToCheck, ref DeviceResultCode result, ushort index, byte subIndex, string callerMethodName = "")
        {
            if (talkFrameToCheck != null)
            {
                // Data byte 0 of every reply is the device result. Values, login fields, block
                // bytes and text begin at offset 1, which is why every decoder reads from index 1
                // and every size check subtracts one.
                var errorCode = talkFrameToCheck.GetTalkDataByteAt(0);
                if (errorCode != 0)
                {
                    try
                    {
                        result = (DeviceResultCode)errorCode;
                    }
                    catch (Exception exception)
                    {
                        Logger?.LogError($"CheckTalkResultCode error ({exception})");
                        result = DeviceResultCode.ErrGeneralError;
                    }
                    // A write-only parameter is logged at info level and every other code as a
                    // warning. Both still return false.
                    if (result != DeviceResultCode.TalkResultWriteOnlyParameter)
                    {
                        Logger?.LogWarning($"{callerMethodName}.CheckTalkResultCode: 0x{index.ToString("X4")}|0x{subIndex.ToString("X2")} had result {result}");
                    }
                    else
                    {
                        Logger?.LogInfo($"{callerMethodName}.CheckTalkResultCode: 0x{index.ToString("X4")}|0x{subIndex.ToString("X2")} had result {result}");
                    }
                    return false;
                }
            }
            else
            {
                Logger?.LogError(callerMethodName + ": invalid TalkFrame");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }

            // True means only that the device byte was zero. Callers still test result afterwards,
            // and at that point it holds the transport outcome that was set before this call.
            return true;
        }

        /// <summary>
        /// The reply payload after the result byte must be exactly DataSize * numberOfWords bytes.
        /// With DataSize 2, a 16-bit read expects 2 bytes and a 32-bit read (numberOfWords 2)
        /// expects 4. Missing login data also fails the check, with ErrGeneralError.
        /// </summary>
        private bool CheckTalkDataSize(TalkFrame talkFrameToCheck, ref DeviceResultCode result, uint numberOfWords, string callerMethodName = "")
        {
            if ((talkFrameToCheck != null) && (_loginData != null))
            {
                // The frame's DataSize includes the result byte. With a login DataSize of 2 and
                // numberOfWords 1, the reply frame must report DataSize 3 to pass. With
                // numberOfWords 2 it must report 5.
                var numB = talkFrameToCheck.DataSize - 1; //without the one byte result code
                if (numB != (_loginData.DataSize * numberOfWords))
                {
                    result = DeviceResultCode.Rs232TalkErrSize;
                    Logger?.LogError($"{callerMethodName}: {result}");
                    return false;
                }
            }
            else
            {
                Logger?.LogError(callerMethodName + ": invalid TalkFrame or logindata");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The block payload must match the requested block size exactly. A shorter or longer reply
        /// fails with Rs232TalkErrSize.
        /// </summary>
        private bool CheckTalkBlockSize(TalkFrame talkFrameToCheck, ushort blockSize, ref DeviceResultCode result, uint numberOfWords, string callerMethodName = "")
        {
            if ((talkFrameToCheck != null) && (_loginData != null))
            {
                var blkSize = blockSize;
                // The negotiated DataSize plays no part here; only the requested length counts.
                // For example, blockSize 10 requires a reply frame DataSize of exactly 11,
                // whatever widths the login reported.
                if (talkFrameToCheck.DataSize - 1 != blkSize) //without the one byte result code
                {
                    result = DeviceResultCode.Rs232TalkErrSize;
                    Logger?.LogError($"{callerMethodName}: {result}");
                    return false;
                }
            }
            else
            {
                Logger?.LogError(callerMethodName + ": invalid TalkFrame or logindata");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }
            return true;
        }


        /// <summary>
        /// The one-byte size goes at offset 3, right after index and subindex. The limit is
        /// TalkFrameSize - 2, so a frame size of 64 accepts at most 62.
        /// </summary>
        private bool SetTalkBlockSize(TalkFrame talkFrameToSet, byte blockSize, ref DeviceResultCode result, string callerMethodName = "")
        {
            if ((talkFrameToSet != null) && (_loginData != null))
            {
                // TalkFrameSize is copied from the protocol switch when MonActLogin(byte, string)
                // succeeds. The size limit therefore follows the frame size of the last successful
                // login.
                var maxSize = TalkFrameSize - 2;
                if (blockSize > maxSize)
                {
                    result = DeviceResultCode.Rs232TalkErrSize;
                    Logger?.LogError($"{callerMethodName}: {result}");
                    return false;
                }
                talkFrameToSet.SetTalkDataAt((byte)(TalkHeaderSize + 0), blockSize);
            }
            else
            {
                Logger?.LogError(callerMethodName + ": invalid TalkFrame or logindata");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// This is the two-byte form of the size field, at offsets 3 and 4. BitConverter follows
        /// host byte order; on a little-endian host, 0x0123 is written as 0x23, 0x01.
        /// </summary>
        private bool SetTalkBlockSize(TalkFrame talkFrameToSet, ushort blockSize, ref DeviceResultCode result, string callerMethodName = "")
        {
            if ((talkFrameToSet != null) && (_loginData != null))
            {
                var maxSize = TalkFrameSize - 2;
                if (blockSize > maxSize)
                {
                    result = DeviceResultCode.Rs232TalkErrSize;
                    Logger.LogError($"{callerMethodName}: {result}");
                    return false;
                }
                // Two bytes are written even for small sizes. On a little-endian host, a 10-byte
                // request sends 0x0A, 0x00 at offsets 3 and 4.
                byte[] sizeBytes = BitConverter.GetBytes(blockSize);
                talkFrameToSet.SetTalkDataAt(TalkHeaderSize, sizeBytes[0]);
                talkFrameToSet.SetTalkDataAt(TalkHeaderSize + 1, sizeBytes[1]);
            }
            else
            {
                Logger.LogError(callerMethodName + ": invalid TalkFrame or logindata");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// DataSize must be 1 to 4, the only widths the value encoders and decoders branch on. A
        /// DataSize of 0 or above 4 gives Rs232TalkErrUnsupportedDataLen; a null login gives
        /// ErrGeneralError.
        /// </summary>
        private bool CheckLoginDataSizeValidity(TalkLoginData loginData, ref DeviceResultCode result, string callerMethodName = "")
        {
            if (loginData != null)
            {
                if ((loginData.DataSize == 0) || (loginData.DataSize > 4))
                {
                    result = DeviceResultCode.Rs232TalkErrUnsupportedDataLen;
                    Logger?.LogError($"{callerMethodName}: {result}");
                    return false;
                }
            }
            else
            {
                Logger?.LogError(callerMethodName + ": invalid logindata");
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Index is little-endian at offsets 0-1 and subindex is at offset 2. Index 0x1234 with
        /// subindex 5 gives 34 12 05.
        /// </summary>
        private void SetTalkFrameIndexSubIndex(ref TalkFrame frame, ushort index, byte subindex)
        {
            frame.SetTalkDataAt(0, (byte)(index & 0xFF));
            frame.SetTalkDataAt(1, (byte)((index >> 8) & 0xFF));
            frame.SetTalkDataAt(2, subindex);
        }
        #endregion

        #region Memory Methodes and helpers
        /// <summary>
        /// Memory calls log the address as eight hex digits and the result by its enum name. This
        /// gives text such as "MonGetMem16Bit:  0x00012345 - Rs232TalkErrNotOpen, ".
        /// </summary>
        private string GetParameterStatusLogMessage(string methodName, uint address, DeviceResultCode result, string additionalInformation = "")
        {
            return $"{methodName}:  0x{address.ToString("X8")} - {result}, {additionalInformation}";
        }

        /// <summary>
        /// Same logic as the index and subindex overload. A zero result byte gives true with result
        /// untouched, a non-zero byte is stored and gives false, and a null frame gives
        /// ErrGeneralError. Only the log text differs: it names the address in eight hex digits.
        /// </summary>
        private bool UpdateTalkResultCode(TalkFrame talkFrameToCheck, ref DeviceResultCode result, uint address, string callerMethodName = "")
        {
            if (talkFrameToCheck != null)
            {
                var errorCode = talkFrameToCheck.GetTalkDataByteAt(0);
                if (errorCode != 0)
                {
                    try
                    {
                        result = (DeviceResultCode)errorCode;
                    }
                    catch (Exception exception)
                    {
                        Logger?.LogError(string.Format("CheckTalkResultCode error ({0})", exception));
                        result = DeviceResultCode.ErrGeneralError;
                    }
                    if (result != DeviceResultCode.TalkResultWriteOnlyParameter)
                    {
                        Logger?.LogWarning(string.Format("{0}.CheckTalkResultCode: 0x{1:X8} had result {2}", callerMethodName, address, result));
                    }
                    else
                    {
                        Logger?.LogInfo(string.Format("{0}.CheckTalkResultCode: 0x{1:X8} had result {2}", callerMethodName, address, result));
                    }
                    return false;
                }
            }
            else
            {
                Logger?.LogError(string.Format("{0}: invalid TalkFrame", callerMethodName));
                result = DeviceResultCode.ErrGeneralError;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The address is little-endian in the first AddressSize bytes; higher bytes are not sent.
        /// With AddressSize 2, address 0x00012345 goes out as 45 23. Byte 0 is written even when
        /// AddressSize is 0.
        /// </summary>
        private void SetTalkFrameMemAddress(ref TalkFrame frame, uint address)
        {
            frame.SetTalkDataAt(0, (byte)(address & 0xFF));
            // The nested tests stop at the fourth byte, so an AddressSize above 4 writes the same
            // four bytes as 4. AddressSize 1 writes only the low byte at offset 0.
            if (_loginData.AddressSize > 1)
            {
                frame.SetTalkDataAt(1, (byte)((address >> 8) & 0xFF));
                if (_loginData.AddressSize > 2)
                {
                    frame.SetTalkDataAt(2, (byte)((address >> 16) & 0xFF));
                    if (_loginData.AddressSize > 3)
                    {
                        frame.SetTalkDataAt(3, (byte)((address >> 24) & 0xFF));
                    }
                }
            }
        }

        #endregion

        #region Communication
        /// <summary>
        /// A default login data object and protocol switch exist before any login, so calls made
        /// before login still find both.
        /// </summary>
        protected TalkComm()
        {
            // Before any login, this default TalkLoginData supplies AddressSize and DataSize to
            // every helper. If its DataSize is 0, the value setters refuse with
            // Rs232TalkErrUnsupportedDataLen until a login succeeds.
            _loginData = new TalkLoginData();
            // This switch is built without a talk version. MonActLogin(byte, string) replaces it
            // with one built from the requested version and the negotiated login data.
            _protocolSwitch = new ProtocolSwitch(this);
            
            CommLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        }

        /// <summary>
        ///     reads a byte from the communication channel
        /// </summary>
        internal virtual bool ReadByte(out byte readByte)
        {
            // An out value must be assigned on every path, so 0x00 is set before the failure
            // return. A transport overrides this method to deliver received bytes.
            readByte = 0x00;

            return false;
        }
        #endregion

        #region public methods
        /// <summary>
        /// The caller gets a new TalkLoginData built from the stored one, not the stored instance.
        /// </summary>
        public override CommResultT GetLoginData(out TalkLoginData loginData)
        {
            if (_loginData != null)
            {
                loginData = new TalkLoginData(_loginData);
                return CommResultT.ESuccess;
            }
            // With no stored login data, the out value is null and the caller gets EGeneralError.
            // That differs from the ETalkGeneralError the device calls return for general
            // failures.
            loginData = null;
            return CommResultT.EGeneralError;
        }

        /// <summary>
        /// Version 32 uses the login without a target id; any other version uses the targeted login
        /// with a default TargetId. The stored login data, protocol switch, TalkVersion and
        /// TalkFrameSize change only on success. On failure the previous session settings stay in
        /// force.
        /// </summary>
        public override CommResultT MonActLogin(byte talkVersion, string pwd)
        {
            // The guard is held across the inner login and the settings update. No other thread
            // can send between the device accepting the login and the new switch and login data
            // being stored.
            using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
            {
                CommResultT result;
                TalkLoginData ld;
                if (talkVersion == 32)
                {
                    result = MonActLogin(pwd, out ld);
                }
                else
                {
                    // new TargetId() is a default target. It is passed on to build the targeted
                    // request buffer, and its DeviceId and SubBoardId appear in the log text of
                    // that exchange.
                    result = MonActLogin(new TargetId(), pwd, out ld);
                }
                
                if (result == CommResultT.ESuccess)
                {
                    // The order matters. The new switch is built from the new login data, and
                    // TalkFrameSize is read from that switch, before FireAfterLogin runs. Handlers
                    // that talk to the device therefore already use the negotiated sizes. The
                    // handlers run with the write lock held, so other threads wait until they
                    // return.
                    _loginData = ld;
                    _protocolSwitch = new ProtocolSwitch(this, talkVersion, ld);
                    // TalkVersion stores the version the caller requested. It does not store
                    // ld.TalkVersion, which holds the version byte taken from the device's reply.
                    TalkVersion = talkVersion;
                    TalkFrameSize = _protocolSwitch.TalkFrameSize;
                    FireAfterLogin(this, talkVersion);
                    // ConfigParameters must be set before a successful login. It is dereferenced
                    // here without a null check, and this method does not catch the exception.
                    ConfigParameters.Locked = true;
                }

                return result;
            }
        }

        /// <summary>
        /// The default talk version is 32, which uses the login without a target id.
        /// </summary>
        public override CommResultT MonActLogin(string pwd)
        {
            return MonActLogin((byte)32, pwd);
        }

        /// <summary>
        /// This unlocks ConfigParameters, so ConfigParameters must be set. A failure is logged and
        /// rethrown.
        /// </summary>
        public override CommResultT Close()
        {
            try
            {
                // Close changes only this flag. The shown code does not close the channel or reset
                // the login data, switch or ProtocolOutOfSyncError. A sync error raised before
                // Close therefore still blocks traffic afterwards while AbortOnError is on.
                ConfigParameters.Locked = false;
            }
            catch (Exception exception)
            {
                Logger?.LogError($"{nameof(TalkComm)}.Close got and rethrow exception {exception}");
                // throw without an argument keeps the original stack trace. Dispose, which calls
                // Close, receives the same exception.
                throw;
            }
            
            return CommResultT.ESuccess;
        }
        #endregion

        #region Dispose pattern
        /// <summary>
        /// Set only after Close returns. If Close throws, the flag stays false and a later Dispose
        /// call runs Close again.
        /// </summary>
        private bool _disposed;
        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize is reached only when Dispose(true) returns normally. The finalizer
            // then does not call Close a second time.
            GC.SuppressFinalize(this);
        }

        /// <inheritdoc />
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Close runs on both paths, including from the finalizer where disposing is false.
                // ConfigParameters must therefore still be set when an undisposed instance is
                // collected.
                Close();

                _disposed = true;
            }
        }

        /// <inheritdoc />
        ~TalkComm()
        {
            Dispose(false);
        }
        #endregion

        #region TalkCommunication Retry
        /// <summary>
        /// This method performs one attempt: set the extra answer timeout, send, then read. Errors
        /// in the first group are only logged, and the attempt may be repeated. The second group
        /// also marks loss of protocol sync. Device result codes from Read fall to the default
        /// branch and are neither logged nor flagged here. errorString is assigned on every path
        /// because HandleProtocolOutOfSyncError uses it.
        /// </summary>
        private void SendRequestAndReadResponse(ProtocolSwitch protocolSwitch, List<byte> requestBuffer, byte talkId, ref TalkFrame responseTalkFrame, int addAnswerTimeout, string itemDetails, ref DeviceResultCode result, ushort index, byte subIndex, out string errorString)
        {
            // Any exception from setting the timeout, sending or reading lands in the catch below.
            // The retry loop therefore always gets a result code rather than an exception.
            try
            {
                // A false return here is treated as invalid configuration and also flags loss of
                // sync. With the base implementation, which always returns false, every exchange
                // fails with ErrGeneralError.
                if (SetAddAnswerTimeout(addAnswerTimeout))
                {
                    
                    if (SendTxBuffer(requestBuffer))
                    {
                        //read from device
                        result = protocolSwitch.Read(talkId, ref responseTalkFrame, ref itemDetails, out errorString);
                        if (result != DeviceResultCode.Rs232TalkSuccess)
                        {
                            switch (result)
                            {
                                //synchronization problem..
                                case DeviceResultCode.ErrGeneralError:
                                case DeviceResultCode.Rs232TalkErrFrameSize:
                                case DeviceResultCode.Rs232TalkErrNotOpen:
                                case DeviceResultCode.Rs232TalkErrUnsupportedAddrLen:
                                case DeviceResultCode.Rs232TalkErrUnsupportedDataLen:
                                case DeviceResultCode.Rs232TalkErrParameter:
                                case DeviceResultCode.Rs232TalkErrSize:
                                case DeviceResultCode.Rs232TalkErrTalkResult:
                                    Logger.LogError(errorString);
                                    break;
                                // A checksum, talk-id, sync or Rs232 error means the received
                                // bytes may no longer line up with frame boundaries. The flag is
                                // set so HandleProtocolOutOfSyncError empties the input buffer
                                // after the loop and, with AbortOnError on, stops further traffic.
                                case DeviceResultCode.Rs232TalkErrChecksum:
                                case DeviceResultCode.Rs232TalkErrTalkId:
                                case DeviceResultCode.Rs232TalkErrSync:
                                case DeviceResultCode.Rs232TalkErrRs232:
                                    ProtocolOutOfSyncError = true;
                                    Logger.LogError(errorString);
                                    break;
                                default:

                                    break;
                            }
                        }
                    }
                    else
                    {
                        // A failed send is reported as Rs232TalkErrRs232, the same code Read gives
                        // for a channel error. The caller sees ERs232TalkErrRs232.
                        result = DeviceResultCode.Rs232TalkErrRs232;
                        errorString = $"Talk Communication could not send the frame.{Environment.NewLine}{itemDetails}";
                        Logger.LogError(errorString);
                        ProtocolOutOfSyncError = true;
                    }
                }
                else
                {
                    result = DeviceResultCode.ErrGeneralError;
                    errorString = $"Talk Communication had invalid config.{Environment.NewLine}{itemDetails}";
                    Logger.LogError(errorString);
                    ProtocolOutOfSyncError = true;
                }
            }
            catch (Exception exception)
            {
                // The out errorString is set here too. An exception thrown after Read had already
                // assigned it replaces that text with the generic abort message.
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"DoTalkCommunication caught exception:{Environment.NewLine}{exception}.");
                errorString = $"Talk Communication aborted with exception.";
                ProtocolOutOfSyncError = true;
            }
        }

        /// <summary>
        /// The login reply layout, by data byte, is:
        /// </summary>
        private void EvaluateMonActLoginResult(TalkFrame responseTalkFrame, string methodName, ref DeviceResultCode result, ref TalkLoginData talkLoginData)
        {
            // Only a successful exchange is parsed. A failed one just logs its code and leaves
            // talkLoginData at the default the caller created.
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                // Index and subindex 0 are log values only, because the login frame carries
                // neither.
                if (UpdateTalkResultCode(responseTalkFrame, ref result, 0x0000, 0x00, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        // Data offsets after the result byte are: 1 talk version, 2 address size,
                        // 3 data size, 4 address increment, 5 talk size, 6-7 talk size high, 8-9
                        // device type, 10-11 device version and 12-13 flash type. After those, the
                        // flash address spans AddressSize bytes from offset 14, followed by 16
                        // description bytes.
                        talkLoginData.TalkVersion = responseTalkFrame.GetTalkDataByteAt(1);
                        talkLoginData.AddressSize = responseTalkFrame.GetTalkDataByteAt(2);
                        // Address size is checked before data size is read. Outside 1..4 the
                        // method stops with Rs232TalkErrUnsupportedAddrLen.
                        if ((talkLoginData.AddressSize > 0) && (talkLoginData.AddressSize <= 4))
                        {
                            talkLoginData.DataSize = responseTalkFrame.GetTalkDataByteAt(3);
                            // If DataSize fails here, TalkVersion, AddressSize and DataSize are
                            // already written. The caller still receives this partly filled object
                            // through its out parameter, together with
                            // Rs232TalkErrUnsupportedDataLen.
                            if (CheckLoginDataSizeValidity(talkLoginData, ref result, methodName))
                            {
                                talkLoginData.AddrIncr = responseTalkFrame.GetTalkDataByteAt(4);
                                talkLoginData.TalkSize = responseTalkFrame.GetTalkDataByteAt(5);
                                // GetTalkDataInt16At reads two bytes starting at the given offset.
                                // Offsets 6, 8, 10 and 12 are each the first byte of a two-byte
                                // field.
                                talkLoginData.SetTalkSizeHigh(responseTalkFrame.GetTalkDataInt16At(6));
                                talkLoginData.DevType = responseTalkFrame.GetTalkDataInt16At(8);
                                talkLoginData.DevVersion = responseTalkFrame.GetTalkDataInt16At(10);
                                talkLoginData.FlashType = responseTalkFrame.GetTalkDataInt16At(12);
                                talkLoginData.FlashAddr = responseTalkFrame.GetTalkDataByteAt(14);
                                // The flash address is little-endian over AddressSize bytes.
                                // AddressSize 3 with bytes 00 80 01 at offsets 14..16 gives
                                // 0x018000.
                                if (talkLoginData.AddressSize > 1)
                                {
                                    talkLoginData.FlashAddr += (uint)(responseTalkFrame.GetTalkDataByteAt(15) << 8);
                                }
                                if (talkLoginData.AddressSize > 2)
                                {
                                    talkLoginData.FlashAddr += (uint)(responseTalkFrame.GetTalkDataByteAt(16) << 16);
                                }
                                if (talkLoginData.AddressSize > 3)
                                {
                                    talkLoginData.FlashAddr += (uint)(responseTalkFrame.GetTalkDataByteAt(17) << 24);
                                }

                                var sb = new StringBuilder(32);
                                // 0x10 is 16 characters. Convert.ToChar turns each byte into the
                                // char with the same code, so bytes from 0x80 to 0xFF become
                                // characters U+0080 to U+00FF and no text encoding is applied.
                                for (int i = 0; i < 0x10; i++)
                                {
                                    // The description starts right after the flash address. With
                                    // AddressSize 2 it occupies offsets 16..31; with AddressSize
                                    // 4, offsets 18..33.
                                    sb.Append(Convert.ToChar(responseTalkFrame.GetTalkDataByteAt(14 + talkLoginData.AddressSize + i)));
                                }
                                string res = sb.ToString();
                                // new char[1] holds a single '\0', so only trailing NUL padding is
                                // removed. A NUL inside the text stays.
                                res = res.TrimEnd(new char[1]);
                                talkLoginData.Description = res;
                            }
                        }
                        else
                        {
                            // This return is the only early exit. The TalkVersion and AddressSize
                            // read so far stay in talkLoginData, which the caller still receives.
                            result = DeviceResultCode.Rs232TalkErrUnsupportedAddrLen;
                            Logger.LogError($"{methodName}: {result}");
                            return;
                        }
                    }
                }
            }
            else
            {
                Logger.LogError($"{methodName}: {result}");
            }
        }

        /// <summary>
        /// Checks run in order: transport result, device result byte, payload length, DataSize
        /// range. data is written only when all pass; otherwise it keeps the caller's default. The
        /// little-endian value is cut to 16 bits, so DataSize 4 with bytes 34 12 00 00 yields
        /// 0x1234.
        /// </summary>
        private void EvaluateGetParam16BitResult(TalkFrame responseTalkFrame, string methodName, ushort index, byte subindex, ref DeviceResultCode result, ref Value16Bit data)
        {
            // result arrives holding the exchange outcome. The first test in every decoder is
            // whether the transport part worked before any reply byte is looked at.
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, index, subindex, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        // With numberOfWords 1, a DataSize of 2 means the reply must hold exactly
                        // two value bytes after the result byte.
                        if (CheckTalkDataSize(responseTalkFrame, ref result, 1, methodName))
                        {
                            // After CheckTalkDataSize, this repeats the DataSize range check. A
                            // login DataSize of 0 or above 4 ends with
                            // Rs232TalkErrUnsupportedDataLen, and data keeps its preset value.
                            if (CheckLoginDataSizeValidity(_loginData, ref result, methodName))
                            {
                                uint value = responseTalkFrame.GetTalkDataByteAt(1);
                                // With DataSize 1 only one byte is read, so the value is at most
                                // 0xFF.
                                if (_loginData.DataSize > 1)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(2) << 8;
                                if (_loginData.DataSize > 2)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(3) << 16;
                                if (_loginData.DataSize > 3)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(4) << 24;

                                // For example, DataSize 2 with bytes 34 12 gives 0x1234, stored as
                                // the low 16 bits.
                                data.UnsignedInt = (ushort)value;
                            }
                        }
                    }
                }
            }
            else
            {
                // Transport failures are logged as warnings with index and subindex. data keeps
                // the empty value preset by the public method.
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, index, subindex, result));
            }
        }

        /// <summary>
        /// The value is written little-endian from offset 3 over DataSize bytes. DataSize 2 and
        /// 0x1234 give 34 12 at offsets 3 and 4. A DataSize outside 1..4 stops the request before
        /// anything is sent.
        /// </summary>
        private bool SetDataInRequestFrameForSetParam16Bit(string methodName, ushort index, byte subindex, ref DeviceResultCode result, Value16Bit data, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = CheckLoginDataSizeValidity(_loginData, ref result, methodName);
            if (formatValid)
            {
                uint value = data.UnsignedInt;
                requestTalkFrame.SetTalkDataAt(TalkHeaderSize, (byte)(value & 0xFF));
                if (_loginData.DataSize > 1)
                {
                    // Offsets 4, 5 and 6 are TalkHeaderSize + 1, + 2 and + 3, the bytes that
                    // follow the first value byte.
                    requestTalkFrame.SetTalkDataAt(4, (byte)((value >> 8) & 0xFF));
                }
                if (_loginData.DataSize > 2)
                {
                    requestTalkFrame.SetTalkDataAt(5, (byte)((value >> 16) & 0xFF));
                }
                if (_loginData.DataSize > 3)
                {
                    requestTalkFrame.SetTalkDataAt(6, (byte)((value >> 24) & 0xFF));
                }
            }

            // False leaves the size error in result. The public caller then skips the exchange and
            // returns that code.
            return formatValid;
        }

        /// <summary>
        /// Any non-zero device result code is replaced by ErrGeneralError here. Setters therefore
        /// return ETalkGeneralError even when the device gave a specific reason, such as a
        /// read-only parameter; that reason appears only in the log written by
        /// UpdateTalkResultCode.
        /// </summary>
        private void EvaluateSetParamtResult(TalkFrame responseTalkFrame, string methodName, ushort index, byte subindex, ref DeviceResultCode result)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (!UpdateTalkResultCode(responseTalkFrame, ref result, index, subindex, methodName))
                {
                    result = DeviceResultCode.ErrGeneralError;
                }
            }
            else
            {
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, index, subindex, result));
            }
        }

        /// <summary>
        /// As for parameter writes, a non-zero device code is turned into ErrGeneralError. The
        /// specific code is only logged.
        /// </summary>
        private void EvaluateSetMemResult(TalkFrame responseTalkFrame, string methodName, uint address, ref DeviceResultCode result)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (!UpdateTalkResultCode(responseTalkFrame, ref result, address, methodName))
                {
                    result = DeviceResultCode.ErrGeneralError;
                }
            }
            else
            {
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, address, result));
            }
        }

        /// <summary>
        /// The reply holds two units of DataSize bytes. With DataSize 2, payload 78 56 34 12 gives
        /// 0x12345678. With DataSize 1 only the bytes at offsets 1-2 are read, so the value is at
        /// most 0xFFFF.
        /// </summary>
        private void EvaluateGetParam32BitResult(TalkFrame responseTalkFrame, string methodName, ushort index, byte subindex, ref DeviceResultCode result, ref Value32Bit data)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, index, subindex, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        // numberOfWords 2 doubles the expected payload. A DataSize of 2 requires
                        // four value bytes and a DataSize of 1 requires two.
                        if (CheckTalkDataSize(responseTalkFrame, ref result, 2, methodName))
                        {
                            if (CheckLoginDataSizeValidity(_loginData, ref result, methodName))
                            {
                                ulong value = responseTalkFrame.GetTalkDataByteAt(1);
                                // The two low bytes are read for every DataSize. For DataSize 1
                                // the decoding stops here.
                                value += (ulong)responseTalkFrame.GetTalkDataByteAt(2) << 8;

                                if (_loginData.DataSize > 1)
                                {
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(3) << 16);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(4) << 24);
                                }
                                if (_loginData.DataSize > 2)
                                {
                                    value += responseTalkFrame.GetTalkDataByteAt(5);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(6) << 8);
                                }
                                if (_loginData.DataSize > 3)
                                {
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(7) << 16);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(8) << 24);
                                }
                                // The cast keeps the low 32 bits of the accumulated value.
                                data.UnsignedInt = (uint)value;
                            }
                        }
                    }
                }
            }
            else
            {
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, index, subindex, result));
            }
        }

        /// <summary>
        /// Two bytes are written per DataSize step, starting at offset 3. DataSize 2 and 0x12345678
        /// give 78 56 34 12 at offsets 3..6. DataSize 1 sends only the low 16 bits.
        /// </summary>
        private bool SetDataInRequestFrameForSetParam32Bit(string methodName, ref DeviceResultCode result, Value32Bit data, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = CheckLoginDataSizeValidity(_loginData, ref result, methodName);
            if (formatValid)
            {
                ulong value = data.UnsignedInt;
                requestTalkFrame.SetTalkDataAt(3, (byte)(value & 0xFF));
                requestTalkFrame.SetTalkDataAt(4, (byte)((value >> 8) & 0xFF));
                if (_loginData.DataSize > 1)
                {
                    requestTalkFrame.SetTalkDataAt(5, (byte)((value >> 16) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(6, (byte)((value >> 24) & 0xFF));
                }
                if (_loginData.DataSize > 2)
                {
                    requestTalkFrame.SetTalkDataAt(7, (byte)((value >> 32) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(8, (byte)((value >> 40) & 0xFF));
                }
                if (_loginData.DataSize > 3)
                {
                    requestTalkFrame.SetTalkDataAt(9, (byte)((value >> 48) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(10, (byte)((value >> 56) & 0xFF));
                }
            }

            return formatValid;
        }

        /// <summary>
        /// block is allocated only after the length check passes, so it stays null on every
        /// failure.
        /// </summary>
        private void EvaluateGetParamBlockResult(TalkFrame responseTalkFrame, string methodName, ushort index, byte subindex, ref DeviceResultCode result, ref byte[] block, ushort blocksize)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, index, subindex, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        if (CheckTalkBlockSize(responseTalkFrame, blocksize, ref result, 2, methodName))
                        {
                            // CheckTalkBlockSize has just made DataSize - 1 equal to blocksize.
                            // The copy loop therefore fills the new array exactly, taking reply
                            // bytes from offset 1 onward.
                            block = new byte[blocksize];
                            for (int idx = 0; idx < (responseTalkFrame.DataSize - 1); idx++)
                            {
                                block[idx] = responseTalkFrame.GetTalkDataByteAt(idx + 1);
                            }
                        }
                    }
                }
            }
            else
            {
                // On a transport failure, only this warning is written and block stays null.
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, index, subindex, result));
            }
        }

        /// <summary>
        /// The block follows index and subindex from offset 3, with no size byte in front. The
        /// limit is TalkFrameSize - 4, for example 60 bytes with a frame size of 64. block must
        /// hold at least blocksize bytes; otherwise the indexer throws and the calling method
        /// reports ErrGeneralError.
        /// </summary>
        private bool SetDataInRequestFrameForSetParamBlock(string methodName, ushort index, byte subindex, byte[] block, ushort blocksize, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = false;

            if (blocksize <= (TalkFrameSize - 4))
            {
                for (ushort idx = 0; idx < blocksize; idx++)
                {
                    requestTalkFrame.SetTalkDataAt(TalkHeaderSize + idx, block[idx]);
                }
                formatValid = true;
            }
            else
            {
                // An oversize block is only logged here, at info level, and nothing is sent. The
                // index-based caller keeps its preset ErrGeneralError, while the IRequestData
                // caller sets Rs232TalkErrFrameSize.
                Logger.LogInfo(GetParameterStatusLogMessage(methodName, index, subindex, DeviceResultCode.Rs232TalkErrFrameSize));
            }

            return formatValid;
        }

        /// <summary>
        /// maxChar goes as one byte at offset 3, limited to TalkFrameSize - 2.
        /// </summary>
        private bool SetDataInRequestFrameForGetParamString(string methodName, ushort index, byte subindex, byte maxChar, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = false;
            // With a frame size of 64, maxChar 62 passes. maxChar 63 is logged as
            // Rs232TalkErrFrameSize and the request is not sent.
            if (maxChar <= (TalkFrameSize - 2))
            {
                requestTalkFrame.SetTalkDataAt(TalkHeaderSize, maxChar);
                formatValid = true;
            }
            else
            {
                // This is logged at info level. The calling method keeps its preset
                // ErrGeneralError and sends nothing.
                Logger.LogInfo(GetParameterStatusLogMessage(methodName, index, subindex, DeviceResultCode.Rs232TalkErrFrameSize));
            }

            return formatValid;
        }
        /// <summary>
        /// This is the two-byte form of maxChar. BitConverter uses host byte order; on a
        /// little-endian host, 300 goes out as 0x2C, 0x01.
        /// </summary>
        private bool SetDataInRequestFrameForGetParamString(string methodName, ushort index, byte subindex, ushort maxChar, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = false;
            // The limit is the same as for the one-byte form, even though this field takes two
            // bytes.
            if (maxChar <= (TalkFrameSize - 2))
            {
                byte[] bytes = BitConverter.GetBytes(maxChar);
                requestTalkFrame.SetTalkDataAt(TalkHeaderSize, bytes[0]);
                requestTalkFrame.SetTalkDataAt(TalkHeaderSize + 1, bytes[1]);
                formatValid = true;
            }
            else
            {
                Logger.LogInfo(GetParameterStatusLogMessage(methodName, index, subindex, DeviceResultCode.Rs232TalkErrFrameSize));
            }

            return formatValid;
        }

        /// <summary>
        /// Characters are read up to the first NUL or the end of the payload. maxChar only sets the
        /// StringBuilder's initial capacity and does not cap the returned length. When any check
        /// fails, strValue keeps what the caller set.
        /// </summary>
        private void EvaluateGetParamStringResult(TalkFrame responseTalkFrame, string methodName, ushort index, byte subindex, ref DeviceResultCode result, ushort maxChar, ref string strValue)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, index, subindex, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        var sb = new StringBuilder(maxChar);
                        for (int idx = 0; idx < (responseTalkFrame.DataSize - 1); idx++)
                        {
                            // Each byte maps to the char with the same code, so 0xE9 becomes 'é'
                            // and no text decoding takes place.
                            char currentChar = Convert.ToChar(responseTalkFrame.GetTalkDataByteAt(idx + 1));
                            if (currentChar == 0) //line terminator
                            {
                                break;
                            }
                            sb.Append(currentChar);
                        }
                        // An empty reply payload, or one whose first byte is 0, gives an empty
                        // string.
                        strValue = sb.ToString();
                    }
                }
            }
            else
            {
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, index, subindex, result));
            }
        }

        /// <summary>
        /// Each character is cut to its low byte. 'é' (U+00E9) goes out as 0xE9, and '€' (U+20AC)
        /// as 0xAC. No terminator is added here. A null strValue throws, and the calling method
        /// reports ErrGeneralError.
        /// </summary>
        private void SetDataInRequestFrameForSetParamString(string strValue, ref TalkFrame requestTalkFrame)
        {
            // An empty string writes no text bytes after the index header.
            char[] charValue = strValue.ToCharArray(0, strValue.Length);
            for (int idx = 0; idx < strValue.Length; idx++)
            {
                requestTalkFrame.SetTalkDataAt(TalkHeaderSize + idx, (byte)charValue[idx]);
            }
        }

        /// <summary>
        /// The checks and decoding match the 16-bit parameter read; the address is used only in log
        /// text.
        /// </summary>
        private void EvaluateGetMem16BitResult(TalkFrame responseTalkFrame, string methodName, uint address, ref DeviceResultCode result, ref Value16Bit data)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, address, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        if (CheckTalkDataSize(responseTalkFrame, ref result, 1, methodName))
                        {
                            if (CheckLoginDataSizeValidity(_loginData, ref result, methodName))
                            {
                                uint value = responseTalkFrame.GetTalkDataByteAt(1);
                                if (_loginData.DataSize > 1)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(2) << 8;
                                if (_loginData.DataSize > 2)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(3) << 16;
                                if (_loginData.DataSize > 3)
                                    value += (uint)responseTalkFrame.GetTalkDataByteAt(4) << 24;

                                data.UnsignedInt = (ushort)value;
                            }
                        }
                    }
                }
            }
            else
            {
                // On a transport failure, the warning names the address and data keeps its preset
                // empty value.
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, address, result));
            }
        }

        /// <summary>
        /// The value layout matches the 16-bit parameter write: little-endian over DataSize bytes
        /// from offset 3, or right after the address when AddressSize is larger than 3.
        /// </summary>
        private bool SetDataInRequestFrameForSetMem16Bit(string methodName, ref DeviceResultCode result, Value16Bit data, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = CheckLoginDataSizeValidity(_loginData, ref result, methodName);
            if (formatValid)
            {
                // With AddressSize 2, the address fills offsets 0-1 and the value starts at 3, so
                // this code does not write offset 2. With AddressSize 4, the address fills 0-3 and
                // the value starts at 4.
                int offset = Math.Max(TalkHeaderSize, (int)_loginData.AddressSize);
                uint value = data.UnsignedInt;
                requestTalkFrame.SetTalkDataAt(offset, (byte)(value & 0xFF));
                if (_loginData.DataSize > 1)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 1, (byte)((value >> 8) & 0xFF));
                }
                if (_loginData.DataSize > 2)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 2, (byte)((value >> 16) & 0xFF));
                }
                if (_loginData.DataSize > 3)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 3, (byte)((value >> 24) & 0xFF));
                }
            }

            return formatValid;
        }

        /// <summary>
        /// The decoding matches the 32-bit parameter read, expecting two units of DataSize bytes.
        /// </summary>
        private void EvaluateGetMem32BitResult(TalkFrame responseTalkFrame, string methodName, uint address, ref Value32Bit data, ref DeviceResultCode result)
        {
            if (result == DeviceResultCode.Rs232TalkSuccess)
            {
                if (UpdateTalkResultCode(responseTalkFrame, ref result, address, methodName))
                {
                    if (result == DeviceResultCode.Rs232TalkSuccess)
                    {
                        if (CheckTalkDataSize(responseTalkFrame, ref result, 2, methodName))
                        {
                            if (CheckLoginDataSizeValidity(_loginData, ref result, methodName))
                            {
                                ulong value = responseTalkFrame.GetTalkDataByteAt(1);
                                value += (ulong)responseTalkFrame.GetTalkDataByteAt(2) << 8;

                                if (_loginData.DataSize > 1)
                                {
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(3) << 16);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(4) << 24);
                                }
                                if (_loginData.DataSize > 2)
                                {
                                    value += responseTalkFrame.GetTalkDataByteAt(5);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(6) << 8);
                                }
                                if (_loginData.DataSize > 3)
                                {
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(7) << 16);
                                    value += (uint)(responseTalkFrame.GetTalkDataByteAt(8) << 24);
                                }
                                data.UnsignedInt = (uint)value;
                            }
                        }
                    }
                }
            }
            else
            {
                Logger.LogWarning(GetParameterStatusLogMessage(methodName, address, result));
            }
        }

        /// <summary>
        /// The encoding matches the 32-bit parameter write: two bytes per DataSize step from offset
        /// 3, or right after the address when AddressSize is larger than 3.
        /// </summary>
        private bool SetDataInRequestFrameForSetMem32Bit(string methodName, ref DeviceResultCode result, Value32Bit data, ref TalkFrame requestTalkFrame)
        {
            bool formatValid = CheckLoginDataSizeValidity(_loginData, ref result, methodName);
            if (formatValid)
            {
                // This uses the same offset rule as the 16-bit write. With AddressSize 4, DataSize
                // 2 and value 0x12345678, offsets 4..7 get 78 56 34 12.
                int offset = Math.Max(TalkHeaderSize, (int)_loginData.AddressSize);
                ulong value = data.UnsignedInt;
                requestTalkFrame.SetTalkDataAt(offset, (byte)(value & 0xFF));
                requestTalkFrame.SetTalkDataAt(offset + 1, (byte)((value >> 8) & 0xFF));
                if (_loginData.DataSize > 1)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 2, (byte)((value >> 16) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(offset + 3, (byte)((value >> 24) & 0xFF));
                }
                if (_loginData.DataSize > 2)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 4, (byte)((value >> 32) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(offset + 5, (byte)((value >> 40) & 0xFF));
                }
                if (_loginData.DataSize > 3)
                {
                    requestTalkFrame.SetTalkDataAt(offset + 6, (byte)((value >> 48) & 0xFF));
                    requestTalkFrame.SetTalkDataAt(offset + 7, (byte)((value >> 56) & 0xFF));
                }
            }

            return formatValid;
        }

        /// <summary>
        /// This runs once, after the retry loop. The input buffer is emptied first so that bytes
        /// left from a broken exchange are not read as the next reply. With AbortOnError on, the
        /// connection-abort notice goes out and the flag stays set. An exception from the notice is
        /// logged and swallowed, so the caller still gets its result code. Without AbortOnError, or
        /// with no ConfigParameters, the flag is cleared and traffic continues.
        /// </summary>
        private void HandleProtocolOutOfSyncError(ushort index, byte subIndex, string itemDetails, string errorString)
        {
            if (ProtocolOutOfSyncError)
            {
                DeleteInBuffer();
                if ((ConfigParameters != null) && (ConfigParameters.AbortOnError))
                {
                    Logger.LogFatal("DoTalkCommunication had protocol synchronization error and will close. " + itemDetails);
                    try
                    {
                        // The notice gets the index, the subindex and the errorString of the last
                        // attempt. The line break inside the message text is a bare \n.
                        NotifyOnConnectionAbort(index, subIndex, "The communication channel to the device had a protocol synchronization error.\nCommunication will be aborted.", errorString);
                    }
                    catch (Exception exc)
                    {
                        // The exception is logged and dropped. ProtocolOutOfSyncError stays set,
                        // and the exchange's result code is returned unchanged.
                        Logger.LogError("NotifyOnConnectionAbort error", exc);
                    }
                }
                else
                {
                    Logger.LogFatal("DoTalkCommunication had protocol synchronization error but is configured to continue. " + itemDetails);
                    ProtocolOutOfSyncError = false;
                }
            }
        }
        #endregion

        #region Device Monitoring
        /// <summary>
        /// This overload builds its own version-32 protocol switch rather than using
        /// _protocolSwitch, because the frame layout is only known once the reply is parsed.
        /// Calling it directly returns login data but leaves the stored login data, switch and
        /// frame size unchanged. Only MonActLogin(byte, string) stores them.
        /// </summary>
        public override CommResultT MonActLogin(string password, out TalkLoginData data)
        {
            DeviceResultCode result;
            var talkLoginData = new TalkLoginData();

            //this protocol versions needs no targetid
            var protocolSwitch = new ProtocolSwitch(this, (byte)32);

            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    // When not connected, no frame is built or sent and the caller gets
                    // ERs232TalkErrNotOpen.
                    if (IsConnected())
                    {
                        var requestTalkFrame = protocolSwitch.GetRequestTalkFrame(TalkId.MonActLogin);
                        // Encoding.ASCII turns characters outside ASCII into '?', so such
                        // characters are sent as question marks. The password fills the data area
                        // from offset 0, because the login frame has no index header. A null
                        // password throws inside the try and ends as ErrGeneralError.
                        byte[] bytes = Encoding.ASCII.GetBytes(password);
                        // One byte is written per character, starting at data offset 0. An empty
                        // password writes no password bytes.
                        for (int idx = 0; idx < password.Length; idx++)
                        {
                            requestTalkFrame.SetTalkDataAt(idx, bytes[idx]);
                        }

                        var responseTalkFrame = protocolSwitch.GetResponseTalkFrame(TalkId.MonActLogin);
                        // The extra answer timeout is 0, and the exchange runs over the version-32
                        // switch built above, not over _protocolSwitch.
                        result = CommunicationHandshake(protocolSwitch, requestTalkFrame, ref responseTalkFrame, 0);
                        // The evaluation also runs after a failed exchange. In that case it only
                        // logs, and talkLoginData stays at its default.
                        EvaluateMonActLoginResult(responseTalkFrame, nameof(MonActLogin), ref result, ref talkLoginData);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError($"{nameof(MonActLogin)}: {result}");
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"{nameof(MonActLogin)} caught exception: {exc}");
            }

            // data is assigned after the try, so it is set on every path, at worst to the default
            // object. Callers tell success from the return value, not from data.
            data = talkLoginData;
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get Word-Value  
        /// </summary>
        public override CommResultT MonGetParam16Bit(ushort index, byte subindex, out Value16Bit data)
        {
            // data is preset so that the out parameter has a defined value on every failure path.
            data = new Value16Bit();
            // result needs no preset here, because every path below assigns it before the mapping.
            DeviceResultCode result;
            try
            {
                // The lock covers building the frames, the exchange and the evaluation, so no
                // other call can interleave on the shared protocol switch.
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        // Both frames come fresh from the stored switch for this TalkId. The
                        // response frame is passed by ref, so the exchange can fill or replace it.
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamWord);
                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);
                        // Word reads pass 0 as the extra answer timeout. Only the 32-bit setters
                        // and the block calls let the caller choose one.
                        result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetParam16BitResult(responseTalkFrame, nameof(MonGetParam16Bit), index, subindex, ref result, ref data);
                    }
                    else
                    {
                        // Not connected: nothing is built or sent, and the caller gets
                        // ERs232TalkErrNotOpen while data keeps its empty preset.
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam16Bit), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                // The exception text is appended to the log line. data keeps its empty preset
                // value.
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam16Bit), index, subindex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set Word-Value
        /// </summary>
        public override CommResultT MonSetParam16Bit(ushort index, byte subindex, Value16Bit data)
        {
            // Success is preset so that only a DataSize failure or the exchange itself changes the
            // result. A failed size check returns Rs232TalkErrUnsupportedDataLen without sending.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamWord);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);

                        if (SetDataInRequestFrameForSetParam16Bit(nameof(MonSetParam16Bit), index, subindex, ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                            // The evaluation reads only the result byte. On success result stays
                            // Rs232TalkSuccess; a device refusal becomes ErrGeneralError.
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParam16Bit), index, subindex, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam16Bit), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam16Bit), index, subindex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get Double Word-Value
        /// </summary>
        public override CommResultT MonGetParam32Bit(ushort index, byte subindex, out Value32Bit data)
        {
            // data is preset so that the out parameter has a defined value when any check or the
            // exchange fails.
            data = new Value32Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetPramDoubleWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetPramDoubleWord);
                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);
                        // Unlike the 32-bit setter, this read offers no caller-chosen extra answer
                        // timeout.
                        result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetParam32BitResult(responseTalkFrame, nameof(MonGetParam32Bit), index, subindex, ref result, ref data);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam32Bit), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam32Bit), index, subindex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set Double Word-Value
        /// </summary>
        public override CommResultT MonSetParam32Bit(ushort index, byte subindex, Value32Bit data, int answerTimeout = 0)
        {
            // Preset to success so that only a failed DataSize check or the exchange itself
            // changes result.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetPramDoubleWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetPramDoubleWord);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);

                        if (SetDataInRequestFrameForSetParam32Bit(nameof(MonSetParam32Bit), ref result, data, ref requestTalkFrame))
                        {
                            // answerTimeout goes to SetAddAnswerTimeout before every attempt of
                            // this exchange, not just the first one.
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParam32Bit), index, subindex, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam32Bit), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam32Bit), index, subindex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get User-Value 
        /// </summary>
        public override CommResultT MonGetParamBlock(ushort index, byte subindex, out byte[] block, byte blocksize, int answerTimeOut = 0)
        {
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            // block stays null on every path except a reply that passed all checks.
            block = null;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamBlock);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamBlock);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);

                        // blocksize is a byte here, so overload resolution picks the one-byte
                        // SetTalkBlockSize and the size field is one byte long. The IRequestData
                        // overload takes a ushort and writes two bytes.
                        if (SetTalkBlockSize(requestTalkFrame, blocksize, ref result, nameof(MonGetParamBlock)))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, answerTimeOut);
                            // The byte blocksize widens to ushort for the length check. The reply
                            // must carry exactly blocksize payload bytes.
                            EvaluateGetParamBlockResult(responseTalkFrame, nameof(MonGetParamBlock), index, subindex, ref result, ref block, blocksize);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamBlock), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamBlock), index, subindex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set User-Value
        /// </summary>
        public override CommResultT MonSetParamBlock(ushort index, byte subindex, byte[] block, byte blocksize, int answerTimeout = 0)
        {
            // If the block is too large, result stays ErrGeneralError and the caller gets
            // ETalkGeneralError. The IRequestData overload reports ERs232TalkErrFrameSize instead.
            DeviceResultCode result = DeviceResultCode.ErrGeneralError;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamBlock);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamBlock);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);

                        // The byte blocksize widens to ushort for the limit check. block must hold
                        // at least that many bytes.
                        if (SetDataInRequestFrameForSetParamBlock(nameof(MonSetParamBlock), index, subindex, block, blocksize, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParamBlock), index, subindex, ref result);
                        }

                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamBlock), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamBlock), index, subindex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get String-Value starting at index
        /// </summary>
        public override CommResultT MonGetParamString(ushort index, byte subindex, byte maxChar, ref string strValue)
        {
            // A rejected maxChar leaves ErrGeneralError with strValue empty.
            DeviceResultCode result = DeviceResultCode.ErrGeneralError;
            // strValue is cleared before the connection check, so the caller's previous text is
            // lost on every path.
            strValue = string.Empty;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamString);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamString);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);

                        // maxChar is a byte here, so the one-byte size field is written. The
                        // IRequestData overload sends a two-byte field.
                        if (SetDataInRequestFrameForGetParamString(nameof(MonGetParamString), index, subindex, maxChar, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                            EvaluateGetParamStringResult(responseTalkFrame, nameof(MonGetParamString), index, subindex, ref result, maxChar, ref strValue);
                        }

                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamString), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamString), index, subindex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set String-Value starting at index
        /// </summary>
        public override CommResultT MonSetParamString(ushort index, byte subindex, string strValue)
        {
            // result has no preset; each branch below assigns it.
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamString);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamString);

                        SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subindex);
                        SetDataInRequestFrameForSetParamString(strValue, ref requestTalkFrame);
                        result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParamString), index, subindex, ref result);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamString), index, subindex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamString), index, subindex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        public override CommResultT MonGetMem16Bit(uint address, out Value16Bit data)
        {
            // data is preset so that the out value is defined on every failure path.
            data = new Value16Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetMemWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetMemWord);
                        // The address occupies data bytes 0 to AddressSize - 1. Nothing else is
                        // written into a read request.
                        SetTalkFrameMemAddress(ref requestTalkFrame, address);
                        result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetMem16BitResult(responseTalkFrame, nameof(MonGetMem16Bit), address, ref result, ref data);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem16Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem16Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonSetMem16Bit(uint address, Value16Bit data)
        {
            // Preset to success; a DataSize outside 1..4 replaces it in the setter helper and
            // skips the exchange.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetMemWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetMemWord);

                        SetTalkFrameMemAddress(ref requestTalkFrame, address);

                        if (SetDataInRequestFrameForSetMem16Bit(nameof(MonSetMem16Bit), ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                            EvaluateSetMemResult(responseTalkFrame, nameof(MonSetMem16Bit), address, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem16Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem16Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonGetMem32Bit(uint address, out Value32Bit data)
        {
            // data is preset so that a failed check or exchange returns an empty value.
            data = new Value32Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetMemDoubleWord);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetMemDoubleWord);
                        SetTalkFrameMemAddress(ref requestTalkFrame, address);
                        result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetMem32BitResult(responseTalkFrame, nameof(MonGetMem32Bit), address, ref data, ref result);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem32Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem32Bit), address, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        public override CommResultT MonSetMem32Bit(uint address, Value32Bit data, int answerTimeout = 0)
        {
            // Preset to success so that only the DataSize check or the exchange can change it.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetMemDoubleWord);
                        // The address is written before the value. The value offset depends on
                        // AddressSize, so for AddressSize up to 4 the two never overlap.
                        SetTalkFrameMemAddress(ref requestTalkFrame, address);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetMemDoubleWord);
                        if (SetDataInRequestFrameForSetMem32Bit(nameof(MonSetMem32Bit), ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetMemResult(responseTalkFrame, nameof(MonSetMem32Bit), address, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem32Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem32Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// This is used for login. It sends through the given switch, not the stored one, and
        /// repeats the guard, retry and sync handling of DoTalkCommunication.
        /// </summary>
        private DeviceResultCode CommunicationHandshake(ProtocolSwitch protocolSwitch, TalkFrame requestTalkFrame, ref TalkFrame responseTalkFrame, int addAnswerTimeout = 0)
        {
            // The null checks run before the guard is taken. Each returns ErrGeneralError without
            // touching the channel or the sync flag.
            if (protocolSwitch == null)
            {
                Logger.LogError($"{nameof(CommunicationHandshake)} - Invalid Argument: {nameof(protocolSwitch)}");
                return DeviceResultCode.ErrGeneralError;
            }

            if (requestTalkFrame == null)
            {
                Logger.LogError($"{nameof(CommunicationHandshake)} - Invalid Argument: {nameof(requestTalkFrame)}");
                return DeviceResultCode.ErrGeneralError;
            }

            var result = DeviceResultCode.ErrGeneralError;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    // Index and subindex are taken from the frame for the log text and the abort
                    // notice.
                    var index = requestTalkFrame.Index;
                    var subIndex = requestTalkFrame.SubIndex;
                    var itemDetails = $"(TxFrame - Index: 0x{index.ToString("x4")}/0x{subIndex.ToString("x2")}, TalkId:{requestTalkFrame.TalkId})";
                    // While a sync error is pending under AbortOnError, nothing is sent. This
                    // check is what makes the abort hold for every later call.
                    if (ProtocolOutOfSyncError && (ConfigParameters != null) && (ConfigParameters.AbortOnError))
                    {
                        Logger.LogFatal("TalkCommunication skip operation because the protocol is out of sync. " + itemDetails);
                        return DeviceResultCode.ErrGeneralError;
                    }

                    // The request buffer is built once and resent unchanged on each retry.
                    var requestBuffer = protocolSwitch.GetRequestBuffer(requestTalkFrame);

                    SetTalkFrameIndexSubIndex(ref requestTalkFrame, index, subIndex);

                    string errorString = string.Empty;
                    // The loop makes up to NumberOfCommandRetries attempts and stops at the first
                    // success. If NumberOfCommandRetries is zero, no frame is sent and
                    // ErrGeneralError is returned. The 10 ms pause also follows the last failed
                    // attempt and runs with the lock held, so other callers wait through it.
                    for (ushort sendRetry = 0; sendRetry < NumberOfCommandRetries; sendRetry++)
                    {
                        SendRequestAndReadResponse(protocolSwitch, requestBuffer, requestTalkFrame.TalkId, ref responseTalkFrame, addAnswerTimeout,
                                                   itemDetails, ref result, index, subIndex, out errorString);
                        if (result == DeviceResultCode.Rs232TalkSuccess)
                        {
                            break;
                        }

                        Thread.Sleep(CommandRetryWaitTime);
                    }
                    // The list is emptied after all attempts. HandleProtocolOutOfSyncError then
                    // gets the errorString of the last attempt.
                    requestBuffer.Clear();
                    // The sync flag is not reset between attempts. A sync error in an earlier
                    // attempt is still handled here even when a later attempt succeeded.
                    HandleProtocolOutOfSyncError(index, subIndex, itemDetails, errorString);
                }
            }
            catch (Exception exc)
            {
                // This catches anything thrown outside the per-attempt handler, including failure
                // to get the write guard. The result becomes ErrGeneralError and the input buffer
                // is emptied.
                result = DeviceResultCode.ErrGeneralError;
                // The log text speaks of waiting, but any exception thrown in this block lands
                // here, not only a guard timeout.
                Logger.LogError($"DoTalkCommunication Waited too long for TalkCommunication: {exc}");
                DeleteInBuffer();
            }
            return result;

        }

        /// <summary>
        /// This sends through the stored _protocolSwitch, so frame sizes come from the last
        /// successful login.
        /// </summary>
        private DeviceResultCode DoTalkCommunication(TalkFrame requestTalkFrame, ref TalkFrame responseTalkFrame, int addAnswerTimeout = 0)
        {
            if (requestTalkFrame == null)
            {
                Logger.LogError($"{nameof(DoTalkCommunication)} - Invalid Argument: {nameof(requestTalkFrame)}");
                return DeviceResultCode.ErrGeneralError;
            }

            var result = DeviceResultCode.ErrGeneralError;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    var index = requestTalkFrame.Index;
                    var subIndex = requestTalkFrame.SubIndex;
                    var itemDetails = $"(TxFrame - Index: 0x{index.ToString("x4")}/0x{subIndex.ToString("x2")}, TalkId:{requestTalkFrame.TalkId})";
                    if (ProtocolOutOfSyncError && (ConfigParameters != null) && (ConfigParameters.AbortOnError))
                    {
                        Logger.LogFatal("TalkCommunication skip operation because the protocol is out of sync. " + itemDetails);
                        return DeviceResultCode.ErrGeneralError;
                    }

                    // The buffer comes from the stored switch. After a login with new sizes, every
                    // later call uses them.
                    var requestBuffer = _protocolSwitch.GetRequestBuffer(requestTalkFrame);

                    string errorString = string.Empty;
                    // If NumberOfCommandRetries is 3 and every attempt fails, at least 30 ms of
                    // pauses pass before the result returns, all with the lock held.
                    for (ushort sendRetry = 0; sendRetry < NumberOfCommandRetries; sendRetry++)
                    {
                        SendRequestAndReadResponse(_protocolSwitch, requestBuffer, requestTalkFrame.TalkId, ref responseTalkFrame, addAnswerTimeout,
                                                   itemDetails, ref result, index, subIndex, out errorString);
                        if (result == DeviceResultCode.Rs232TalkSuccess)
                        {
                            break;
                        }

                        Thread.Sleep(CommandRetryWaitTime);
                    }
                    requestBuffer.Clear();
                    HandleProtocolOutOfSyncError(index, subIndex, itemDetails, errorString);
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"DoTalkCommunication Waited too long for TalkCommunication: {exc}");
                DeleteInBuffer();
            }
            // This returns the last attempt's code, or ErrGeneralError when the guard, the sync
            // check or an exception ended the exchange.
            return result;
        }

        public override CommResultT MonActLogin(ITargetId targetId, string password, out TalkLoginData data)
        {
            DeviceResultCode result;
            var talkLoginData = new TalkLoginData();

            // Version 48 login: the request is addressed through a target id instead of index and
            // subindex.
            var protocolSwitch = new ProtocolSwitch(this, (byte)48);

            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = protocolSwitch.GetRequestTalkFrame(TalkId.MonActLogin);
                        // Password handling matches the version-32 login: ASCII bytes from offset
                        // 0, and a null password throws into the catch.
                        byte[] bytes = Encoding.ASCII.GetBytes(password);
                        for (int idx = 0; idx < password.Length; idx++)
                        {
                            requestTalkFrame.SetTalkDataAt(idx, bytes[idx]);
                        }

                        var responseTalkFrame = protocolSwitch.GetResponseTalkFrame(TalkId.MonActLogin);
                        // A null targetId becomes ErrGeneralError inside the handshake before
                        // anything is sent.
                        result = CommunicationHandshake(protocolSwitch, targetId, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateMonActLoginResult(responseTalkFrame, nameof(MonActLogin), ref result, ref talkLoginData);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError($"{nameof(MonActLogin)}: {result}");
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"{nameof(MonActLogin)} caught exception: {exc}");
            }

            data = talkLoginData;
            return ParseToCommResultT(result);
        }

        /// <summary>
        ///  Get Word Value
        /// </summary>
        public override CommResultT MonGetParam16Bit(IRequestData requestData, out Value16Bit data)
        {
            // index and subIndex are read before the try. A null requestData therefore throws to
            // the caller instead of returning a result code.
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            data = new Value16Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        // Index and subindex reach the frame through GetRequestTalkFrame with
                        // requestData, so SetTalkFrameIndexSubIndex is not called in these
                        // overloads.
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamWord);
                        // The requestData overload of DoTalkCommunication builds a buffer
                        // addressed to requestData.TargetId.
                        result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetParam16BitResult(responseTalkFrame, nameof(MonGetParam16Bit), index, subIndex, ref result, ref data);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam16Bit), index, subIndex, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam16Bit), index, subIndex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set Word Value
        /// </summary>
        public override CommResultT MonSetParam16Bit(IRequestData requestData, Value16Bit data)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamWord);


                        // The value layout matches the index-based setter; only the addressing of
                        // the request differs.
                        if (SetDataInRequestFrameForSetParam16Bit(nameof(MonSetParam16Bit), index, subIndex, ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParam16Bit), index, subIndex, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam16Bit), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam16Bit), index, subIndex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get Double Word Value
        /// </summary>
        public override CommResultT MonGetParam32Bit(IRequestData requestData, out Value32Bit data)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            // data is preset so that the out value is defined even when the exchange or the size
            // checks fail.
            data = new Value32Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetPramDoubleWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetPramDoubleWord);

                        result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetParam32BitResult(responseTalkFrame, nameof(MonGetParam32Bit), index, subIndex, ref result, ref data);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam32Bit), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParam32Bit), index, subIndex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set Double Word Value
        /// </summary>
        public override CommResultT MonSetParam32Bit(IRequestData requestData, Value32Bit data, int answerTimeout = 0)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetPramDoubleWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetPramDoubleWord);

                        if (SetDataInRequestFrameForSetParam32Bit(nameof(MonSetParam32Bit), ref result, data, ref requestTalkFrame))
                        {
                            // answerTimeout is applied before every attempt through
                            // SetAddAnswerTimeout.
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParam32Bit), index, subIndex, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam32Bit), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParam32Bit), index, subIndex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Get User Value
        /// </summary>
        public override CommResultT MonGetParamBlock(IRequestData requestData, out byte[] block, ushort blocksize, int answerTimeOut = 0)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            // block stays null unless the reply passes the transport, result-byte and length
            // checks.
            block = null;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamBlock, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamBlock);

                        // blocksize is a ushort here, so the two-byte size field at offsets 3 and
                        // 4 is written.
                        if (SetTalkBlockSize(requestTalkFrame, blocksize, ref result, nameof(MonGetParamBlock)))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, answerTimeOut);
                            EvaluateGetParamBlockResult(responseTalkFrame, nameof(MonGetParamBlock), index, subIndex, ref result, ref block, blocksize);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamBlock), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamBlock), index, subIndex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        /// <summary>
        /// Set User Value
        /// </summary>
        public override CommResultT MonSetParamBlock(IRequestData requestData, byte[] block, ushort blocksize, int answerTimeout = 0)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            // result has no preset here; each branch, including the oversize case below, assigns
            // it.
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamBlock, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamBlock);


                        if (SetDataInRequestFrameForSetParamBlock(nameof(MonSetParamBlock), index, subIndex, block, blocksize, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParamBlock), index, subIndex, ref result);
                        }
                        else
                        {
                            // Here an oversize block reports Rs232TalkErrFrameSize, which the
                            // caller sees as ERs232TalkErrFrameSize.
                            result = DeviceResultCode.Rs232TalkErrFrameSize;
                            Logger.LogInfo(GetParameterStatusLogMessage(nameof(MonSetParamBlock), index, subIndex, result));
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamBlock), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamBlock), index, subIndex, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        public override CommResultT MonGetParamString(IRequestData requestData, ushort maxChar, ref string strValue)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            // A rejected maxChar leaves ErrGeneralError and an empty strValue.
            DeviceResultCode result = DeviceResultCode.ErrGeneralError;
            strValue = string.Empty;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetParamString, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetParamString);

                        // maxChar is a ushort here, so the two-byte field is written. It has the
                        // same TalkFrameSize - 2 limit as the one-byte form.
                        if (SetDataInRequestFrameForGetParamString(nameof(MonGetParamString), index, subIndex, maxChar, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                            EvaluateGetParamStringResult(responseTalkFrame, nameof(MonGetParamString), index, subIndex, ref result, maxChar, ref strValue);
                        }

                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamString), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetParamString), index, subIndex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonSetParamString(IRequestData requestData, string strValue)
        {
            var index = requestData.Index;
            var subIndex = requestData.SubIndex;
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetParamString, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetParamString);

                        // Each character is cut to its low byte and written from offset 3; a null
                        // strValue throws into the catch below.
                        SetDataInRequestFrameForSetParamString(strValue, ref requestTalkFrame);
                        result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateSetParamtResult(responseTalkFrame, nameof(MonSetParamString), index, subIndex, ref result);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamString), index, subIndex, result));
                    }
                }
            }
            catch(Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetParamString), index, subIndex, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonGetMem16Bit(IRequestData requestData, uint address, out Value16Bit data)
        {
            // data is preset so the out value is defined on every failure path.
            data = new Value16Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetMemWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetMemWord);

                        // The address is written over data bytes 0 to AddressSize - 1 of the frame
                        // built from requestData.
                        SetTalkFrameMemAddress(ref requestTalkFrame, address);

                        result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetMem16BitResult(responseTalkFrame, nameof(MonGetMem16Bit), address, ref result, ref data);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem16Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem16Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonSetMem16Bit(IRequestData requestData, uint address, Value16Bit data)
        {
            // Preset to success so that only the DataSize check or the exchange can change it.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetMemWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetMemWord);

                        SetTalkFrameMemAddress(ref requestTalkFrame, address);

                        if (SetDataInRequestFrameForSetMem16Bit(nameof(MonSetMem16Bit), ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                            EvaluateSetMemResult(responseTalkFrame, nameof(MonSetMem16Bit), address, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem16Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem16Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }

        public override CommResultT MonGetMem32Bit(IRequestData requestData, uint address, out Value32Bit data)
        {
            // data is preset so the out value is defined when any step fails.
            data = new Value32Bit();
            DeviceResultCode result;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonGetMemDoubleWord, requestData);
                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonGetMemDoubleWord);

                        SetTalkFrameMemAddress(ref requestTalkFrame, address);
                        result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, 0);
                        EvaluateGetMem32BitResult(responseTalkFrame, nameof(MonGetMem32Bit), address, ref data, ref result);
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem32Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonGetMem32Bit), address, result, exc.ToString()));
            }

            return ParseToCommResultT(result);
        }

        public override CommResultT MonSetMem32Bit(IRequestData requestData, uint address, Value32Bit data, int answerTimeout = 0)
        {
            // Preset to success; a DataSize outside 1..4 replaces it and skips sending.
            DeviceResultCode result = DeviceResultCode.Rs232TalkSuccess;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (IsConnected())
                    {
                        var requestTalkFrame = _protocolSwitch.GetRequestTalkFrame(TalkId.MonSetMemDoubleWord, requestData);
                        // The address is written first, and the value offset from Math.Max keeps
                        // the two apart for AddressSize up to 4.
                        SetTalkFrameMemAddress(ref requestTalkFrame, address);

                        var responseTalkFrame = _protocolSwitch.GetResponseTalkFrame(TalkId.MonSetMemDoubleWord);

                        if (SetDataInRequestFrameForSetMem32Bit(nameof(MonSetMem32Bit), ref result, data, ref requestTalkFrame))
                        {
                            result = DoTalkCommunication(requestData, requestTalkFrame, ref responseTalkFrame, answerTimeout);
                            EvaluateSetMemResult(responseTalkFrame, nameof(MonSetMem32Bit), address, ref result);
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrNotOpen;
                        Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem32Bit), address, result));
                    }
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError(GetParameterStatusLogMessage(nameof(MonSetMem32Bit), address, result, exc.ToString()));
            }
            return ParseToCommResultT(result);
        }


        /// <summary>
        /// The login has no index or subindex, so zeros are passed to the retry and abort handling
        /// for logging and the abort notice.
        /// </summary>
        private DeviceResultCode CommunicationHandshake(ProtocolSwitch protocolSwitch, ITargetId targetId, TalkFrame requestTalkFrame, ref TalkFrame responseTalkFrame, int addAnswerTimeout = 0)
        {
            // All three null checks run before the guard is taken. Each returns ErrGeneralError
            // with nothing sent.
            if (protocolSwitch == null)
            {
                Logger.LogError($"{nameof(CommunicationHandshake)} - Invalid Argument: {nameof(protocolSwitch)}");
                return DeviceResultCode.ErrGeneralError;
            }

            if (targetId == null)
            {
                Logger.LogError($"{nameof(CommunicationHandshake)} - Invalid Argument: {nameof(targetId)}");
                return DeviceResultCode.ErrGeneralError;
            }

            if (requestTalkFrame == null)
            {
                Logger.LogError($"{nameof(CommunicationHandshake)} - Invalid Argument: {nameof(requestTalkFrame)}");
                return DeviceResultCode.ErrGeneralError;
            }

            var result = DeviceResultCode.ErrGeneralError;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    // The target's DeviceId and SubBoardId are logged in hex, because the login
                    // has no index to name.
                    var itemDetails = $"(TxFrame - DeviceId: 0x{targetId.DeviceId.ToString("x2")}/0x{targetId.SubBoardId.ToString("x2")}, TalkId:{requestTalkFrame.TalkId})";
                    if (ProtocolOutOfSyncError && (ConfigParameters != null) && (ConfigParameters.AbortOnError))
                    {
                        Logger.LogFatal("TalkCommunication skip operation because the protocol is out of sync. " + itemDetails);
                        return DeviceResultCode.ErrGeneralError;
                    }

                    //create absolute targetid telegram
                    var requestBuffer = protocolSwitch.GetRequestBuffer(targetId, requestTalkFrame);

                    // Zero index and subindex are used only for logging and the abort notice.
                    ushort index = 0x0000;
                    byte subIndex = 0x00;

                    string errorString = string.Empty;
                    for (ushort sendRetry = 0; sendRetry < NumberOfCommandRetries; sendRetry++)
                    {
                        SendRequestAndReadResponse(protocolSwitch, requestBuffer, requestTalkFrame.TalkId, ref responseTalkFrame, addAnswerTimeout,
                                                   itemDetails, ref result, index, subIndex, out errorString);
                        if (result == DeviceResultCode.Rs232TalkSuccess)
                        {
                            break;
                        }

                        Thread.Sleep(CommandRetryWaitTime);
                    }
                    requestBuffer.Clear();
                    HandleProtocolOutOfSyncError(index, subIndex, itemDetails, errorString);
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"DoTalkCommunication Waited too long for TalkCommunication: {exc}");
                DeleteInBuffer();
            }
            return result;

        }

        /// <summary>
        /// The request buffer is addressed to requestData.TargetId and built with the stored
        /// switch.
        /// </summary>
        private DeviceResultCode DoTalkCommunication(IRequestData requestData, TalkFrame requestTalkFrame, ref TalkFrame responseTalkFrame, int addAnswerTimeout = 0)
        {
            if (requestData == null)
            {
                Logger.LogError($"{nameof(DoTalkCommunication)} - Invalid Argument: {nameof(requestData)}");
                return DeviceResultCode.ErrGeneralError;
            }

            if (requestTalkFrame == null)
            {
                Logger.LogError($"{nameof(DoTalkCommunication)} - Invalid Argument: {nameof(requestTalkFrame)}");
                return DeviceResultCode.ErrGeneralError;
            }

            var result = DeviceResultCode.ErrGeneralError;
            try
            {
                using (var g = new WriteGuard(CommLock, CommLockTimeoutTotal))
                {                    
                    // itemDetails names requestData's index and subindex. The same pair also goes
                    // to every attempt and to the abort notice.
                    var itemDetails = $"(TxFrame - Index: 0x{requestData.Index.ToString("x4")}/0x{requestData.SubIndex.ToString("x2")}, TalkId:{requestTalkFrame.TalkId})";
                    if (ProtocolOutOfSyncError && (ConfigParameters != null) && (ConfigParameters.AbortOnError))
                    {
                        Logger.LogFatal("TalkCommunication skip operation because the protocol is out of sync. " + itemDetails);
                        return DeviceResultCode.ErrGeneralError;
                    }

                    //create absolute targetid telegram
                    var requestBuffer = _protocolSwitch.GetRequestBuffer(requestData.TargetId, requestTalkFrame);

                    string errorString = string.Empty;
                    for (ushort sendRetry = 0; sendRetry < NumberOfCommandRetries; sendRetry++)
                    {
                        SendRequestAndReadResponse(_protocolSwitch, requestBuffer, requestTalkFrame.TalkId, ref responseTalkFrame, addAnswerTimeout,
                                                   itemDetails, ref result, requestData.Index, requestData.SubIndex, out errorString);
                        if (result == DeviceResultCode.Rs232TalkSuccess)
                        {
                            break;
                        }

                        // The 10 ms pause also follows the last failed attempt, with the lock
                        // still held.
                        Thread.Sleep(CommandRetryWaitTime);
                    }
                    requestBuffer.Clear();
                    HandleProtocolOutOfSyncError(requestData.Index, requestData.SubIndex, itemDetails, errorString);
                }
            }
            catch (Exception exc)
            {
                result = DeviceResultCode.ErrGeneralError;
                Logger.LogError($"DoTalkCommunication Waited too long for TalkCommunication: {exc}");
                DeleteInBuffer();
            }
            return result;
        }
        #endregion
        #endregion
    }
}
