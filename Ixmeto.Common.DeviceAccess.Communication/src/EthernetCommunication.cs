using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Ch.Ixmeto.Common.Syncronisation;
namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// This class handles the target device communication channel.
    /// It hand over all Ethernet target device commands.
    /// </summary>
    /// <inheritdoc cref="TalkComm" />
    public class EthernetCommunication : TalkComm
    {
        private Socket _clientSocket;

        /// <summary>
        /// Constructor of the EthernetCommunication class
        /// </summary>
        public EthernetCommunication()
        {
            var ethConfig = new EthConfig();
            ethConfig.TargetIpAddressString = "0.0.0.0";
            ethConfig.TargetPortNr = 2000;
            // The Ethernet answer timeout default of 1000 ms overrides EthConfig's 100 ms.
            ethConfig.AnswerTimeout = 1000;
            ConfigParameters = ethConfig;
        }
        
        
        /// <summary>
        /// <inheritdoc cref="DeviceCommunication.GetConnectionConfig"/>
        /// </summary>
        /// <returns><inheritdoc cref="DeviceCommunication.GetConnectionConfig"/></returns>
        public override CommunicationParameterBase GetConnectionConfig()
        {
            return ConfigParameters;
        }

        /// <summary>
        /// <inheritdoc cref="DeviceCommunication.SetConnectionConfig"/>
        /// </summary>
        /// <param name="newConfig"><inheritdoc cref="DeviceCommunication.SetConnectionConfig"/></param>
        /// <returns><inheritdoc cref="DeviceCommunication.SetConnectionConfig"/></returns>
        public override bool SetConnectionConfig(CommunicationParameterBase newConfig)
        {
            // The config is only copied when both the current and the new config are EthConfig;
            // otherwise nothing changes and the method returns false.
            if (ConfigParameters is EthConfig currentParams)
            {
                if (newConfig is EthConfig newParams)
                {
                    // Each assignment goes through a setter that throws while currentParams is
                    // locked, and fields copied before the throw stay changed. The new config's
                    // Locked flag is not copied.
                    currentParams.AnswerTimeout = newParams.AnswerTimeout;
                    currentParams.HostIpAddressString = newParams.HostIpAddressString;
                    currentParams.HostPortNr = newParams.HostPortNr;
                    // A target address that does not parse leaves the current target unchanged,
                    // while the host address is cleared instead.
                    currentParams.TargetIpAddressString = newParams.TargetIpAddressString;
                    currentParams.TargetPortNr = newParams.TargetPortNr;
                    currentParams.AbortOnError = newParams.AbortOnError;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method opens the communication to the Thyro target device.
        /// </summary>
        /// <returns>
        /// <see cref="CommResultT.ESuccess" /> on success.
        /// </returns>
        /// <inheritdoc />
        public override CommResultT Open()
        {
            // The error code starts as a failure value, so any path that does not reach success
            // returns an error.
            var errCode = CommResultT.ERs232TalkErrRs232;
            // lock the complete method
            try
            {
                // The guard waits at most CommLockTimeoutTotal, the value from the previous open,
                // for the write lock. Open can throw from here, and that exception is logged and
                // rethrown by the outer catch.
                using (new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    try
                    {
                        // If the config is not an EthConfig, no socket is attempted and the
                        // initial error code is returned.
                        if (ConfigParameters is EthConfig ethConfig)
                        {
                            //Close socket if needed
                            errCode = CloseAndDisposeClientSocket();
                            // New socket creation (will set _clientSocket reference when successful)
                            if (TimeOutSocket.CreateAndConnect(
                                Logger,
                                out _clientSocket,
                                ethConfig.TargetIpAddress,
                                ethConfig.TargetPortNr,
                                ethConfig.HostIpAddress,
                                ethConfig.HostPortNr,
                                ethConfig.AnswerTimeout))
                            {
                                // Success needs both a true result from CreateAndConnect and a
                                // socket that is not null.
                                if (_clientSocket != null)
                                {
                                    //set the CommLockTimeoutTotal value to "timeout value from ethernet config + fix ms"
                                    CommLockTimeoutTotal = CommLockTimeoutBase + ethConfig.AnswerTimeout;
                                    // A new connection starts with a clean protocol state, so an
                                    // out-of-sync flag from an earlier link is cleared.
                                    ProtocolOutOfSyncError = false;
                                    errCode = CommResultT.ESuccess;
                                    Logger?.LogInfo("Open (Eth) success - socked created and connected");
                                }
                            }
                            else
                            {
                                errCode = CommResultT.ERs232TalkErrTalkResult;
                                Logger?.LogError("Open (Eth) failed: " + TimeOutSocket.LastErrorMsg);
                                // A failed connect can still leave a socket behind, so the
                                // reference is cleaned up here and the code does not keep a
                                // half-open socket.
                                CloseAndDisposeClientSocket();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions inside the guarded block are logged but not rethrown; Open
                        // then returns whatever errCode held at that point.
                        if (e is System.Net.Sockets.SocketException exception)
                        {
                            // do not handle - error from IsConnected() - errors are OK...
                            var code = exception.ErrorCode;

                            Logger?.LogError($"Open (Eth) caught SocketException with ErrorCode ({code}): {e}");
                        }
                        else
                        {
                            // NOK
                            Logger?.LogError($"Open (Eth) caught exception: {e}");
                        }
                    }

                    return errCode;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError($"Open (Eth) caught exception: {e.Message}");
                throw;
            }
        }

        /// <summary>
        /// This method closes the communication to the Thyro target device.
        /// </summary>
        /// <returns>
        /// <see cref="CommResultT.ESuccess" /> on success.
        /// </returns>
        public override CommResultT Close()
        {
            try
            {
                var errCode = CommResultT.ERs232TalkErrRs232;

                // lock the complete method
                using (new WriteGuard(CommLock, CommLockTimeoutTotal))
                {
                    try
                    {
                        // The config is unlocked before the socket is closed, so the settings can
                        // be edited again even if closing fails.
                        ConfigParameters.Locked = false;

                        //Eth section close
                        errCode = CloseAndDisposeClientSocket();
                        Logger?.LogInfo($"Eth Socket Closed: ");
                    }
                    catch (Exception e)
                    {
                        Logger?.LogError($"Eth Close Exception: {e}");
                        errCode = CommResultT.EGeneralError;
                    }
                }

                return errCode;
            }
            catch (Exception e)
            {
                Logger?.LogError($"{nameof(EthernetCommunication)}.Close: caught and rethrow Exception {e}");
                throw;
            }
        }

        /// <summary>
        /// Testable if the device is disconnected.
        /// </summary>
        /// <returns>
        /// true if the device is already disconnected,
        /// false otherwise.
        /// </returns>
        public override bool IsConnected()
        {
            try
            {
                // IsConnected takes a read lock. Because Open and Close hold the write lock,
                // IsConnected waits for them up to CommLockTimeoutTotal.
                using (new ReadGuard(CommLock, CommLockTimeoutTotal))
                {
                    if (_clientSocket != null)
                    {
                        Logger?.LogInfo($"{nameof(EthernetCommunication)}.IsConnected: return socket connection status {_clientSocket.Connected}");
                        // Socket.Connected reflects the state of the last I/O operation, so a peer
                        // that dropped the connection may still show as true until the next send
                        // or receive fails.
                        return _clientSocket.Connected;
                    }

                    Logger?.LogInfo($"{nameof(EthernetCommunication)}.IsConnected: no valid socket - return false");
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError($"{nameof(EthernetCommunication)}.IsConnected: caught and rethrow Exception {e}");
                throw;
            }
        }

        /// <summary>
        /// Reads an answer byte in the talk protocoll
        /// </summary>
        /// <param name="readByte">Out reference</param>
        /// <returns>read byte</returns>
        internal override bool ReadByte(out byte readByte)
        {
            var success = true;
            readByte = 0;

            try
            {
                // When there is no connected socket, the method returns false without reading and
                // leaves readByte at 0.
                if (IsConnected())
                {
                    var resultBuffer = new byte[32];

                    // Only one byte is requested. A receive that returns zero, which means the
                    // peer has shut down, is logged and the method reports failure, with
                    // readByte left at 0.
                    if (_clientSocket.Receive(resultBuffer, 0, 1, SocketFlags.None) <= 0)
                    {
                        Logger?.LogWarning("Rs232 ReadByte failed (read less than 0 bytes)");
                        success = false;
                    }
                    readByte = resultBuffer[0];
                }
                else
                { 
                    // do not handle (= ignore) - error from IsConnected() - possibly a transient error, so just retry Open() in the caller...
                    Logger?.LogInfo("Socket ReadByte skipped (not connected)");
                    success = false;
                }
            }
            catch (SocketException e)
            {
                Logger?.LogError($"Socket ReadByte Exception: {e}");
                success = false;
            }
            catch (Exception e)
            {
                Logger?.LogError($"Socket ReadByte Exception: {e}");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// SetAdditionalAnswerTimeout is used in the e.g. flashing process of the hex-file
        /// </summary>
        /// <param name="addAnswerTimeout">added serial port read time in ms</param>
        /// <returns>true on success</returns>
        protected override bool SetAddAnswerTimeout(int addAnswerTimeout)
        {
            var success = true;
            try
            {
                // Negative extra timeouts are ignored, and the socket keeps its current timeouts.
                if (addAnswerTimeout >= 0)
                {
                    if (ConfigParameters is EthConfig ethConfig)
                    {
                        // For example, an answer timeout of 1000 ms and an extra 5000 ms give a
                        // receive timeout of 6000 ms. The send timeout stays at the plain answer
                        // timeout.
                        _clientSocket.ReceiveTimeout = ethConfig.AnswerTimeout + addAnswerTimeout;
                        _clientSocket.SendTimeout = ethConfig.AnswerTimeout;
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.LogError($"SetAddAnswerTimeout Exception: {e}");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Btes list is needed in the TALK2 protocoll
        /// </summary>
        /// <param name="txBuffer">The buffer to be sent out</param>
        /// <returns>True on success</returns>
        protected override bool SendTxBuffer(List<byte> txBuffer)
        {
            var success = true;
            try
            {
                // When the socket is not connected, nothing is sent but the method still returns
                // true.
                if (IsConnected())
                {
                    _clientSocket.Send(txBuffer.ToArray(), 0, txBuffer.Count, SocketFlags.None, out SocketError socketErr);
                    // The overload with an out SocketError reports failures through socketErr
                    // instead of throwing SocketException.
                    if (socketErr != SocketError.Success)
                    {
                        Logger?.LogError("Socket Send Error "+ socketErr.ToString());
                        success = false;
                    }
                }
            }
            catch (SocketException e)
            {
                Logger?.LogError($"Socket Send Exception: {e}");
                success = false;
            }
            catch (Exception e)
            {
                Logger?.LogError($"Socket Send Exception {e}");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Closes the client socket and disposes it properly.
        /// Also calls the base classe' (<see cref="TalkComm"/>) close method
        /// leading to the retrieval of the <see cref="CommResultT"/>.<br />
        /// </summary>
        /// <returns>The return value of the base classe' (<see cref="TalkComm"/>) close method.</returns>
        private CommResultT CloseAndDisposeClientSocket()
        {
            // With no socket present, only the base close is skipped and success is returned at
            // once.
            if (_clientSocket == null)
            {
                Logger?.LogInfo($"{nameof(EthernetCommunication)}.CloseAndDisposeClientSocket: Socket already null");
                return CommResultT.ESuccess;
            }
            
            try
            {
                Logger?.LogInfo($"{nameof(EthernetCommunication)}.CloseAndDisposeClientSocket: Shutdown socket");
                // Shutdown before Close lets pending data flush in both directions.
                _clientSocket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException se)
            {
                Logger?.LogError($"{nameof(EthernetCommunication)}.CloseAndDisposeClientSocket: Shutdown caused exception {se.Message}");
                // ignore if cannot be closed nicely (e.g. closed by other end)
            }
            catch (Exception e)
            {
                Logger?.LogError($"{nameof(EthernetCommunication)}.CloseAndDisposeClientSocket: Shutdown get and retrown exception {e}");
                // Exceptions other than SocketException are rethrown. The finally block still
                // closes the socket and clears the reference first.
                throw;
            }
            finally
            {
                // Close and setting the reference to null always run, so no later call uses a
                // disposed socket.
                _clientSocket.Close();
                _clientSocket = null;
            }

            // The base close runs only after the socket is gone, and its result becomes this
            // method's result.
            return base.Close();
        }
    }
}
