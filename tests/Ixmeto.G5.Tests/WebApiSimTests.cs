/*
 * Runs the whole Web API program in an in-memory test host with simulation values, and checks its
 * HTTP endpoints, WebSockets and maintenance functions end to end. SimWebApiFactory adds
 * configuration that selects the sim brokers and, unless overridden, connects at startup.
 * GetResultAsync asserts a 200 answer and returns the result property of the JSON body. Each test
 * class takes its factory as a class fixture, so its tests share one host and any state earlier
 * tests leave behind, such as an active control update. NotConnectedSimWebApiFactory changes only
 * the startup connection.
 */
using System.Collections.Generic;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using Ixmeto.G5.WebAPI.Core.Helper;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixmeto.G5.Tests
{
    /// <summary>
    /// The program in simulation mode (018 Startup with the 021 Sim brokers), one host per test class.
    /// </summary>
    public class SimWebApiFactory : WebApplicationFactory<Ixmeto.G5.WebAPI.Program>
    {
        /// <summary>
        /// Read inside ConfigureWebHost, so a subclass override decides the
        /// ConnectToTopConAtStartup entry before the host is built.
        /// </summary>
        protected virtual bool ConnectAtStartup => true;

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Added to the app configuration when the host is built. UseSimValues selects the sim
            // brokers that the endpoints answer from.
            builder.ConfigureAppConfiguration(config => config.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["UseSimValues"] = "true",
                ["ConnectToTopConAtStartup"] = ConnectAtStartup ? "true" : "false",
                ["Unittest"] = "true",
            }));
        }

        /// <summary>
        /// Creates a new client on each call. A non-200 status fails with the path, status code and
        /// body in the message. A body without a result property gives null.
        /// </summary>
        public async Task<JToken> GetResultAsync(string path)
        {
            HttpResponseMessage response = await CreateClient().GetAsync(path);
            string body = await response.Content.ReadAsStringAsync();
            Assert.True(response.StatusCode == HttpStatusCode.OK, $"{path}: {(int)response.StatusCode} {body}");
            return JObject.Parse(body)["result"];
        }
    }

    public class NotConnectedSimWebApiFactory : SimWebApiFactory
    {
        /// <summary>
        /// Only the startup connection differs, so tests on this factory see the program with no
        /// device connected.
        /// </summary>
        protected override bool ConnectAtStartup => false;
    }

    public class WebApiSimValueTests : IClassFixture<SimWebApiFactory>
    {
        private readonly SimWebApiFactory factory;

        public WebApiSimValueTests(SimWebApiFactory factory) => this.factory = factory;

        /// <summary>
        /// The trailing comments tag each path with a job number. The test requires only a scalar
        /// number or boolean result, not a particular value.
        /// </summary>
        [Theory]
        [InlineData("/api/Control/Voltage/ActualVoltage")]                 // job 1
        [InlineData("/api/Control/Voltage/ReferenceVoltage")]              // job 2
        [InlineData("/api/Control/Current/ReferenceCurrentSource")]        // job 2
        [InlineData("/api/Control/ActControlMode")]                        // job 2
        [InlineData("/api/Control/Resistance/InternalResistance")]         // job 2
        [InlineData("/api/System/G5SystemState")]                          // job 3
        [InlineData("/api/System/G5DeviceHasErrors")]                      // job 4
        [InlineData("/api/System/Safety/ResidualVoltageLevel")]            // job 6
        [InlineData("/api/System/OutputMeasurement/MeasurementActive")]    // job 6
        [InlineData("/api/System/ActiveInterface/AccessMode")]             // job 7
        [InlineData("/api/ConfigLoadProtectErrors/Voltage/UpperTripLimit")]  // job 9
        [InlineData("/api/ConfigLoadProtectWarnings/Voltage/UpperLimit")]    // job 10
        [InlineData("/api/ConfigReferenceValueSettings/VoltageSlope/Limit")] // job 11
        [InlineData("/api/ConfigSensing/Voltage/MaxCompensation")]           // job 12
        [InlineData("/api/SolarArraySimulation/MppVoltage")]               // job 13
        [InlineData("/api/BatteryControl/ChargeCounter")]                  // job 14
        [InlineData("/api/Settings/DateTime/UtcTime")]                     // job 16
        public async Task Value_endpoints_answer_from_the_sim_brokers(string path)
        {
            JToken result = await factory.GetResultAsync(path);
            // Float, Integer and Boolean are all accepted. On failure the message names both the
            // path and the result.
            Assert.True(result.Type == JTokenType.Float || result.Type == JTokenType.Integer || result.Type == JTokenType.Boolean, $"{path}: {result}");
        }

        [Fact]
        public async Task System_reports_connection_incidents_licences_and_identity()
        {
            // Connected because the factory connects at startup. The sim is expected to report the
            // SAS licence as valid and the SCPI licence as invalid.
            Assert.True((bool)await factory.GetResultAsync("/api/System/ConnectedToG5Device"));
            // Indexing [0]["Message"] requires the incident example to be an array whose first
            // item has a non-empty message.
            Assert.NotEmpty((string)(await factory.GetResultAsync("/api/System/IncidentsExample"))[0]["Message"]);
            Assert.True((bool)await factory.GetResultAsync("/api/System/Licensing/SasLicenseValid"));
            Assert.False((bool)await factory.GetResultAsync("/api/System/Licensing/SCPILicenseValid"));
            Assert.True((bool)(await factory.GetResultAsync("/api/System/ActiveInterface/Information"))["isConnected"]);
            Assert.Equal("9988GV005", (string)await factory.GetResultAsync("/api/DeviceInfo/TopConDevice/SerialNumber"));
            Assert.NotEmpty((JArray)await factory.GetResultAsync("/api/DeviceInfo/Infos"));
            Assert.NotNull((string)await factory.GetResultAsync("/api/System/G5DeviceName"));
        }

        [Fact]
        public async Task Utc_time_keeps_every_microsecond()
        {
            // Both bounds use the same converter as the endpoint's ticks, so the returned UtcTime
            // must fall between readings taken just before and just after the request.
            ulong before = LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now);
            ulong utcTime = (ulong)await factory.GetResultAsync("/api/Settings/DateTime/UtcTime");
            Assert.InRange(utcTime, before, LinuxWindowsTicksConverter.ConvertToLinuxUtcTicks(DateTime.Now));
        }

        [Fact]
        public async Task Solar_array_and_settings_return_their_models()
        {
            Assert.NotNull((await factory.GetResultAsync("/api/SolarArraySimulation/CellTechnologyParameter"))["Ffv"]);
            // Only the form of the HMI module address is checked: it must parse as an IPAddress.
            Assert.True(IPAddress.TryParse((string)await factory.GetResultAsync("/api/Settings/Ethernet/HmiModule/IpAddress"), out _));
            Assert.True((bool)await factory.GetResultAsync("/api/Settings/WebAPI/Enabled"));
        }

        [Fact]
        public async Task Background_tasks_report_their_state()
        {
            // The host reports the settings announcer as running and CPU monitoring as not
            // running.
            Assert.True((bool)await factory.GetResultAsync("/api/UnitTest/SettingsAnnouncer/Active"));
            Assert.False((bool)await factory.GetResultAsync("/api/UnitTest/CpuMonitoring/Running"));
        }

        [Fact]
        public async Task OpenApi_document_and_swagger_ui_are_served()
        {
            HttpClient client = factory.CreateClient();
            // The generated OpenAPI document must list a known control path, and the Swagger UI
            // page must load.
            JObject document = JObject.Parse(await client.GetStringAsync("/swagger/v1/swagger.json"));
            Assert.NotNull(document["paths"]["/api/Control/Voltage/ActualVoltage"]);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/swagger/index.html")).StatusCode);
        }
    }

    public class WebApiSimStreamingTests : IClassFixture<SimWebApiFactory>
    {
        private readonly SimWebApiFactory factory;

        public WebApiSimStreamingTests(SimWebApiFactory factory) => this.factory = factory;

        [Fact]
        public async Task Update_active_pushes_the_model_over_the_websocket()
        {
            HttpClient client = factory.CreateClient();
            // Turns the control update on with a 100 ms interval before the socket connects, so a
            // push is due soon after it opens. The update stays active for later tests in this
            // class. The 20 s token bounds the connect and the receive.
            Assert.Equal(HttpStatusCode.OK, (await client.PutAsync("/api/Control/Update/Active/true", null)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await client.PutAsync("/api/Control/Update/Interval/100", null)).StatusCode);

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            WebSocket socket = await factory.Server.CreateWebSocketClient().ConnectAsync(new Uri(factory.Server.BaseAddress, "api/control/ws"), cts.Token);
            // Only the first received frame, up to 64 KiB, is decoded. It must contain the
            // ActualVoltage property name.
            var buffer = new byte[65536];
            WebSocketReceiveResult received = await socket.ReceiveAsync(buffer, cts.Token);
            Assert.Contains("\"ActualVoltage\"", Encoding.UTF8.GetString(buffer, 0, received.Count));
            // The same model is also available over HTTP through Update/Values.
            Assert.NotNull((await factory.GetResultAsync("/api/Control/Update/Values"))["ActualVoltage"]);

            // the function generator channel is mapped too (nothing feeds it yet)
            WebSocket funcGen = await factory.Server.CreateWebSocketClient().ConnectAsync(new Uri(factory.Server.BaseAddress, "api/funcgen/ws"), cts.Token);
            // Only that the funcgen socket opens is checked; no message is awaited.
            Assert.Equal(WebSocketState.Open, funcGen.State);
        }

        [Theory]
        [InlineData(99)]
        [InlineData(10001)]
        public async Task Update_interval_outside_100_to_10000_is_refused(int intervalMs)
        {
            // 99 and 10001 lie one step outside the 100 to 10000 ms range, so each is answered
            // with 400. This uses the ConfigSensing update rather than the control one.
            HttpResponseMessage response = await factory.CreateClient().PutAsync($"/api/ConfigSensing/Update/Interval/{intervalMs}", null);
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        [Fact]
        public async Task Push_on_change_is_set_and_read_back()
        {
            HttpClient client = factory.CreateClient();
            // The write and the read go to the same host, so the read sees the value just written.
            Assert.Equal(HttpStatusCode.OK, (await client.PutAsync("/api/Settings/PushOnChange/true", null)).StatusCode);
            Assert.True((bool)await factory.GetResultAsync("/api/Settings/PushOnChange"));
        }
    }

    public class WebApiSimMaintenanceTests : IClassFixture<SimWebApiFactory>
    {
        private readonly SimWebApiFactory factory;

        public WebApiSimMaintenanceTests(SimWebApiFactory factory) => this.factory = factory;

        [Fact]
        public async Task Firmware_upload_reports_progress_while_it_runs()
        {
            HttpClient client = factory.CreateClient();
            // A 1024-byte zero-filled file sent in form field "file".
            var content = new MultipartFormDataContent { { new ByteArrayContent(new byte[1024]), "file", "fw.bin" } };
            // Started but not awaited, so progress can be polled while the upload runs.
            Task<HttpResponseMessage> upload = client.PostAsync("/api/Maintenance/UpdateFirmware", content);

            int progress = -1;
            // Polls every 100 ms, at most 100 times (about 10 s), until a 200 progress answer
            // arrives. Other answers are skipped, such as the 400 given while no update is
            // ongoing.
            for (int i = 0; i < 100 && progress < 0; i++)
            {
                await Task.Delay(100);
                HttpResponseMessage response = await client.GetAsync("/api/Maintenance/FirmwareUpdateProgress");
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    progress = (int)JObject.Parse(await response.Content.ReadAsStringAsync())["result"];
                }
            }
            // The first successful progress reading must be between 50 and 100. After the upload
            // finishes, the HMI update progress must read 100.
            Assert.InRange(progress, 50, 100);
            Assert.Equal(HttpStatusCode.OK, (await upload).StatusCode);
            Assert.Equal(100, (int)await factory.GetResultAsync("/api/System/HmiFwUpdate/Progress"));
        }

        [Fact]
        public async Task Firmware_upload_of_an_empty_file_is_refused_and_no_update_stays_ongoing()
        {
            HttpClient client = factory.CreateClient();
            // A zero-byte file is refused with 400. The progress endpoint then also answers 400,
            // showing no update was left ongoing.
            var content = new MultipartFormDataContent { { new ByteArrayContent(new byte[0]), "file", "fw.bin" } };
            Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsync("/api/Maintenance/UpdateFirmware", content)).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await client.GetAsync("/api/Maintenance/FirmwareUpdateProgress")).StatusCode);
        }

        [Fact]
        public async Task Support_file_holds_the_broker_values()
        {
            HttpResponseMessage response = await factory.CreateClient().GetAsync("/api/Maintenance/Support/Download");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // The download is read as a zip archive, and it must hold the control and
            // function-generator value files by name.
            using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
            Assert.Contains(zip.Entries, e => e.Name == "ControlValues.txt");
            Assert.Contains(zip.Entries, e => e.Name == "FuncGenValues.txt");
        }

        [Fact]
        public async Task Diagnostics_answer()
        {
            HttpClient client = factory.CreateClient();
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Maintenance/Test/Network/ShowAllListeners")).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/api/Maintenance/Logging/Control")).StatusCode);
            // Reads one UInt16 through the data exchange endpoint, addressed by device, board,
            // object group and object index. Only a non-null result is required.
            Assert.NotNull(await factory.GetResultAsync("/api/Maintenance/DataExchange/UInt16Value?deviceId=0&boardId=0&objectGroupIndex=1&objectIndex=1"));
            // The simulated CPU temperature must be positive.
            Assert.True((float)await factory.GetResultAsync("/api/System/Internal/CpuTemperature") > 0);
        }

        [Fact]
        public async Task Maintenance_socket_keeps_the_data_of_each_session_apart()
        {
            // Session files are looked for in the folder of this path and matched by names
            // containing APIDocError.
            string folder = Path.GetDirectoryName(Path.GetFullPath(@"c:\Temp\Out\APIDocError.pdf"));
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            // Two separate sessions, each of which opens its own socket, sends one binary message
            // and closes normally.
            foreach (string text in new[] { "first", "second" })
            {
                WebSocket socket = await factory.Server.CreateWebSocketClient().ConnectAsync(new Uri(factory.Server.BaseAddress, "api/maintenance/ws"), cts.Token);
                await socket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Binary, true, cts.Token);
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, cts.Token);
            }
            // Contents are sorted because the file order is not fixed. The files are deleted
            // before the assertion so that a failure leaves none behind for the next run.
            string[] files = Directory.GetFiles(folder, "*APIDocError*");
            string[] contents = files.Select(File.ReadAllText).OrderBy(c => c).ToArray();
            Array.ForEach(files, File.Delete);
            // Exactly two files, each holding one session's text, show that the sessions kept
            // their data apart.
            Assert.Equal(new[] { "first", "second" }, contents);
        }
    }

    public class WebApiSimNotConnectedTests : IClassFixture<NotConnectedSimWebApiFactory>
    {
        private readonly NotConnectedSimWebApiFactory factory;

        public WebApiSimNotConnectedTests(NotConnectedSimWebApiFactory factory) => this.factory = factory;

        [Fact]
        public async Task Requests_while_not_connected_answer_504()
        {
            HttpClient client = factory.CreateClient();
            // Without a connection, a value read answers 504 Gateway Timeout. Setting the control
            // update interval answers 400 even for 500, a value inside the accepted range.
            Assert.Equal(HttpStatusCode.GatewayTimeout, (await client.GetAsync("/api/Control/Voltage/ActualVoltage")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsync("/api/Control/Update/Interval/500", null)).StatusCode);
        }
    }
}
