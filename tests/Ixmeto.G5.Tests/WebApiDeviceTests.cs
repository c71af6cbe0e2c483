using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TopConDevice;
using Xunit;

namespace Ixmeto.G5.Tests
{
    /// <summary>
    /// The program in device mode (022 Dev brokers through 009, 011, 010, 013 and the Talk protocol) against
    /// the device stand-in on a free port of 127.0.0.1, connected at startup.
    /// </summary>
    public class DeviceWebApiFactory : WebApplicationFactory<Ixmeto.G5.WebAPI.Program>
    {
        /// <summary>
        /// Starting in the constructor means Port already holds the real free port when
        /// ConfigureWebHost reads it.
        /// </summary>
        public DeviceWebApiFactory() => Device.Start(0);

        public TopConDeviceServer Device { get; } = new TopConDeviceServer();

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.ConfigureAppConfiguration(config => config.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["UseSimValues"] = "false",
                ["TopConDeviceIp"] = "127.0.0.1",
                ["TopConDevicePort"] = Device.Port.ToString(),
                ["ConnectToTopConAtStartup"] = "true",
                ["Unittest"] = "true",
            }));
        }

        /// <summary>
        /// The assertion message carries the path, the status code and the body, so a failing
        /// endpoint shows its error. The value under "result" is what the test returns.
        /// </summary>
        public async Task<JToken> GetResultAsync(string path)
        {
            HttpResponseMessage response = await CreateClient().GetAsync(path);
            string body = await response.Content.ReadAsStringAsync();
            Assert.True(response.StatusCode == HttpStatusCode.OK, $"{path}: {(int)response.StatusCode} {body}");
            return JObject.Parse(body)["result"];
        }

        /// <summary>Sets an object of the stand-in as the device would hold it (little-endian).</summary>
        public void Set(ushort index, byte subIndex, byte[] value) => Assert.Equal(0, Device.Store.Write(index, subIndex, value));

        /// <summary>
        /// Order matters: disconnect while the host's services still exist, then dispose the host,
        /// then stop the device it was connected to.
        /// </summary>
        public override async ValueTask DisposeAsync()
        {
            // The G5 API behind the device brokers is a process-wide singleton: leave it disconnected
            // while the host still runs.
            Services.GetRequiredService<ITargetConnectionManager>().DisconnectFromTopConDevice();
            await base.DisposeAsync();
            Device.Stop();
        }
    }

    [CollectionDefinition("Device", DisableParallelization = true)]
    public class DeviceCollection
    {
    }

    [Collection("Device")]
    public class WebApiDeviceTests : IClassFixture<DeviceWebApiFactory>
    {
        private readonly DeviceWebApiFactory factory;

        public WebApiDeviceTests(DeviceWebApiFactory factory) => this.factory = factory;

        // Control: live values (job 1), reference values, limits, sources, modes (job 2)
        [Fact]
        public async Task Control_values_are_read_from_the_device_objects()
        {
            factory.Set(0x201F, 2, BitConverter.GetBytes(12.5f)); // actual output voltage
            Assert.Equal(12.5f, (float)await factory.GetResultAsync("/api/Control/Voltage/ActualVoltage"));
            factory.Set(0x201F, 2, BitConverter.GetBytes(0f));
            Assert.Equal(24f, (float)await factory.GetResultAsync("/api/Control/Voltage/ReferenceVoltage"));
            Assert.Equal(64f, (float)await factory.GetResultAsync("/api/Control/Current/UpperLimit"));
            Assert.Equal(2, (int)await factory.GetResultAsync("/api/Control/Current/ReferenceCurrentSource")); // Talk interface
            Assert.Equal(0, (int)await factory.GetResultAsync("/api/Control/ActControllerStatus"));
            Assert.Equal(0f, (float)await factory.GetResultAsync("/api/Control/Resistance/InternalResistance"));
        }

        // System: state (job 3), incidents (job 4), licences (job 5), safety and output measurement (job 6),
        // active interface (job 7)
        [Fact]
        public async Task System_state_safety_and_active_interface_come_from_the_device()
        {
            Assert.True((bool)await factory.GetResultAsync("/api/System/ConnectedToG5Device"));
            Assert.Equal(3, (int)await factory.GetResultAsync("/api/System/G5SystemState")); // Ready
            Assert.Equal("G5 stand-in", (string)await factory.GetResultAsync("/api/System/G5DeviceName"));
            Assert.Equal(60f, (float)await factory.GetResultAsync("/api/System/Safety/ResidualVoltageLevel"));
            Assert.True((bool)await factory.GetResultAsync("/api/System/OutputMeasurement/MeasurementActive"));
            Assert.Equal("Ethernet 1", (string)(await factory.GetResultAsync("/api/System/ActiveInterface/Information"))["name"]);
        }

        [Fact]
        public async Task Device_incidents_are_listed_with_their_texts()
        {
            Assert.False((bool)await factory.GetResultAsync("/api/System/G5DeviceHasErrors"));
            Assert.Empty((JArray)await factory.GetResultAsync("/api/System/Incidents"));
            try
            {
                factory.Set(0x2000, 6, BitConverter.GetBytes((ushort)1));         // has errors
                // The written value 0x00190C05 is not decoded further here. Only the existing
                // comment's code and group and the presence of a message text are checked.
                factory.Set(0x2000, 3, BitConverter.GetBytes(0x00190C05u));       // first incident: code 5, group 3
                Assert.True((bool)await factory.GetResultAsync("/api/System/G5DeviceHasErrors"));
                JToken incident = Assert.Single((JArray)await factory.GetResultAsync("/api/System/Incidents"));
                Assert.False(string.IsNullOrEmpty((string)incident["Message"]), incident.ToString());
            }
            finally
            {
                // Both objects are cleared even on failure, so the other tests find a device
                // without incidents.
                factory.Set(0x2000, 6, BitConverter.GetBytes((ushort)0));
                factory.Set(0x2000, 3, BitConverter.GetBytes(0u));
            }
        }

        [Fact]
        public async Task No_licence_is_valid_and_licence_guarded_calls_are_refused()
        {
            Assert.False((bool)await factory.GetResultAsync("/api/System/Licensing/BaseLicenseValid"));
            Assert.False((bool)await factory.GetResultAsync("/api/System/Licensing/SasLicenseValid"));
            Assert.False((bool)await factory.GetResultAsync("/api/System/Licensing/Q1LicenseValid"));

            Assert.False(factory.Services.GetRequiredService<ISystemValueBroker>().SetVoltageOn(true));
            // Store.Read returns 0 on success, as the startup test relies on, so a nonzero result
            // here means 0x2002/2 holds no value.
            Assert.NotEqual(0, factory.Device.Store.Read(0x2002, 2, 2, out _)); // voltage-on command never written
        }

        // Device information (job 8), the configuration areas (jobs 9-12), solar array simulation (job 13),
        // battery counters (job 14), settings (job 16)
        [Theory]
        [InlineData("/api/DeviceInfo/TopConDevice/SerialNumber", "STANDIN-0001")]
        [InlineData("/api/ConfigLoadProtectErrors/Voltage/UpperTripLimit", "550")]
        [InlineData("/api/ConfigLoadProtectWarnings/Current/UpperLimit", "66")]
        [InlineData("/api/ConfigReferenceValueSettings/VoltageSlope/Limit", "1000")]
        [InlineData("/api/ConfigSensing/Voltage/MaxCompensation", "5")]
        [InlineData("/api/SolarArraySimulation/MppVoltage", "400")]
        [InlineData("/api/SolarArraySimulation/CalculatedUoc", "480")]
        [InlineData("/api/BatteryControl/ChargeCounter", "0")]
        [InlineData("/api/Settings/Ethernet/G5Device/IpAddress", "127.0.0.1")]
        [InlineData("/api/Settings/DateTime/UtcTime", "1767225600000000")]
        public async Task Area_values_are_the_device_values(string path, string expected)
        {
            JToken result = await factory.GetResultAsync(path);
            // Float results are printed with "0.#" in the invariant culture, so 550.0 becomes
            // "550" and compares with the other tokens as plain strings.
            Assert.Equal(expected, result.Type == JTokenType.Float ? ((decimal)result).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) : (string)result);
        }

        // Streaming of an area over its WebSocket (job 17), with the function generator state in the
        // control values (job 15)
        [Fact]
        public async Task Update_active_pushes_the_device_values_over_the_websocket()
        {
            HttpClient client = factory.CreateClient();
            // Updates have to be switched on before the socket pushes anything. The test then
            // waits up to 20 s for the first message.
            Assert.Equal(HttpStatusCode.OK, (await client.PutAsync("/api/Control/Update/Active/true", null)).StatusCode);

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(20));
            WebSocket socket = await factory.Server.CreateWebSocketClient().ConnectAsync(new Uri(factory.Server.BaseAddress, "api/control/ws"), cts.Token);
            var buffer = new byte[65536];
            WebSocketReceiveResult received = await socket.ReceiveAsync(buffer, cts.Token);
            // The first message is read with one ReceiveAsync into a 64 KB buffer and parsed as a
            // single JSON object of control values.
            JObject values = JObject.Parse(Encoding.UTF8.GetString(buffer, 0, received.Count));
            Assert.Equal(1000f, (float)values["ReferencePower"]);
            Assert.Equal(0, (int)values["ActualFuncGenState"]);
        }

        // Maintenance: raw data exchange by index and subindex (job 19)
        [Fact]
        public async Task Data_exchange_writes_land_in_the_device_and_read_back()
        {
            var dataExchange = factory.Services.GetRequiredService<ITopConDataExchange>();
            try
            {
                // Device 0, board 0, object 0x2016/3. The query below gives the same object in
                // decimal, since 8214 is 0x2016.
                Assert.True(dataExchange.WriteSingleValue(0, 0, 0x2016, 3, 30.5f)); // reference voltage
                Assert.Equal(30.5f, (float)await factory.GetResultAsync("/api/Maintenance/DataExchange/SingleValue?deviceId=0&boardId=0&objectGroupIndex=8214&objectIndex=3"));
                factory.Device.Store.Read(0x2016, 3, 4, out byte[] stored);
                Assert.Equal(30.5f, BitConverter.ToSingle(stored));
            }
            finally
            {
                // 24 is put back because the control test expects 24 as the reference voltage.
                dataExchange.WriteSingleValue(0, 0, 0x2016, 3, 24f);
            }
        }

        // Background tasks started by Startup (job 20): connect at startup, HMI settings announced to the device
        [Fact]
        public async Task Startup_announces_the_hmi_and_the_active_interface_to_the_device()
        {
            Assert.True((bool)await factory.GetResultAsync("/api/UnitTest/SettingsAnnouncer/Running"));
            // A length of -1 reads the whole value. The MAC address and the interface name must
            // have been written by the startup tasks.
            Assert.Equal(0, factory.Device.Store.Read(0x2214, 3, -1, out byte[] hmiMac));   // HMI MAC address
            Assert.NotEmpty(hmiMac);
            Assert.Equal(0, factory.Device.Store.Read(0x2094, 8, -1, out byte[] interfaceName));
            Assert.NotEmpty(interfaceName);
        }
    }

    /// <summary>The G5 API (009) on a system object of its own against a stand-in of its own.</summary>
    [Collection("Device")]
    public class DeviceConnectionLossTests
    {
        [Fact]
        public void Stopping_the_device_disconnects_the_system()
        {
            using var device = new TopConDeviceServer();
            device.Start(0);
            G5FactorySystem system = G5FactorySystem.CreateSystem();
            var changes = new List<bool>();
            system.ConnectionChanged += connected => changes.Add(connected);
            // Connects with 2000 as the added argument. Every change of connection state is
            // appended to changes.
            Assert.True(system.Connect("127.0.0.1", (ushort)device.Port, 2000));

            device.Stop();
            // Polls for at most 50 × 100 ms = 5 s and stops early once the system reports
            // disconnected.
            for (int i = 0; i < 50 && system.IsConnected(); i++)
            {
                Thread.Sleep(100);
            }

            Assert.False(system.IsConnected());
            // The first change recorded is the connect and the last is the loss after the device
            // stopped.
            Assert.True(changes.First());
            Assert.False(changes.Last());
        }
    }
}
