/*
 * Manages the one connection to the TopCon device through the G5FactorySystem singleton, with a
 * single reader-writer lock guarding connect, disconnect and state checks. ConnectToTopConDevice
 * takes the write lock and reads the address and port from the Web API settings. It then opens the
 * socket through the private overload and, on success, queues the connected notification and the
 * real-time sync onto the thread pool. Still holding the lock, it announces the HMI settings and
 * the application type whenever a connection exists, whether new or already open.
 * IsConnectedToTopConDevice takes the read lock, so the connect path re-enters the lock while
 * holding the write lock.
 */
using Ch.Ixmeto.Common.Syncronisation;

using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;

using System;
using System.Threading;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices
{
    public class ConnectionManagerDev : TargetConnectionManagerBase
    {
        /// <summary>
        /// Write mode serializes connect and disconnect; read mode covers state checks. Recursion
        /// is enabled because ConnectToTopConDevice calls IsConnectedToTopConDevice while holding
        /// the write lock, and a ReaderWriterLockSlim without recursion support throws on that
        /// re-entry.
        /// </summary>
        private readonly ReaderWriterLockSlim _connectionLock;
        private readonly IHmiSettingsAnnouncer _settingsAnnouncer;
        public IWebApiSettings WebApiSettings { get; }

        /// <summary>
        /// Set to twice the socket timeout, or infinite when no socket timeout is set, so a lock holder blocked in a connect that waits up to
        /// one full socket timeout still releases the lock before a waiter gives up. With
        /// SocketTimeoutMs 3000, waiters wait up to 6000 ms.
        /// </summary>
        public int ConnectionLockTimeout { get; }

        private IRealTimeSynchronizer RtcSyncro { get; }

        /// <summary>
        /// Each access returns the current singleton rather than a cached reference.
        /// </summary>
        private Ixmeto.G5.Api.System.G5FactorySystem TopCon
        {
            get { return Ixmeto.G5.Api.System.G5FactorySystem.Instance; }
        }

        public ConnectionManagerDev(IWebApiSettings settings,
                                    IHmiSettingsAnnouncer settingsAnnouncer,
                                    IRealTimeSynchronizer rtcSyncro)
        {
            WebApiSettings = settings;
            _settingsAnnouncer = settingsAnnouncer;
            // Zero and negative SocketTimeoutMs both count as no timeout here.
            ConnectionLockTimeout = WebApiSettings.SocketTimeoutMs > 0 ? 2 * WebApiSettings.SocketTimeoutMs : Timeout.Infinite;
            _connectionLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            RtcSyncro = rtcSyncro;
        }

        public override bool IsConnectedToTopConDevice()
        {
            try
            {
                // If the guard raises SynchronizationLockException, the outer handler logs it and
                // the method reports not connected.
                using(new ReadGuard(_connectionLock, ConnectionLockTimeout))
                { 
                    if(TopCon != null)
                    {
                        try
                        {
                            // Exceptions from the device API count as disconnected: they are
                            // logged, and the method falls through to false.
                            return TopCon.IsConnected();
                        }
                        catch (Exception exc)
                        {
                            Log.LogError("IsConnectedToTopConDevice caught an exception " + exc.Message);
                        }
                    }
                    else
                    {
                        Log.LogError("IsConnectedToTopConDevice. no valid API Object. return false");
                    }
                    return false;
                } // using read lock   
            }
            catch (System.Threading.SynchronizationLockException exc)
            {
                Log.LogError("ConnectionManagerDev.IsConnectedToTopConDevice() - exception " + exc.Message);
            }
            return false;
        } 

        public override bool ConnectToTopConDevice()
        {
            try
            {
                using (new WriteGuard(_connectionLock, ConnectionLockTimeout))
                {
                    bool ConnectionSuccessful = false;
                    // An existing connection skips the connect attempt but still runs the
                    // announcement step below.
                    if (IsConnectedToTopConDevice())
                    {
                        Log.LogWarning("ConnectionManagerDev - ConnectToTopConDevice: Connection is already established - no action done.");
                        ConnectionSuccessful = true;
                    }
                    else
                    {
                        string ip = string.Empty;
                        int port = 0;
                        // Every module type uses the address from the Web API settings.
                        ip = WebApiSettings.TopConDeviceIp;
                        port = WebApiSettings.TopConDevicePort;
                        Log.LogInfo($"ConnectionManagerDev - ConnectToTopConDevice: use {WebApiSettings.ModuleType} connection settings {ip}, {port}");
                        // An empty IP or a port of zero or less skips the attempt and leaves the
                        // result false.
                        if (!String.IsNullOrEmpty(ip) && port > 0)
                        {
                            ConnectionSuccessful = ConnectToTopConDevice(ip, port, WebApiSettings.HostIp);
                            String connectionResult = ConnectionSuccessful == true ? "SUCCESSFUL" : "FAILED";
                            Log.LogInfo($"ConnectionManagerDev - ConnectToTopConDevice: Connection to the TopCon device with IP {ip}:{port} {connectionResult}");
                            if (ConnectionSuccessful)
                            {
                                Log.LogError($"ConnectionManagerDev - ConnectToTopConDevice: Connection established to the TopCon device with IP {ip}:{port}");
                                // Queued so the notification and the time sync run on pool threads
                                // outside the write lock; their relative order is not fixed.
                                ThreadPool.QueueUserWorkItem(NotifyOnConnectedEvent);
                                ThreadPool.QueueUserWorkItem(SynchronizeRealTime);
                            }
                            else
                            {
                                Log.LogError($"ConnectionManagerDev - ConnectToTopConDevice: Connection to the TopCon device with IP {ip}:{port} failed");
                            }
                        } else
                        {
                            Log.LogError($"ConnectionManagerDev - ConnectToTopConDevice: No WebApiSettings Setting for TopConDeviceIp or TopConDevicePort found");
                        }
                    }

                    // Checked again regardless of which branch ran, so the settings are announced
                    // both after a fresh connect and when the connection already existed.
                    if (IsConnectedToTopConDevice())
                    {
                        bool successHmiSettings = _settingsAnnouncer.AnnounceAllHmiSettingsToDevice();
                        if (!successHmiSettings)
                        {
                            Log.LogError("ConnectionManagerDev - ConnectToTopConDevice: failed to announce HMI settings");
                        }

                        bool success = _settingsAnnouncer.SetApplicationType();
                        if (!success)
                        {
                            Log.LogError($"ConnectionManagerDev: could not set the application type to the .net API");
                        }
                    }

                    // Announcement failures are only logged; the return value reflects only
                    // whether a connection was made or already existed.
                    return ConnectionSuccessful;
                } // using write lock
            }
            catch (System.Threading.SynchronizationLockException exc)
            {
                Log.LogError("ConnectionManagerDev.IsConnectedToTopConDevice() - exception " + exc.Message);
            }
            return false;
        }

        public override bool DisconnectFromTopConDevice()
        {
            bool success = false;
            try
            {
                // The outer catch takes any exception, lock failures included, and turns it into
                // false.
                using (new WriteGuard(_connectionLock, ConnectionLockTimeout))
                {
                    ///Disconnection from the device API
                    success = TopCon.Disconnect();
                }
            }
            catch (Exception exc)
            {
                Log.LogError("Could not disconnect from the TopCon device. Exception: " + exc.Message);
                success = false;
            }
            Log.LogError($"ConnectionManagerDev.Disconnect - success {success}");
            return success;
        }

        /// <summary>
        /// Thread-pool callback whose state argument is unused. Every exception is caught, because
        /// an unhandled exception on a pool thread would end the process.
        /// </summary>
        private void SynchronizeRealTime(Object state)
        {
            try
            {
                bool success = RtcSyncro.SetG5TimeToHmi();
                if (!success)
                {
                    Log.LogError("SynchronizeRealTime: failed operation");
                }
            }
            catch (Exception exc)
            {
                Log.LogError("SynchronizeRealTime: caught exception " + exc.Message);
            }
        }

        /// <summary>
        /// Picks one of four Connect overloads: a positive SocketTimeoutMs adds the timeout, and a
        /// non-empty hostIpAddress adds the host address. Success is judged by IsConnected after
        /// the call, not by Connect itself.
        /// </summary>
        private bool ConnectToTopConDevice(string targetIpAddress, int portNr, string hostIpAddress)
        {
            bool ConnectionSuccessful = false;
            try
            {
                // Convert.ToUInt16 throws OverflowException for ports above 65535, for example
                // 70000, and the catch turns that into false.
                ushort port = Convert.ToUInt16(portNr);
                if (WebApiSettings.SocketTimeoutMs > 0)
                {
                    if (!String.IsNullOrEmpty(hostIpAddress))
                    {
                        TopCon.Connect(targetIpAddress, port, hostIpAddress, 0, WebApiSettings.SocketTimeoutMs);
                    } else
                    {
                        TopCon.Connect(targetIpAddress, port, WebApiSettings.SocketTimeoutMs);
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(hostIpAddress))
                    {
                        TopCon.Connect(targetIpAddress, port, hostIpAddress, 0);
                    } else
                    {
                        TopCon.Connect(targetIpAddress, port);
                    }
                }
                ConnectionSuccessful = TopCon.IsConnected();
            }
            catch (Exception exc)
            {
                Log.LogError($"Could not establish connection to the TopCondevice with IP:{targetIpAddress}. Exception: {exc}");
                ConnectionSuccessful = false;
            }
            return ConnectionSuccessful;
        }
    }
}
