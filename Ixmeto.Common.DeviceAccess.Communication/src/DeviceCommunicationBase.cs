/*
 * Defines the numeric result codes used by device access and opens TCP client connections with a
 * time limit. TimeOutSocket.CreateAndConnect runs SanityCheck, CreateSocket and
 * CreateRemoteEndpoint in that order, then starts an asynchronous connect and waits at most the
 * timeout. An IPv6 link-local target needs a scope ID on both the local bind and the remote
 * endpoint. That ID comes from scanning the machine's network interfaces, either for the given
 * local address or for the first link-local address on an interface that is up. Failures are
 * logged and reported as false, and exception text is kept in the static LastErrorMsg.
 */
namespace Ixmeto.Common.DeviceAccess.Communication;

using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.Logging;
using System;
using System.Threading;

public delegate void AfterLoginDelegate(object sender, byte talkVersion);

/// <summary>
/// Raw outcome of one talk exchange. Negative values are faults found locally while reading the
/// serial stream. Values 0 to 255 are the status byte the device put first in its reply, which
/// TalkCommReaderVersion2.Read casts straight to this type. Rs232TalkSuccess and TalkResultOk are
/// both 0, so a clean read and a device OK are the same value.
/// </summary>
[System.Serializable]
internal enum DeviceResultCode
{
    Rs232TalkSuccess = 0,
    Rs232TalkErrRs232 = -1,
    Rs232TalkErrTalkResult = -2,
    Rs232TalkErrSync = -3,
    Rs232TalkErrSize = -4,
    Rs232TalkErrTalkId = -5,
    Rs232TalkErrChecksum = -6,
    Rs232TalkErrParameter = -7,

    Rs232TalkErrUnsupportedDataLen = -8,
    Rs232TalkErrUnsupportedAddrLen = -9,
    Rs232TalkErrNotOpen = -10,
    Rs232TalkErrFrameSize = -11,
    /// <summary>
    /// Lies outside both the -1 to -11 serial range and the 0 to 255 status byte range.
    /// </summary>
    ErrGeneralError = -100,

    TalkResultOk = 0,
    TalkResultCheckSum = 255,
    TalkResultUnknownId = 254,
    TalkResultWrongSize = 253,
    TalkResultUnsupportedId = 243,
    TalkResultErrorFlashWrite = 242,
    TalkResultInvalidAddr = 241,
    TalkResultFlashNotReady = 240,
    TalkResultFlashNotEmpty = 239,
    TalkResultAccessDenied = 238,
    TalkResultDeviceNotStopped = 237,
    TalkResultErrorModUpdate = 236,
    TalkResultInvalidData = 235,
    TalkResultEepromNotReady = 234,
    TalkResultUndefined = 233,
    TalkResultUnsupportedAccess = 232,
    TalkResultWriteOnlyParameter = 231,
    TalkResultReadOnlyParameter = 230,
    TalkResultParameterNotExist = 229,
    TalkResultGeneralParProblem = 228,
    TalkResultGeneralIntProblem = 227,
    TalkResultSubIndexNotExist = 226,
    TalkResultRangeExceeded = 225,
    TalkResultValueTooHigh = 224,
    TalkResultValueTooLow = 223,
    TalkResultProgramRunning = 0xD9, //217,
    /// <summary>
    /// 0x80 is 128, well below the other status codes, which sit between 213 and 255.
    /// </summary>
    TalkResultIbcNotReady = 0x80,
    TalkResultMaxNumberOfConnectionsExceeded = 222,
    TalkResultDeviceIdUnknown = 221,
    TalkResultBoardIdUnknown = 220,
    TalkResultWrongContext = 219,
    TalkResultNoLicense = 218,
    TalkResultWrongDeviceConfig = 216,
    TalkResultApplicationSpecificProblem = 215,
    TalkResultRoutingProhibited = 214,
    TalkResultNoActiveInterface = 213,
}

/// <summary>
/// Public result codes in blocks of 100: 1 to 100 general, 101 to 200 talk and serial, 201 to 300
/// ACS, 301 to 400 device talk results and 401 to 500 connection state. Each ELast member marks the
/// top of its block. Members without a value count up from the previous one, so
/// EAcsAccessNotGrantedError is 214 and ETalkResultNoActiveInterface is 335.
/// </summary>
[System.Serializable]
public enum CommResultT
{
    /// <summary>
    /// Negative and outside every block; NoCommunication shares this value.
    /// </summary>
    Undefined = -10000,
    ESuccess = 0,

    // General
    EGeneralError = 1,
    ENumberOfPreviewPointsExceeded = 2,
    EItemSkipped = 3,
    EOptionNotInstalled = 4,
    EUserForcedInterrupt = 5,
    ELastGeneral = 100,

    // Talk
    ETalkGeneralError = 101,
    ERs232TalkErrRs232 = 102,
    ERs232TalkErrTalkResult = 103,
    ERs232TalkErrSync = 104,
    ERs232TalkErrSize = 105,
    ERs232TalkErrTalkId = 106,
    ERs232TalkErrChecksum = 107,
    ERs232TalkErrParameter = 108,
    ERs232TalkErrUnsupportedDataLen = 109,
    ERs232TalkErrUnsupportedAddrLen = 110,
    ERs232TalkErrNotOpen = 111,
    ERs232TalkErrFrameSize = 112,
    ELastTalk = 200,

    // ACS
    EAcsUnsupportedAccess = 201,
    EAcsWriteOnlyEntry,
    EAcsReadOnlyEntry,
    EAcsObjectNotExist,
    EAcsSubIndexNotExist,
    EAcsValueExceeded,
    EAcsValueTooBig,
    EAcsValueTooSmall,
    EAcsGeneralError,
    EAcsDataReadWriteError,
    EAcsStateStoreError,
    EAcsNoObjectDir,
    EAcsWorking,
    EAcsStateFaultError,
    EAcsAccessNotGrantedError,
    ELastAcs = 300,


    // Talk results
    ETalkResultOk = 0,
    /// <summary>
    /// Follows the member order of DeviceResultCode's status codes but is numbered upward from 301.
    /// The device byte values are not contiguous (255, 254, 253, then 243), so they cannot be
    /// turned into these values by a plain cast or a fixed offset.
    /// </summary>
    ETalkResultChecksum = 301,
    ETalkResultUnknowdId,
    ETalkResultWrongSize,
    ETalkResultUnsupportedId,
    ETalkResultErrorFlashWrite,
    ETalkResultInvalidAddr,
    ETalkResultFlashNotReady,
    ETalkResultFlashNotEmpty,
    ETalkResultAccessDenied,
    ETalkResultDeviceNotStopped,
    ETalkResultErrorModUpdate,
    ETalkResultInvalidData,
    ETalkResultEepromNotReady,
    ETalkResultUndefined,
    ETalkResultUnsupportedAccess,
    ETalkResultWriteOnlyParameter,
    ETalkResultReadOnlyParameter,
    ETalkResultParameterNotExist,
    ETalkResultGeneralParProblem,
    ETalkResultGeneralIntProblem,
    ETalkResultSubindexNotExist,
    ETalkResultRangeExceeded,
    ETalkResultValueTooHigh,
    ETalkResultValueTooLow,
    ETalkResultProgramRunning,
    ETalkResultIbcNotReady,
    ETalkResultMaxNumberOfConnectionsExceeded,
    ETalkResultDeviceIdUnknown,
    ETalkResultBoardIdUnknown,
    ETalkResultWrongContext,
    ETalkResultNoLicense,
    ETalkResultWrongDeviceConfig,
    ETalkResultApplicationSpecificProblem,
    ETalkResultRoutingProhibited,
    ETalkResultNoActiveInterface,
    ELastTalkResult = 400,

    // Connection state of an item or channel
    /// <summary>
    /// The channel is not connected or the board is not allowed; no request was sent.
    /// </summary>
    ConnectionLost = 401,
    ConnectionLostOptic = 402,
    ConnectionLostSerial = 403,
    CResultTimeoutErr = 404,
    CResultPingError = 405,
    expDeviceMappingChanged = 406,
    ELastConnection = 500,

    // Names the other parts use for the codes above (same value, same meaning)
    OK = ESuccess,
    Ok = ESuccess,
    ENoError = ESuccess,
    CResultOk = ESuccess,
    COMM_SUCCESS = ESuccess,
    CommRes_NoErr = ESuccess,
    SUCCESS = ESuccess,
    CommunicationDone = ESuccess,
    CommNoErr = ESuccess,
    Succeeded = ESuccess,
    NoCommunication = Undefined,
    ECommError = ETalkGeneralError,
    CommError = ETalkGeneralError,
    ESerialError = ERs232TalkErrRs232,
    CommWriteTimeout = ERs232TalkErrRs232,
    ESerialError2 = ERs232TalkErrSync,
    CommProtocolError = ERs232TalkErrSync,
    CommResultT_I_LOGICAL_CHANNEL_NOT_ALLOCATED = ERs232TalkErrNotOpen,
    EObjectNotExist = EAcsObjectNotExist,
    ECheckSum = ETalkResultChecksum,
    EUnknowId = ETalkResultUnknowdId,
    EWrongSize = ETalkResultWrongSize,
    EUnsupportedId = ETalkResultUnsupportedId,
    EFlashWrite = ETalkResultErrorFlashWrite,
    EInvalidAddr = ETalkResultInvalidAddr,
    CommResultT_V_INVALID_ADDRESSE = ETalkResultInvalidAddr,
    EFlashNotReady = ETalkResultFlashNotReady,
    EFlashNotEmpty = ETalkResultFlashNotEmpty,
    EAccessDenied = ETalkResultAccessDenied,
    CommResultT_V_NO_PERMISSION = ETalkResultAccessDenied,
    ESetupNotStopped = ETalkResultDeviceNotStopped,
    ESetupUpdate = ETalkResultErrorModUpdate,
    EInvalidData = ETalkResultInvalidData,
    ProtocolDATAINVALIDT = ETalkResultInvalidData,
    EEepromNotReady = ETalkResultEepromNotReady,
    EUndefined = ETalkResultUndefined,
    EUnsupportedAccess = ETalkResultUnsupportedAccess,
    EWriteOnlyPar = ETalkResultWriteOnlyParameter,
    FAccessModeWriteOnly = ETalkResultWriteOnlyParameter,
    CommRes_NoAnswer = ETalkResultWriteOnlyParameter,
    EReadOnlyPar = ETalkResultReadOnlyParameter,
    EParNotExist = ETalkResultParameterNotExist,
    ExObjectDoesNotExist = ETalkResultParameterNotExist,
    CommResultT_V_OBJECT_NOT_FOUND = ETalkResultParameterNotExist,
    EGeneralParProblem = ETalkResultGeneralParProblem,
    EGeneralIntProblem = ETalkResultGeneralIntProblem,
    ESubIdxNotExist = ETalkResultSubindexNotExist,
    ERangeExceeded = ETalkResultRangeExceeded,
    EValueTooHigh = ETalkResultValueTooHigh,
    CommResultT_V_VAL_TOO_HIGH = ETalkResultValueTooHigh,
    EValueTooLow = ETalkResultValueTooLow,
    CommResultT_V_VAL_TOO_LOW = ETalkResultValueTooLow,
    EProgramRunning = ETalkResultProgramRunning,
    EIbcNotReady = ETalkResultIbcNotReady,
    CommResultT_V_LICENCE_NOT_OK = ETalkResultNoLicense,
    EActiveInterfaceRequired = ETalkResultNoActiveInterface,
    CommResultT_V_NO_ACTIVE_INTERFACE = ETalkResultNoActiveInterface,
    CResultComponentNotConnected = ConnectionLost,
    CommRes_NotAllowed = ConnectionLost,
    CONNECTION_ERROR = ConnectionLost,
    CON_ERR_EX = ConnectionLost,
    CommResultT_I_NO_CHANNEL_ALLOCATED = ConnectionLost,
};

public delegate void CommunicationErrorDelegate(
    ushort index,
    byte subIndex,
    string errorMsg,
    string errorMsgDetail);

/**
* @brief Interface for access to devices
*/
public interface IDeviceCommunicationBase
{
    CommResultT Open();
    CommResultT Close();
    bool IsConnected();

    event CommunicationErrorDelegate CommunicationErrorEvent;

    bool ErrorReported
    {
        get;
        set;
    }

    ushort NumberOfCommandRetries
    {
        get;
        set;
    }

    CommunicationParameterBase GetConnectionConfig();

    bool SetConnectionConfig(CommunicationParameterBase newConfig);

    ReaderWriterLockSlim CurrentDeviceCommunicationLock
    {
        get;
    }
}

/// <summary>
/// Every member is static, so concurrent callers share the single LastErrorMsg.
/// </summary>
public static class TimeOutSocket
{
        /// <summary>
        /// Cleared at the start of each CreateAndConnect call and filled only when that call
        /// throws, so it stays empty after a sanity-check or timeout failure. Being static, it can
        /// be overwritten by a call on another thread before it is read.
        /// </summary>
        public static string LastErrorMsg = string.Empty;
        /// <summary>
        /// get Socket with Timeout
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="clientSocket"></param>
        /// <param name="remoteIpAddress"></param>
        /// <param name="remotePortNr"></param>
        /// <param name="hostIpAddress"></param>
        /// <param name="hostPortNr"></param>
        /// <param name="timeoutMSec"></param>
        /// <returns>true if connection open, false if any error occurred</returns>
        public static bool CreateAndConnect(
            ILogging? logger,
            out Socket? clientSocket,
            IPAddress remoteIpAddress,       
            int remotePortNr,
            IPAddress? hostIpAddress,
            int hostPortNr,
            int timeoutMSec)
        {
            // The order matters: the sanity check makes sure local and remote families agree
            // before CreateSocket picks a family, and the socket must exist before its timeouts
            // are set and BeginConnect is called.
            try
            {
                LastErrorMsg = string.Empty;
                // Assigned before any early return because an out parameter must be set on every
                // path.
                clientSocket = null;
                if (!SanityCheck(logger, remoteIpAddress, hostIpAddress))
                {
                    logger?.LogError("TimeOutSocket.CreateAndConnect: SanityCheck not passed");
                    return false;
                }

                // CreateSocket returns null when it throws or when the remote family is neither
                // IPv4 nor IPv6; the next line then throws and the catch below reports false.
                clientSocket = CreateSocket(logger, remoteIpAddress, hostIpAddress, hostPortNr);
                // One limit governs both the connect wait below and each later blocking send or
                // receive. For example, 2000 allows up to 2 s for the connect and up to 2 s per
                // Send or Receive.
                clientSocket.ReceiveTimeout = timeoutMSec;
                clientSocket.SendTimeout = timeoutMSec;

                // Null for a link-local IPv6 target whose scope ID cannot be found; BeginConnect
                // then throws and the catch returns false.
                var remoteEndpoint = CreateRemoteEndpoint(logger, remoteIpAddress, remotePortNr, hostIpAddress);

                // start async connecting
                var asyncResult = clientSocket.BeginConnect(remoteEndpoint, null, clientSocket);

                // wait remaining time or until connected, whichever comes first
                bool connected = asyncResult.AsyncWaitHandle.WaitOne(timeoutMSec, true);
                
                // WaitOne returns true as soon as the attempt finishes, whether it succeeded or
                // was refused. EndConnect throws on a failed attempt, which the catch turns into
                // false, so a true result means a live connection only once EndConnect has
                // returned.
                if (connected)
                {
                    // connected, finish async connection
                    clientSocket.EndConnect(asyncResult);
                }
                else
                {
                    // On timeout the caller gets false while clientSocket still refers to the
                    // created, unconnected socket.
                    logger?.LogError("TimeOutSocket.CreateAndConnect: BeginConnect not sucessful - No EndConnect executed!!");
                }

                return connected;
            }
                                                            
            catch (Exception ex)
            {
                // Records every argument together with the exception text so a caller can report
                // why the last attempt failed. Unlike the timeout path, clientSocket is reset to
                // null here.
                LastErrorMsg = $"Error with arguments- TargetIp: {remoteIpAddress}, TargetPortNr: {remotePortNr}, HostIp: {hostIpAddress}, HostPortNr: {hostPortNr}, TimeoutMs {timeoutMSec}, Exception:{ex.Message}";
                logger?.LogError("TimeOutSocket.CreateAndConnect: Exception " + LastErrorMsg);
                Console.WriteLine(ex);
                clientSocket = null;
                return false;
            }
        }

        /// <summary>
        /// Only a link-local IPv6 target gets a scope ID, the zone index that tells the stack which
        /// link to use; IPv4 and other IPv6 targets get a plain endpoint. The scope comes from the
        /// given host address, or from the first up interface with a link-local address when
        /// hostAddress is null. An unspecified IPv6 host, or no scope found, yields null.
        /// </summary>
        private static IPEndPoint? CreateRemoteEndpoint(ILogging? logger, IPAddress? remoteAddress, int portNr, IPAddress? hostAddress)
        {
            IPEndPoint? remoteEndPoint = null;
            if (remoteAddress!.IsIPv6LinkLocal)
            {
            long scopeId = -1;
            // The unspecified address :: names no interface, so no scope can be derived from it.
            if (hostAddress != null && hostAddress.Equals(IPAddress.IPv6Any))
                {
                    logger?.LogError($"{nameof(TimeOutSocket)}.CreateRemoteEndpoint: invalid hostIp ({hostAddress}) - no Endpoint created");
                }
                else
                {
                    if (hostAddress == null)
                    {
                    scopeId = GetScopeIdForHostLinkLocal(logger);
                    logger?.LogInfo("TimeOutSocket.CreateRemoteEndpoint: default link local host address is used");
                    }
                    else
                    {
                    scopeId = GetScopeIdForIpV6Address(logger, hostAddress);
                    logger?.LogInfo("TimeOutSocket.CreateRemoteEndpoint: dedicated host address is used");
                    }

                // -1 is the not-found result of both scope helpers; 0 is accepted as a valid
                // scope.
                if (scopeId >= 0)
                    {
                    // Writes the scope onto the caller's remoteAddress object itself, since
                    // IPAddress is a reference type, so the caller sees the change afterwards.
                    remoteAddress.ScopeId = scopeId;
                        remoteEndPoint = new IPEndPoint(remoteAddress, portNr);
                    }
                    else
                    {
                        var hostOut = hostAddress != null ? hostAddress.ToString() : "null";
                        logger?.LogError("TimeOutSocket.CreateRemoteEndpoint: no scope ID found for host address " + hostOut + " - no endpoint created");
                    }
                }
            }
            else
            {
            remoteEndPoint = new IPEndPoint(remoteAddress, portNr);
            }

            return remoteEndPoint;

        }
    /// <summary>
    /// Builds a TCP stream socket of the remote address's family and binds it to a local endpoint
    /// when one can be determined. Otherwise the socket is returned unbound and the OS picks the
    /// local address at connect time. Returns null if the remote family is neither IPv4 nor IPv6,
    /// or if creation or Bind throws, for example because the local endpoint is already in use.
    /// </summary>
    private static Socket? CreateSocket(ILogging? logger, IPAddress? remoteIp, IPAddress? hostIp, int hostPortNr)
    {
        Socket? socket = null;
        try
        {
            if (remoteIp!.AddressFamily == AddressFamily.InterNetwork) // => IPV4
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                if (hostIp != null && !hostIp.Equals(IPAddress.Any))
                {
                    // A hostPortNr of 0 lets the OS pick a free local port.
                    EndPoint hostEndPoint = new IPEndPoint(hostIp, hostPortNr);
                    socket.Bind(hostEndPoint);
                }
                else
                {
                    var ipOut = hostIp != null ? hostIp.ToString() : "null";
                    logger?.LogError("TimeOutSocket.CreateSocket: invalid hostIp (" + ipOut + ") - no Endpoint bound");
                }
            }
            else if (remoteIp!.AddressFamily == AddressFamily.InterNetworkV6) // => IPV6
            {
                socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                // Unlike the IPv4 branch, a null host does not skip binding: the first link-local
                // address on an up interface is used instead, and only :: leaves the socket
                // unbound.
                if (hostIp != null && hostIp.Equals(IPAddress.IPv6Any))
                {
                    logger?.LogError($"{nameof(TimeOutSocket)}.CreateSocket: invalid hostIp ({hostIp}) - no Endpoint bound");
                }
                else
                {
                    long scopeId = -1;

                    IPAddress? ipAddressOut = null;
                if (hostIp == null)
                    {
                        // The scope and the address come from two separate interface scans that
                        // apply the same search rule.
                        scopeId = GetScopeIdForHostLinkLocal(logger);
                    ipAddressOut = GetHostLinkLocalAddress(logger);

                    logger?.LogInfo($"{nameof(TimeOutSocket)}.CreateSocket: found scope ID {scopeId} for default HostLinkLocale address");
                    }
                    else
                    {
                    scopeId = GetScopeIdForIpV6Address(logger, hostIp);
                    ipAddressOut = hostIp;
                    logger?.LogInfo($"{nameof(TimeOutSocket)}.CreateSocket: found scope ID {scopeId} for given host address {hostIp}");
                    }

                // Binds only when both a scope and an address exist. A given IPv6 host address
                // that matches no local interface gets -1 here, and the socket stays unbound.
                if (scopeId >= 0 && ipAddressOut != null)
                    {
                    // When hostIp was passed, this sets the scope on the caller's own object,
                    // since ipAddressOut is that same reference.
                    ipAddressOut.ScopeId = scopeId;
                        EndPoint hostEndPoint = new IPEndPoint(ipAddressOut, hostPortNr);
                        socket.Bind(hostEndPoint);

                    logger?.LogInfo($"{nameof(TimeOutSocket)}.CreateSocket: host ip ({ipAddressOut}) bound to scope ID {scopeId}");
                    }
                    else
                    {
                    var ipOut = ipAddressOut != null ? ipAddressOut.ToString() : "null";
                    logger?.LogError($"{nameof(TimeOutSocket)}.CreateSocket: no scope ID ({scopeId}) found for host address {ipOut}, no endpoint created");
                }
            }
        }
        }
        catch (Exception ex)
        {
            // Any failure, including a Bind that throws, yields null after logging; a socket
            // created before the throw is not returned.
            logger?.LogError("TimeOutSocket.CreateSocket: Exception " + ex.Message);
            socket = null;
        }

    return socket;

    }

    /// <summary>
    /// Rejects a remote family the OS cannot use and a host address of a different family, because
    /// one socket binds and connects within a single family. A null host passes. A null remoteIp
    /// throws here, and CreateAndConnect's catch reports that as false.
    /// </summary>
    private static bool SanityCheck(ILogging? logger, IPAddress? remoteIp, IPAddress? hostIp)
    {
        if ((remoteIp!.AddressFamily == AddressFamily.InterNetworkV6) && (!Socket.OSSupportsIPv6))
        {
            logger?.LogError("TimeOutSocket.SanityCheck: IPV6 not supported on this OS");
            return false;
        }

        if ((remoteIp.AddressFamily == AddressFamily.InterNetwork) && (!Socket.OSSupportsIPv4))
        {
            logger?.LogError("TimeOutSocket.SanityCheck: IPV4 not supported on this OS");
            return false;
        }

        // Compared only when a host is given; a null host leaves the local choice to CreateSocket
        // and CreateRemoteEndpoint.
        if (hostIp != null && (remoteIp.AddressFamily != hostIp.AddressFamily))
        {
            logger?.LogError($"{nameof(TimeOutSocket)}.SanityCheck: AddressFamily of hostIp ({hostIp.AddressFamily}) does not match remoteIp ({remoteIp.AddressFamily})");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Walks interfaces in the order GetAllNetworkInterfaces returns them, skipping any that are
    /// not up. Returns the ScopeId of the first IPv6 link-local unicast address found; -1 means
    /// none was found or the scan threw.
    /// </summary>
    private static long GetScopeIdForHostLinkLocal(ILogging? logger)
    {
        try
        {
            IPAddress? hostLinkLocalIpv6Address = null;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (var iPInfo in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (iPInfo.Address.IsIPv6LinkLocal)
                        {
                            hostLinkLocalIpv6Address = iPInfo.Address;
                            break;
                        }
                    }

                    // Ends the outer scan too, so only the first matching interface counts.
                    if (hostLinkLocalIpv6Address != null)
                    {
                        break;
                    }
                }
                else
                {
                    // Interfaces that are not up are logged at info level and otherwise ignored.
                    logger?.LogInfo("TimeOutSocket.GetScopeIdForHostLinkLocal: NIC " + ni.Name + " is not operational");
                }
            }

            if (hostLinkLocalIpv6Address != null)
            {
                return hostLinkLocalIpv6Address.ScopeId;
            }
            else
            {
                return -1;
            }
        }
        catch (Exception ex)
        {
            logger!.LogError("TimeOutSocket.GetScopeIdForHostLinkLocal: Exception " + ex.Message);
            return -1;
        }
    }

    /// <summary>
    /// Same search as GetScopeIdForHostLinkLocal, but returns the address itself with its ScopeId,
    /// or null when none is found or the scan throws.
    /// </summary>
    private static IPAddress? GetHostLinkLocalAddress(ILogging? logger)
    {
        try
        {
            IPAddress? hostLinkLocalIpv6Address = null;
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (var iPInfo in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (iPInfo.Address.IsIPv6LinkLocal)
                        {
                            hostLinkLocalIpv6Address = iPInfo.Address;
                            break;
                        }
                    }

                    if (hostLinkLocalIpv6Address != null)
                    {
                        break;
                    }
                }
                else
                {
                    logger?.LogInfo("TimeOutSocket.GetHostLinkLocalAddress: NIC " + ni.Name + " is not operational");
                }
            }

            return hostLinkLocalIpv6Address;
        }
        catch (Exception ex)
        {
            logger!.LogError("TimeOutSocket.GetScopeIdForHostLinkLocal: Exception " + ex.Message);
        }

        return null;
    }


    /// <summary>
    /// Finds the local interface address that equals ipAddress once any %scope suffix is removed
    /// from both, and returns that interface address's ScopeId. Unlike the link-local search, this
    /// checks interfaces whatever their status. For example, a passed fe80::1 matches a local
    /// fe80::1%12 and yields 12. Returns -1 for null, for an IPv4 address, or when nothing matches.
    /// </summary>
    private static long GetScopeIdForIpV6Address(ILogging? logger, IPAddress? ipAddress)
    {
        long scopeId = -1;
        try
    {
            if (ipAddress != null)
            {
                // An IPv4 address skips the scan and leaves the result at -1.
                if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    IPAddress? hostIpv6Address = null;
                    foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        foreach (var iPInfo in ni.GetIPProperties().UnicastAddresses)
                        {
                            if (iPInfo.Address.AddressFamily == AddressFamily.InterNetworkV6)
                            {
                                var currentIpAddressNoScope = GetIpAddressWithoutScope(iPInfo.Address);
                                var searchedIpAddressNoScope = GetIpAddressWithoutScope(ipAddress);
                                if (string.Equals(currentIpAddressNoScope, searchedIpAddressNoScope))

                                {
                                    hostIpv6Address = iPInfo.Address;
                                    break;
                                }
                            }
                        }

                        if (hostIpv6Address != null)
                        {
                            break;
                        }
                    }

                    if (hostIpv6Address != null)
                    {
                        // The scope is taken from the matching interface address, not from the
                        // passed address, which may carry none.
                        scopeId = hostIpv6Address.ScopeId;
                    }
                }
            }
            else
            {
                logger?.LogWarning("TimeOutSocket.GetScopeIdForIpV6Address: invalid (null) hostp ip argument passed");
            }
        }
        catch (Exception ex)
        {
            logger!.LogError("TimeOutSocket.GetScopeIdForIpV6Address: Exception " + ex.Message);
        }

        return scopeId;
    }


    /// <summary>
    /// Cuts the text at the first '%', so fe80::1%12 becomes fe80::1, and an address without a
    /// suffix is returned whole. IPAddress text never starts with '%', hence the &gt; 0 test.
    /// </summary>
    private static string GetIpAddressWithoutScope(IPAddress address)
    {
        string addressWithoutScope;

        var ipAddress = address.ToString();

        int foundIndex = ipAddress.IndexOf("%", System.StringComparison.InvariantCulture);
        if (foundIndex > 0)
        {
            addressWithoutScope = ipAddress.Substring(0, foundIndex);
        }
        else
        {
            addressWithoutScope = ipAddress;
        }

        return addressWithoutScope;
    }

}
