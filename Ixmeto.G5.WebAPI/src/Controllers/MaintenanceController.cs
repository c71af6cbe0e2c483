/*
 * Exposes HTTP maintenance endpoints for the device: network diagnostics, production-test helpers,
 * typed value reads from the target, firmware update, reboot and support-file download. Most work
 * is handed to injected services: the maintenance worker does CPU load, file verification, update,
 * reboot scheduling and support-file generation, and the system value broker carries the
 * firmware-update flag, progress and info text. The firmware update and reboot endpoints share
 * StopValueBrokers, which resolves each value broker from the service provider and stops it before
 * a reboot is scheduled. The firmware update first records which background tasks and connection
 * were active so it can restore them on any failure path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using NSwag.Annotations;
using Ixmeto.Common.Logging;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Helper;
using Ixmeto.G5.WebAPI.Helper.Logging;
using Ixmeto.G5.WebAPI.WindowsDesktopHelper;
using Microsoft.AspNetCore.StaticFiles;

namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// The rest controller which holds all REST calls concerning maintenance data exchange.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [Produces("application/json")]
    public class MaintenanceController : IxmetoControllerBase
    {
        #region private vars
        /// <summary>
        /// Worker for the actions that change the device: CPU load, firmware file verification and
        /// update, reboot delay and scheduling, and support-file generation.
        /// </summary>
        private readonly IMaintenanceWorker _maintenanceWorker;
        /// <summary>
        /// Network monitoring task. DoUpdateFwFile stops it during an update and restarts it only
        /// if it was active before.
        /// </summary>
        private readonly INetworkMonitoring _networkMonitorer;
        /// <summary>
        /// Periodic settings announcer. It is paused and restored the same way as the network
        /// monitor.
        /// </summary>
        private readonly IPeriodicSettingsAnnouncer _settingsAnnouncer;
        /// <summary>
        /// Holds the firmware-update state (ongoing flag, progress, info text) that DoUpdateFwFile
        /// writes and GetFwUpdateProgress reads.
        /// </summary>
        private readonly ISystemValueBroker _systemValueBroker;
        /// <summary>
        /// Source of the typed reads under DataExchange. The read endpoints use "?." on it, so a
        /// missing instance yields a null argument instead of an exception.
        /// </summary>
        private readonly ITopConDataExchange _dataExchange;
        /// <summary>
        /// Used only by StopValueBrokers, which looks up each broker here by interface type.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public MaintenanceController(ISystemValueBroker systemValueBroker, IMaintenanceWorker maintWorker, ISystemValueBroker sysValueBroker, ITargetConnectionManager connMgr, INetworkMonitoring networkMonitorer, IPeriodicSettingsAnnouncer announcer, ITopConDataExchange dataEx, IServiceProvider serviceProvider)
            :base(connMgr, sysValueBroker, null)
        {
            // Name handed to the base class for this controller.
            ControllerName = "MaintenanceController";
            // Every endpoint below writes to this logger, which is named "Maintenance".
            Log = new LoggingProvider().GetLogger("Maintenance");

            // The constructor takes two ISystemValueBroker parameters. The first is stored here
            // for the firmware-update state, and the second (sysValueBroker) goes to the base
            // constructor.
            _maintenanceWorker = maintWorker;
            _networkMonitorer = networkMonitorer;
            _settingsAnnouncer = announcer;
            _systemValueBroker = systemValueBroker;
            _dataExchange = dataEx;
            _serviceProvider = serviceProvider;
            // Logged on each construction, which happens once per request when the framework
            // creates the controller per request.
            Log.LogInfo("ctor");
        }

        /// <summary>
        /// This method is used to list the ip addresses.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowOwnIPAddresses")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("listts all own ip addresses.")]
        public IActionResult ShowOwnIPAddresses()
        {
            Log.LogDebug("ShowOwnIPAddresses : ");
            // Host-wide IP properties. The addresses come from all local interfaces, not only the
            // one that received this request.
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            UnicastIPAddressInformationCollection uniCast = properties.GetUnicastAddresses();
            StringBuilder sb = new StringBuilder();
            foreach (UnicastIPAddressInformation uni in uniCast)
            {
                // Only the address is written. Prefix length and interface name are not included.
                sb.Append($"{uni.Address}, ");
            }
            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used to list the ip addresses.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowActiveTcpConnections")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Lists all established tcp connections.")]
        public IActionResult ShowActiveTcpConnections()
        {
            // Returns the remote address of every active TCP connection in the same "a, b, "
            // format. An address appears once per connection, so repeats are possible.
            Log.LogDebug("ShowActiveTcpConnections : ");
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpInfos = properties.GetActiveTcpConnections();
            StringBuilder sb = new StringBuilder();
            foreach (TcpConnectionInformation tcp in tcpInfos)
            {
                // Only the remote side is reported. Local endpoints and connection states are left
                // out.
                sb.Append($"{tcp.RemoteEndPoint.Address}, ");
            }
            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used to list the ip addresses.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowAllListeners")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Lists all endpoints that listen for a tcp connection.")]
        public IActionResult ShowAllListeners()
        {
            // Lists the local addresses that accept TCP connections. Ports are left out, so
            // listeners on one address with several ports show that address repeatedly.
            Log.LogDebug("ShowAllListeners : ");
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] listeners = properties.GetActiveTcpListeners();
            StringBuilder sb = new StringBuilder();
            foreach (IPEndPoint lt in listeners)
            {
                sb.Append($"{lt.Address}, ");
            }
            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used to list the ip addresses.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowIPV6LinkLocaleTcpConnections")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns a UInt16 value specified by it's parameters.")]
        public IActionResult ShowIPV6LinkLocaleTcpConnections()
        {
            // Like ShowActiveTcpConnections, but keeps only remote addresses that are IPv6
            // link-local.
            Log.LogDebug("ShowIPV6LinkLocaleTcpConnections : ");
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            TcpConnectionInformation[] tcpInfos = properties.GetActiveTcpConnections();
            StringBuilder sb = new StringBuilder();
            foreach (TcpConnectionInformation tcp in tcpInfos)
            {
                // The family check comes first, so IPv4 endpoints are skipped before
                // IsIPv6LinkLocal is consulted.
                if (tcp.RemoteEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // IsIPv6LinkLocal is true for the fe80::/10 range, so an address like fe80::1
                    // is kept and a global IPv6 address is dropped.
                    if (tcp.RemoteEndPoint.Address.IsIPv6LinkLocal)
                    {
                        sb.Append($"{tcp.RemoteEndPoint.Address}, ");
                    }
                }
            }
            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used to list the ip addresses.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowIPV6LinkLocaleListeners")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns a UInt16 value specified by it's parameters.")]
        public IActionResult ShowIPV6LinkLocaleListeners()
        {
            // Keeps only listening endpoints whose address is IPv6 link-local, using the same
            // two-step filter as the connection variant.
            Log.LogDebug("ShowIPV6LinkLocaleListeners : ");
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] listeners = properties.GetActiveTcpListeners();
            StringBuilder sb = new StringBuilder();
            foreach (IPEndPoint lt in listeners)
            {
                // An IPv4 listener fails this test and is never appended.
                if (lt.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    if (lt.Address.IsIPv6LinkLocal)
                    {
                        sb.Append($"{lt.Address}, ");
                    }
                }
            }
            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used to list the ip statistics.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/Network/ShowIPV6Stats")]
        [OpenApiIgnore] 
        [SwaggerResponse(typeof(String))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<string>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns a UInt16 value specified by it's parameters.")]
        public IActionResult ShowIPV6Stats()
        {
            // Builds a text report of host-wide IP statistics read from the operating system at
            // call time.
            Log.LogDebug("ShowIPV6Stats : ");
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            // The figures come from GetIPv4GlobalStatistics.
            IPGlobalStatistics ipstat = properties.GetIPv4GlobalStatistics();
            StringBuilder sb = new StringBuilder();
            // Append adds no separator, so the labeled fields follow each other in one continuous
            // string.
            sb.Append($"  Forwarding enabled ...................... : {ipstat.ForwardingEnabled}");
            sb.Append($"  Interfaces .............................. : {ipstat.NumberOfInterfaces}");
            sb.Append($"  IP addresses ............................ : {ipstat.NumberOfIPAddresses}");
            sb.Append($"  Routes .................................. : {ipstat.NumberOfRoutes}");
            sb.Append($"  Default TTL ............................. : {ipstat.DefaultTtl}");
            sb.Append("");
            // Section labels are plain literals. The empty Append calls around them add nothing to
            // the text.
            sb.Append("  Inbound Packet Data:");
            // The packet counters are cumulative since the network stack started, not per
            // interval. Two calls have to be subtracted to get a rate.
            sb.Append($"      Received ............................ : {ipstat.ReceivedPackets}");
            sb.Append($"      Forwarded ........................... : {ipstat.ReceivedPacketsForwarded}");
            sb.Append($"      Delivered ........................... : {ipstat.ReceivedPacketsDelivered}");
            sb.Append($"      Discarded ........................... : {ipstat.ReceivedPacketsDiscarded}");
            sb.Append($"      Header Errors ....................... : {ipstat.ReceivedPacketsWithHeadersErrors}");
            sb.Append($"      Address Errors ...................... : {ipstat.ReceivedPacketsWithAddressErrors}");
            sb.Append($"      Unknown Protocol Errors ............. : {ipstat.ReceivedPacketsWithUnknownProtocol}");
            sb.Append("");
            sb.Append("  Outbound Packet Data:");
            sb.Append($"      Requested ........................... : {ipstat.OutputPacketRequests}");
            sb.Append($"      Discarded ........................... : {ipstat.OutputPacketsDiscarded}");
            sb.Append($"      No Routing Discards ................. : {ipstat.OutputPacketsWithNoRoute}");
            sb.Append($"      Routing Entry Discards .............. : {ipstat.OutputPacketRoutingDiscards}");
            sb.Append("");
            sb.Append("  Reassembly Data:");
            // PacketReassemblyTimeout is a configured limit, while the other reassembly and
            // fragmentation entries are counters.
            sb.Append($"      Reassembly Timeout .................. : {ipstat.PacketReassemblyTimeout}");
            sb.Append($"      Reassemblies Required ............... : {ipstat.PacketReassembliesRequired}");
            sb.Append($"      Packets Reassembled ................. : {ipstat.PacketsReassembled}");
            sb.Append($"      Packets Fragmented .................. : {ipstat.PacketsFragmented}");
            sb.Append($"      Fragment Failures ................... : {ipstat.PacketFragmentFailures}");
            sb.Append("");

            return Ok(sb.ToString());
        }

        /// <summary>
        /// This method is used in the creation of the production test.
        /// It stops the connection manager.
        /// </summary>
        /// <returns></returns>
        [HttpPut("Test/StopConnectionManager")]
        [OpenApiIgnore] 
        [ProducesResponseType(typeof(IActionResult), 200)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Executes the connman stop command" +
         "WARNING: this command crashes the entire system and the connection gets lost.")]
        public IActionResult TestStopConnman()
        {
            // Production-test endpoint. The endpoint description warns that stopping the
            // connection manager drops the connection to the device.
            Log.LogDebug("StopConnectionManager");
            try
            {
                // Responds 200 once the call returns, whatever its boolean result.
                // StopConnectionManager catches and logs its own failures, so the 500 below is
                // reached only if something outside it throws.
                StopConnectionManager();
                return Ok();
            }
            catch (Exception ex)
            {
                Log.LogError($"StopConnectionManager: Exception {ex}.");
            }
            // Reached only from the catch block above.
            return StatusCode(500);
        }

        /// <summary>
        /// This method is used in the creation of the production test.
        /// </summary>
        /// <returns></returns>
        [HttpPut("Test/GenerateCpuLoad/{loadPercent}")]
        [OpenApiIgnore] 
        [ProducesResponseType(typeof(IActionResult), 200)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Generates high cpu load")]
        public IActionResult GenerateCpuLoad([Description("cpu load in percent")] uint loadPercent)
        {
            // Production-test endpoint. loadPercent comes from the route segment and is handed
            // unchanged to the worker.
            Log.LogDebug("GenerateCpuLoad");
            try
            {
                // Success depends on the worker's boolean. A false result falls through to the 500
                // below, just like an exception.
                if (_maintenanceWorker.GenerateCpuLoad(loadPercent))
                {
                    return Ok();
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"GenerateCpuLoad: Exception {ex}.");
            }
            // Covers both a worker returning false and an exception.
            return StatusCode(500);
        }

        /// <summary>
        /// This method is used in the creation of the production test.
        /// </summary>
        /// <returns></returns>
        [HttpPost("Test/UploadFile")]
        [RequestSizeLimit(1024 * 1024 * 400)]
        [OpenApiIgnore]
        [Description("Upload a file to generate high traffic on the ethernet module.")]
        public IActionResult UploadFile(IFormFile file)
        {
            // Reports the received length and does not store the content. The request size limit
            // above is 1024 * 1024 * 400 = 419,430,400 bytes.
            return Ok($"Transferred: {file.Length}");
        }

        /// <summary>
        /// Stop the connectionmanager process with shell command
        /// </summary>
        /// <returns></returns>
        private bool StopConnectionManager()
        {
            // Stays false unless the process both starts and exits within the wait time.
            bool retVal = false;
            try
            {
                // Runs the init script at /etc/init.d/connman with the argument "stop".
                string args = "stop";
                ProcessStartInfo psi = new ProcessStartInfo("/etc/init.d/connman", args);
                // UseShellExecute must be false so that standard output can be redirected.
                psi.UseShellExecute = false;
                // The output is redirected but never read here.
                psi.RedirectStandardOutput = true;
                Process stopWifiPrc = new Process();
                stopWifiPrc.StartInfo = psi;
                // Start returns false when no new process was started. That case is logged and the
                // result stays false.
                if (stopWifiPrc.Start())
                {
                    // Waits at most 1000 ms. A script still running after that counts as a
                    // failure, though the process is not killed.
                    bool normalEnded = stopWifiPrc.WaitForExit(1000);
                    if (normalEnded)
                    {
                        Log.LogInfo("Stopping of connectionmanager done");
                        retVal = true;
                    }
                    else
                    {
                        Log.LogError("Stopping of connection manager failed: wait time exceeded.");
                        retVal = false;
                    }
                }
                else
                {
                    Log.LogError("StopConnectionManager: could not create process.");
                }
            }
            catch (Exception ex)
            {
                // An exception, for example when the script path does not exist, is logged and
                // swallowed, and the method returns false.
                Log.LogError($"StopConnectionManager: Exception {ex}.");
            }
            return retVal;
        }


        /// <summary>
        /// Get the status of rauc to test the stopping of rauc
        /// </summary>
        /// <returns></returns>
        [HttpGet("Test/GetRaucStatus")]
        [OpenApiIgnore] 
        [ProducesResponseType(typeof(RestResponseObject<bool>), 200)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns the status of Rauc.")]
        public IActionResult TestGetRaucStatus()
        {
            // Production-test endpoint. It runs "rauc status" and writes its output to the log
            // only. The HTTP response carries no body.
            Log.LogDebug("GET TestGetRaucStatus");
            // Also writes a marker line to the process console.
            Console.WriteLine("Rauc Test called");
            try
            {
                // Uses an absolute path, so no PATH lookup is done.
                ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/rauc", "status");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                // Process.Start with a ProcessStartInfo can return null. That case is handled in
                // the else branch below.
                Process prc = Process.Start(psi);
                if (prc != null)
                {
                    // Allows up to 5000 ms for the command. After a timeout the output is not read
                    // and the request ends with 500.
                    bool callEnded = prc.WaitForExit(5000);
                    if (callEnded)
                    {
                        StringBuilder sb = new StringBuilder();
                        // Reads the redirected output line by line after the process has exited.
                        while (!prc.StandardOutput.EndOfStream)
                        {
                            string line = prc.StandardOutput.ReadLine();
                            // Lines are joined without separators, so two lines "a" and "b" are
                            // logged as "ab".
                            sb.Append(line);
                        }
                        Log.LogInfo("TestGetRaucStatus: " + sb.ToString());
                        return Ok();
                    }

                    // Reached after a timeout. The code then falls through to the 500 at the end
                    // of the method.
                    Log.LogError("TestGetRaucStatus: wait time exceeded.");
                }
                else
                {
                    Log.LogError("TestGetRaucStatus: could not create process.");
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"TestGetRaucStatus: Exception {ex}.");
            }
            // Common failure result for a timeout, a null process and an exception.
            return StatusCode(500);
        }


        /// <summary>
        /// Sends a ping to the specified ip address.
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        [HttpGet("Test/Ping/{ip}")]
        [ProducesResponseType(typeof(RestResponseObject<bool>), 200)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(bool), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Ip not accessible.")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Pings the specified IP address.")]
        public IActionResult TestPingIp(string ip)
        {
            // Unlike the other test endpoints, this one has no OpenApiIgnore attribute, so it
            // appears in the generated API description.
            Log.LogDebug("GET TestPingIp");
            try
            {
                // IPAddress.Parse throws FormatException for text such as "abc". The catch below
                // turns that into a 500 carrying the exception message.
                var address = IPAddress.Parse(ip);
                // The ASCII bytes of a fixed text serve as the echo payload.
                var buffer = Encoding.ASCII.GetBytes("HelloFromRest");
                var ping = new Ping();
                // DontFragment asks the network not to split the packet. Because the payload is
                // small, this normally has no effect.
                var options = new PingOptions() { DontFragment = true };
                // A synchronous ping with a 2000 ms timeout, so the request thread can block for
                // up to two seconds.
                var reply = ping.Send(address, 2000, buffer, options);
                // Only IPStatus.Success counts as reachable. Any other status, such as TimedOut or
                // DestinationHostUnreachable, leads to the 504 below.
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    return Ok($"ping to ip {address} successful");
                }

                // The body says "timed out", but it also carries the actual status, which may be
                // something other than a timeout.
                return StatusCode(504, $"ping to ip {address} timed out (2000ms). StatusCode: {reply?.Status}");
            }
            catch (Exception ex)
            {
                Log.LogError($"TestPingIp: Exception {ex}.");
                // The ?? "" guarantees a non-null body string.
                return StatusCode(500, ex.Message ?? "");
            }
        }

        /// <summary>
        /// Read a UInt16 data object from the target.
        /// </summary>
        [HttpGet("DataExchange/UInt16Value")]
        [SwaggerResponse(typeof(ushort))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<ushort>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns a UInt16 value specified by it's parameters.")]
        public IActionResult ReadUInt16Value(
            [Description("G5 device id")] ushort deviceId,
            [Description("G5 board id")] ushort boardId,
            [Description("Index of the group to read")] uint objectGroupIndex,
            [Description("Index of the object to read")] uint objectIndex)
        {
            // The four index parameters are bound from the query string and passed unchanged to
            // the data-exchange service.
            Log.LogDebug("ReadUInt16Value : ");
            // With no data-exchange service the argument is null. The response is then decided by
            // the base class's ReturnValueIfConnected.
            return ReturnValueIfConnected(_dataExchange?.ReadUInt16Value(deviceId, boardId, objectGroupIndex, objectIndex));
        }

        /// <summary>
        /// Read a Int16 data object from the target.
        /// </summary>
        [HttpGet("DataExchange/Int16Value")]
        [SwaggerResponse(typeof(short))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<short>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns a UInt16 value specified by it's parameters.")]
        public IActionResult ReadInt16Value(
            [Description("G5 device id")] ushort deviceId,
            [Description("G5 board id")] ushort boardId,
            [Description("Index of the group to read")] uint objectGroupIndex,
            [Description("Index of the object to read")] uint objectIndex)
        {
            Log.LogDebug("ReadInt16Value : ");
            // The "?? ((bool, int)?)null" gives the argument the type of a nullable (bool, int)
            // tuple, so the 16-bit signed read is handed on as that tuple type and is null when no
            // service is present.
            return ReturnValueIfConnected(_dataExchange?.ReadInt16Value(deviceId, boardId, objectGroupIndex, objectIndex) ?? ((bool, int)?)null);
        }

        /// <summary>
        /// Read a Uint32 data object from the target.
        /// </summary>
        [HttpGet("DataExchange/UInt32Value")]
        [SwaggerResponse(typeof(uint))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<uint>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns a Uint32 value specified by it's parameters.")]
        public IActionResult ReadUInt32Value(
            [Description("G5 device id")] ushort deviceId,
            [Description("G5 board id")] ushort boardId,
            [Description("Index of the group to read")] uint objectGroupIndex,
            [Description("Index of the object to read")] uint objectIndex)
        {
            Log.LogDebug("ReadUInt32Value : ");
            // Same pattern as the UInt16 read, applied to a 32-bit unsigned object.
            return ReturnValueIfConnected(_dataExchange?.ReadUInt32Value(deviceId, boardId, objectGroupIndex, objectIndex));
        }

        /// <summary>
        /// Read a Int32 data object from the target.
        /// </summary>
        [HttpGet("DataExchange/Int32Value")]
        [SwaggerResponse(typeof(int))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns a UInt32 value specified by it's parameters.")]
        public IActionResult ReadInt32Value(
            [Description("G5 device id")] ushort deviceId,
            [Description("G5 board id")] ushort boardId,
            [Description("Index of the group to read")] uint objectGroupIndex,
            [Description("Index of the object to read")] uint objectIndex)
        {
            Log.LogDebug("ReadInt32Value : ");
            // Same pattern, applied to a signed 32-bit object.
            return ReturnValueIfConnected(_dataExchange?.ReadInt32Value(deviceId, boardId, objectGroupIndex, objectIndex));
        }

        /// <summary>
        /// Read a float data object from the target.
        /// </summary>
        [HttpGet("DataExchange/SingleValue")]
        [SwaggerResponse(typeof(float))]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<float>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [Description("Returns a float value specified by it's parameters.")]
        public IActionResult ReadSingleValue(
            [Description("G5 device id")] ushort deviceId,
            [Description("G5 board id")] ushort boardId,
            [Description("Index of the group to read")] uint objectGroupIndex,
            [Description("Index of the object to read")] uint objectIndex)
        {
            Log.LogDebug("ReadSingleValue : ");
            // Same pattern, applied to a single-precision float object.
            return ReturnValueIfConnected(_dataExchange?.ReadSingleValue(deviceId, boardId, objectGroupIndex, objectIndex));
        }
                
        /// <summary>
        /// Gets the LogLevel of this module.
        /// </summary>
        /// <returns></returns>
        [HttpGet("Logging/Control")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<HmiLogLevel.HmiLogLevelValue>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [Description("Returns the LogLevel for this logger.")]
        public IActionResult GetControlLogLevel()
        {
            Log.LogDebug("GetControlLogLevel : ");
            return Ok();
        }

        /// <summary>
        /// Write a new LogLevel for this module.
        /// </summary>
        [HttpPut("Logging/Control")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(IActionResult), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Connection error. No connection to the G5 device.")]
        [SwaggerResponse(HttpStatusCode.BadGateway, typeof(IActionResult), Description = "Operation on the G5 device failed.")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "The passed value exceeds the valid range")]
        [Description("Set a new LogLevel for this path.")]
        public IActionResult SetControlLogLevel(
            [Description("log level to set")] HmiLogLevel.HmiLogLevelValue level)
        {
            Log.LogDebug("WriteUint16Value :");
            return Ok();
        }

        /// <summary>
        /// Upload a fw file and starts the update and signals success.
        /// </summary>
        [HttpPost("UpdateFirmware")]
        [RequestSizeLimit(1024 * 1024 * 400)]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Upload the new Firmware file and perform the update. \nAfter the Update a reboot is executed automatically.")]
        public IActionResult DoUpdateFwFile(IFormFile file)
        {
            // The current state is captured before anything is stopped, so every exit path can
            // restore exactly the tasks and connection that were active.
            bool bNetMon = _networkMonitorer.IsTaskActive();
            bool bSettingsAnnouncer = _settingsAnnouncer.IsTaskActive();
            // Records whether a device connection exists now. The shared cleanup below reconnects
            // only in that case.
            bool isConnected = ConnectionManager.IsConnectedToTopConDevice();
            string errorStr = "";

            try
            {
                // Both background tasks are stopped before the file is handled. The failure paths
                // restart only those that were active.
                _networkMonitorer.Stop();
                _settingsAnnouncer.Stop();

                // Sets the ongoing flag and the 50 progress mark before the file is examined, so
                // GetFwUpdateProgress reports 50 while the file is written and verified.
                _systemValueBroker.SetIsFwUpdateOngoing(true);
                _systemValueBroker.SetFwUpdateProgress(50);
                _systemValueBroker.SetFwUpdateInfo("file upload finished");

                long size = file.Length;
                Log.LogInfo("DoUploadFwFile");
                // A zero-length upload takes the else branch. That branch undoes the flag and
                // tasks itself and returns 400.
                if (size > 0)
                {
                    // Path.GetFileName removes any directory part of the client's name, so
                    // "x/fw.raucb" is written as temp-path + "fw.raucb". FileMode.Create
                    // overwrites an existing file of that name.
                    string firmwareFileName = Path.GetTempPath() + Path.GetFileName(file.FileName);
                    Log.LogInfo("DoUploadFwFile upload prepared at: " + firmwareFileName);
                    // The using block closes the stream before verification, so the worker sees a
                    // fully written file.
                    using (var outputStream = new FileStream(firmwareFileName, FileMode.Create))
                    {
                        file.CopyTo(outputStream);
                        Log.LogInfo("DoUploadFwFile upload done at: " + firmwareFileName);
                    }

                    string fwVerifyError;
                    // Verification failure sets errorStr, which makes the shared cleanup below
                    // restore tasks and return 500.
                    if (!_maintenanceWorker.VerifyUpdateFile(firmwareFileName, out fwVerifyError))
                    {
                        Log.LogError($"DoUpdateFwFile: file verification failed: {fwVerifyError}");
                        _systemValueBroker.SetFwUpdateInfo($"Fw file verification failed, update aborted!");
                        // Blocks the request thread for 3 seconds so the failure text stays
                        // visible before the flag is cleared.
                        Task.Delay(3000).Wait(); // only to see status message
                        _systemValueBroker.SetIsFwUpdateOngoing(false);
                        errorStr = "fw file verification failed";
                    }
                    else
                    {
                        _systemValueBroker.SetFwUpdateInfo("Hmi updating. Do not switch off the device!");
                        // Perform update operation with created file
                        if (_maintenanceWorker.PerformFwUpdate(firmwareFileName))
                        {
                            _systemValueBroker.SetFwUpdateProgress(100);
                            _systemValueBroker.SetFwUpdateInfo("Update finished. \nHmi will restart ...");
                            // The worker's reboot delay runs before the brokers are stopped.
                            _maintenanceWorker.PerformRebootDelay();

                            // The value brokers are stopped before the reboot is scheduled. If
                            // scheduling then fails, they stay stopped while the background tasks
                            // are restarted below.
                            StopValueBrokers();
                            if (_maintenanceWorker.ScheduleReboot())
                            {
                                // The only success response. It returns the received size and the
                                // path where the file was stored.
                                return Ok(new { size, firmwareFileName });
                            }
                            else
                            {
                                // Falls through to the shared cleanup, which restores state and
                                // returns 500 with this text.
                                errorStr = "scheduling reboot failed";
                            }
                        }
                        else
                        {
                            // Update failure after successful verification. It also falls through
                            // to the cleanup and the 500.
                            errorStr = "fw file could not be passed";
                        }
                    }
                }
                else
                {
                    Log.LogError($"DoUploadFwFile failed: wrong file size");
                    // This branch restores the tasks itself and returns before the shared cleanup,
                    // so no reconnect is attempted here.
                    _systemValueBroker.SetIsFwUpdateOngoing(false);
                    if (bNetMon)
                    {
                        _networkMonitorer.Start();
                    }

                    if (bSettingsAnnouncer)
                    {
                        _settingsAnnouncer.Start();
                    }
                    // The only 400 result of this endpoint.
                    return BadRequest("wrong file size");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, such as a file write error, ends up here
                // with errorStr set to "internal Error".
                _systemValueBroker.SetIsFwUpdateOngoing(false);
                errorStr = "internal Error";
                Log.LogError($"DoUploadFwFile failed: {ex}");
            }

            // Every failure path sets errorStr, so the flag is cleared again here even where a
            // branch already cleared it.
            if (!string.IsNullOrEmpty(errorStr))
            {
                _systemValueBroker.SetIsFwUpdateOngoing(false);
                Log.LogError(errorStr);
            }

            // Reconnects only if a device connection existed when the request began.
            if (isConnected)
            {
                ConnectionManager.ConnectToTopConDevice();
            }

            // Each task is restarted only if it was running at the start, so a task that was off
            // stays off.
            if (bNetMon)
            {
                _networkMonitorer.Start();
            }

            if (bSettingsAnnouncer)
            {
                _settingsAnnouncer.Start();
            }

            // Reached after every failure other than the zero-size case. The body is errorStr.
            return StatusCode(500, errorStr);
        }

        /// <summary>
        /// Returns the progress of a firmware update
        /// </summary>
        /// <returns></returns>
        [HttpGet("FirmwareUpdateProgress")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestResponseObject<int>), Description = "Successful operation")]
        [SwaggerResponse(HttpStatusCode.BadRequest, typeof(IActionResult), Description = "No Firmware Update in progress.")]
        [SwaggerResponse(HttpStatusCode.GatewayTimeout, typeof(IActionResult), Description = "Internal connection error (no connection to the CTR.TC5).")]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Returns progress of the Firmware Update.")]
        public IActionResult GetFwUpdateProgress()
        {
            // Reports progress only while an update is marked ongoing. Otherwise it returns 400.
            Log.LogDebug("GetFwUpdateProgress");

            try
            {
                (bool connValid, bool fwUpdateQuery) = _systemValueBroker.IsFwUpdateOngoing();

                // The broker returns a pair: whether the value is valid, and the flag itself. Both
                // must be true. A valid false flag and an invalid reading both give "no update
                // ongoing".
                if (connValid && fwUpdateQuery)
                {
                    Log.LogInfo("GetFwUpdateProgress: query the progress.");
                    // The broker's progress result goes through the base class's
                    // ReturnValueIfConnected, the same way as the DataExchange reads.
                    return ReturnValueIfConnected(_systemValueBroker.GetFwUpdateProgress());
                }

                Log.LogError("GetFwUpdateProgress: No update ongoing.");
                return BadRequest("no update ongoing");
            }
            catch (Exception ex)
            {
                Log.LogError($"GetFwUpdateProgress: Exception {ex}.");
            }

            // Reached only after an exception from the broker.
            return StatusCode(500);
        }

        /// <summary>
        /// Do Reboot API
        /// </summary>
        [HttpPut("Reboot")]
        [OpenApiIgnore] 
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Performs a reboot of the HMI module.")]
        public IActionResult DoReboot()
        {
            // The brokers are stopped before the reboot is scheduled, the same order
            // DoUpdateFwFile uses.
            try
            {
                Log.LogInfo("DoReboot");

                StopValueBrokers();

                // A true result returns 200. The brokers remain stopped whatever the result.
                if (_maintenanceWorker.ScheduleReboot())
                {
                    return Ok();
                }
                
                return StatusCode(500);
            }
            catch (Exception ex)
            {
                Log.LogError($"DoReboot failed: {ex}");
                // An exception gives 400 with the exception object as the body, while a false
                // scheduling result gives 500.
                return BadRequest(ex);
            }
        }

        /// <summary>
        /// Stops up to eight value brokers in a fixed order, ending with the system broker. Each is
        /// resolved from the service provider and skipped if GetService returns null, because the
        /// "is" pattern fails on null.
        /// </summary>
        private void StopValueBrokers()
        {
            // Stop all Brokers before reboot
            try
            {
                // A broker's StopUpdate returning false is only logged. The method then goes on
                // with the next broker.
                if (_serviceProvider.GetService(typeof(IControlValueBroker)) is IControlValueBroker controlBroker)
                {
                    bool done = controlBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping ControlValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping ControlValueBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(IFuncGenValueBroker)) is IFuncGenValueBroker funcGenBroker)
                {
                    bool done = funcGenBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping FuncGenValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping FuncGenValueBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(IConfigLoadProtectErrorsValueBroker)) is IConfigLoadProtectErrorsValueBroker protectErrorsBroker)
                {
                    bool done = protectErrorsBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping ConfigLoadProtectErrorsValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping ConfigLoadProtectErrorsValueBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(IConfigLoadProtectWarningsValueBroker)) is IConfigLoadProtectWarningsValueBroker protectWarningsBroker)
                {
                    bool done = protectWarningsBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping ConfigLoadProtectWarningsValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping ConfigLoadProtectWarningsValueBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(IConfigRefValueSettingsBroker)) is IConfigRefValueSettingsBroker refValueSettingsBroker)
                {
                    bool done = refValueSettingsBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping ConfigRefValueSettingsBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping ConfigRefValueSettingsBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(IConfigSensingValueBroker)) is IConfigSensingValueBroker sensingBroker)
                {
                    bool done = sensingBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping ConfigSensingValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping ConfigSensingValueBroker done");
                    }
                }

                if (_serviceProvider.GetService(typeof(ISettingsValueBroker)) is ISettingsValueBroker settingsBroker)
                {
                    bool done = settingsBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping SettingsValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping SettingsValueBroker done");
                    }
                }

                // The system broker comes last, after all other brokers. No further broker is
                // stopped after it.
                if (_serviceProvider.GetService(typeof(ISystemValueBroker)) is ISystemValueBroker systemBroker)
                {
                    bool done = systemBroker.StopUpdate();
                    if (!done)
                    {
                        Log.LogError("Stopping SystemValueBroker failed");
                    }
                    else
                    {
                        Log.LogInfo("Stopping SystemValueBroker done");
                    }
                }
            }
            catch (Exception ex)
            {
                // The first exception ends the sequence, so brokers later in the order are not
                // stopped. Only the message is logged, not the stack trace.
                Log.LogError("MaintenanceController.Stopping Brokers failed " + ex.Message);
            }
        }

        /// <summary>
        /// Download a support file
        /// </summary>
        [HttpGet("Support/Download")]
        [RequestSizeLimit(1024 * 1024 * 400)]
        [SwaggerResponse(500, typeof(ActionResult), Description = "Error in the backend.")]
        [Description("Download the a zip file that contains information for the support like logfiles, configurations etc.")]
        public async Task<ActionResult> DownloadLogFileAsync(System.Threading.CancellationToken ct)
        {
            // Builds a support archive through the maintenance worker and returns it as a file
            // download.
            try
            {
                // The worker returns a pair: Item1 is success and Item2 is the path of the
                // generated file.
                var generateRes = _maintenanceWorker.GenerateSupportFile();
                if (generateRes.Item1)
                {
                    var provider = new FileExtensionContentTypeProvider();
                    string contentType;
                    // The content type comes from the extension of the generated path, for example
                    // ".zip" maps to "application/zip". Unknown extensions fall back to the
                    // generic binary type.
                    if (!provider.TryGetContentType(generateRes.Item2, out contentType))
                    {
                        contentType = "application/octet-stream";
                    }
                    // Waits 20 seconds before reading the file. This delay does not receive ct, so
                    // a cancelled request still waits the full time.
                    await Task.Delay(20 * 1000).ConfigureAwait(false);
                    // This read observes ct. A cancellation here throws
                    // OperationCanceledException, which the catch below turns into a 500.
                    var bytes = await System.IO.File.ReadAllBytesAsync(generateRes.Item2, ct).ConfigureAwait(false);
                    // The client always receives the fixed name "G5_HMI_SupportFile.zip", whatever
                    // the generated file is called. The whole file is held in memory as a byte
                    // array.
                    return File(bytes, contentType, Path.GetFileName("G5_HMI_SupportFile.zip"));
                }
                else
                {
                    Log.LogError("DownloadLogFile Generation of the logfile zip had an error");
                }
            }
            catch (Exception ex)
            {
                Log.LogError("DownloadLogFile failed: " + ex.ToString());
            }
            // Returned on a false generation result and after any exception.
            return StatusCode(500);                        
        }

        /// <summary>
        /// Overrides the base class hook with false for this controller.
        /// </summary>
        protected override bool PerformPushOnChange()
        {
            return false;
        }

        /// <summary>
        /// Writes the network interface information to the console and returns a short summary.
        /// </summary>
        public static string ShowNetworkInterfaces()
        {
            // Static helper that writes a detailed interface report to the console and returns a
            // shorter text with, for each adapter, its description and the string form of its IPv4
            // properties.
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            Console.WriteLine("Interface information for {0}.{1}     ", computerProperties.HostName,
                computerProperties.DomainName);
            // With no interfaces, only the host line and a notice are printed and an empty string
            // is returned.
            if (nics == null || nics.Length < 1)
            {
                Console.WriteLine("  No network interfaces found.");

                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            Console.WriteLine("  Number of interfaces .................... : {0}", nics.Length);
            foreach (NetworkInterface adapter in nics)
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                // The summary is appended before the loopback check below, so loopback adapters
                // are still part of the returned text.
                sb.AppendLine(adapter.Description);
                sb.AppendLine(properties.GetIPv4Properties().ToString());
                Console.WriteLine();
                Console.WriteLine(adapter.Description);
                // Underlines the description with as many "=" characters as it has characters.
                Console.WriteLine(String.Empty.PadLeft(adapter.Description.Length, '='));
                Console.WriteLine("  Interface type .......................... : {0}", adapter.NetworkInterfaceType);
                Console.WriteLine("  Physical Address ........................ : {0}",
                    adapter.GetPhysicalAddress().ToString());
                Console.WriteLine("  Operational status ...................... : {0}",
                    adapter.OperationalStatus);
                string versions = "";

                // Create a display string for the supported IP versions.
                if (adapter.Supports(NetworkInterfaceComponent.IPv4))
                {
                    versions = "IPv4";
                }

                if (adapter.Supports(NetworkInterfaceComponent.IPv6))
                {
                    // A space is added only when IPv4 was already written, so there is no leading
                    // space when only IPv6 is present.
                    if (versions.Length > 0)
                    {
                        versions += " ";
                    }

                    versions += "IPv6";
                }

                Console.WriteLine("  IP version .............................. : {0}", versions);

                // The following information is not useful for loopback adapters.
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    // Loopback adapters skip the rest of the console details, which include the
                    // DNS, MTU, multicast and receive-only lines.
                    continue;
                }

                Console.WriteLine("  DNS suffix .............................. : {0}",
                    properties.DnsSuffix);

                // The MTU line is printed only for adapters that support IPv4.
                if (adapter.Supports(NetworkInterfaceComponent.IPv4))
                {
                    IPv4InterfaceProperties ipv4 = properties.GetIPv4Properties();
                    Console.WriteLine("  MTU...................................... : {0}", ipv4.Mtu);
                    if (ipv4.UsesWins)
                    {
                        IPAddressCollection winsServers = properties.WinsServersAddresses;
                        _ = winsServers.Count;
                    }
                }

                // These lines print for every non-loopback adapter, including IPv6-only ones.
                Console.WriteLine("  DNS enabled ............................. : {0}",
                    properties.IsDnsEnabled);
                Console.WriteLine("  Dynamically configured DNS .............. : {0}",
                    properties.IsDynamicDnsEnabled);
                Console.WriteLine("  Receive Only ............................ : {0}",
                    adapter.IsReceiveOnly);
                Console.WriteLine("  Multicast ............................... : {0}",
                    adapter.SupportsMulticast);
                Console.WriteLine();
            }

            // One entry per adapter, each made of two lines.
            return sb.ToString();
        }
    }
}
