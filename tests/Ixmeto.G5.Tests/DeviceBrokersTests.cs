/*
 * Integration tests that drive device brokers over a real connection to a local device server and
 * check how device values read back as web model values. DeviceConnection starts the server,
 * builds settings pointing at its port and connects once. Through IClassFixture, xUnit shares that
 * one instance across all tests of DeviceBrokersTests and disposes it afterwards. Each test writes
 * raw values into the server's store with Set and then calls a broker getter, so the read returns
 * what the test has just written. Most checks go through AssertEveryDeviceValueMapsByName, which
 * pairs device and web enums by member name.
 */
using Ixmeto.G5.IncidentResources;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using Ixmeto.G5.WebAPI.TopConDeviceServices;
using Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers;
using Microsoft.Extensions.Configuration;
using TopConDevice;
using Xunit;
using Common = Ixmeto.G5.Common;

namespace Ixmeto.G5.Tests
{
    /// <summary>
    /// The device brokers of 022 over the G5 API (009), connected by ConnectionManagerDev to the device stand-in
    /// on a free port of 127.0.0.1. One connection for the class: the API is a process-wide singleton.
    /// </summary>
    public sealed class DeviceConnection : IDisposable, IHmiSettingsAnnouncer, IRealTimeSynchronizer
    {
        public TopConDeviceServer Device { get; } = new TopConDeviceServer();
        public IWebApiSettings Settings { get; }
        public ConnectionManagerDev Connection { get; }

        public DeviceConnection()
        {
            // Port 0 lets the server pick a free port, which Device.Port then reports for the
            // settings below.
            Device.Start(0);
            // Settings come from an in-memory configuration that points at the server just
            // started.
            Settings = new HmiWebApiSettings(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["Unittest"] = "true",
                ["TopConDeviceIp"] = "127.0.0.1",
                ["TopConDevicePort"] = Device.Port.ToString(),
            }).Build());
            // The fixture itself serves as settings announcer and real-time synchronizer; its four
            // interface methods below only return true, so connecting does not depend on them.
            Connection = new ConnectionManagerDev(Settings, this, this);
            // A failed connection fails fixture creation and, with it, every test of the class.
            Assert.True(Connection.ConnectToTopConDevice());
        }

        /// <summary>
        /// Writes the four bytes BitConverter produces for an int, in this machine's byte order, to
        /// the given object in the server's store.
        /// </summary>
        public void Set(ushort index, byte subIndex, int value) => Device.Store.Write(index, subIndex, BitConverter.GetBytes(value));

        public bool AnnounceAllHmiSettingsToDevice() => true;
        public bool AnnounceChangingSettingsToDevice() => true;
        public bool SetApplicationType() => true;
        public bool SetG5TimeToHmi() => true;

        public void Dispose()
        {
            // Disconnecting before the server is disposed lets the connection close while the
            // other end still exists.
            Connection.DisconnectFromTopConDevice();
            Device.Dispose();
        }
    }

    public class DeviceBrokersTests : IClassFixture<DeviceConnection>
    {
        private readonly DeviceConnection device;

        public DeviceBrokersTests(DeviceConnection device) => this.device = device;

        /// <summary>
        /// Writes each value of the device enum TDevice to the object and expects the broker to report the web
        /// member of the same name, or a failed read where the web enum has no such member.
        /// </summary>
        private void AssertEveryDeviceValueMapsByName<TDevice, TWeb>(ushort index, byte subIndex, Func<(bool, TWeb)> read)
            where TDevice : struct, Enum where TWeb : struct, Enum
        {
            // Enum.GetValues returns every defined member of TDevice, so a new device member is
            // covered without changing the test.
            foreach (TDevice value in Enum.GetValues<TDevice>())
            {
                // Convert.ToInt32 yields the member's numeric value, the raw value the device
                // holds.
                device.Set(index, subIndex, Convert.ToInt32(value));
                (bool ok, TWeb web) = read();
                // Matching by name lets the numeric values of the two enums differ; only members
                // with no web counterpart must come back as a failed read.
                if (Enum.IsDefined(typeof(TWeb), value.ToString()))
                {
                    Assert.True(ok, $"{typeof(TDevice).Name}.{value}");
                    Assert.Equal(value.ToString(), web.ToString());
                }
                else
                {
                    // The message names the device member and the web value that came back despite
                    // the failed read.
                    Assert.False(ok, $"{typeof(TDevice).Name}.{value} read as {web}");
                }
            }
        }

        [Fact]
        public void Control_broker_reports_controller_status_control_mode_and_origin_of_every_device_value()
        {
            // One broker serves all four checks; each check writes its own object before reading,
            // so their order does not matter.
            var control = new ControlValueBrokerDev(null, device.Connection, null, null, device.Settings);

            AssertEveryDeviceValueMapsByName<Common.ControllerStatus, ControlModel.ControllerStatus>(0x2043, 1, control.GetActControllerStatus);
            AssertEveryDeviceValueMapsByName<Common.ControllerMode, ControlModel.ControlMode>(0x2016, 0x0E, control.GetActualControlMode);
            AssertEveryDeviceValueMapsByName<Common.EquipmentUnderTestControlMode, ControlModel.EutControlMode>(0x2016, 0x18, control.GetActualEutControlMode);
            AssertEveryDeviceValueMapsByName<Common.ReferenceValueOrigin, ControlModel.ReferenceValueOrigin>(0x2017, 3, control.GetReferenceVoltageSource);
        }

        [Fact]
        public void System_broker_reports_state_residual_voltage_and_role_of_every_device_value()
        {
            var system = new SystemValueBrokerDev(null, device.Connection, null, new GlobalIncidentResources(), device.Settings);

            AssertEveryDeviceValueMapsByName<Common.G5State, SystemModel.G5SystemState>(0x2000, 2, system.GetTopConSystemState);
            AssertEveryDeviceValueMapsByName<Ixmeto.Common.DeviceControl.Role, SystemModel.DeviceRole>(0x200E, 5, system.GetTopConDeviceRole);
            // Residual voltage is a plain flag: 1 reads as LevelExceeded and 0 as
            // LevelNotExceeded.
            device.Set(0x2020, 8, 1);
            Assert.Equal((true, SystemModel.ResidualVoltageState.LevelExceeded), system.GetResidualVoltageState());
            device.Set(0x2020, 8, 0);
            Assert.Equal((true, SystemModel.ResidualVoltageState.LevelNotExceeded), system.GetResidualVoltageState());
        }

        [Fact]
        public void Function_generator_broker_reports_the_state_of_every_device_value()
        {
            var funcGen = new FuncGenValueBrokerDev(null, device.Connection, device.Settings);
            AssertEveryDeviceValueMapsByName<Common.FunctionGeneratorState, FuncGenModel.FuncGenState>(0x2062, 0x0F, funcGen.GetFuncGenState);
        }

        [Fact]
        public void Function_generator_recommends_the_preview_for_the_frequency_on_the_device_now()
        {
            // The broker starts at 50 Hz: 50 sine periods in 1 s need 400 pixels, the 1 Hz set here 8.
            var funcGen = new FuncGenValueBrokerDev(null, device.Connection, device.Settings);
            // Base function and frequency are written first, so the device holds 1 Hz when the
            // preview type is determined.
            Assert.True(funcGen.SetBaseFunction(FuncGenModel.BaseFunctionType.Sine));
            Assert.True(funcGen.SetFrequency(1f));
            funcGen.SetAvailablePixel(100);
            funcGen.SetPreviewTime(new PreviewTime { StartTime = 0, Duration = 1 });

            // With 100 pixels available, the 400 needed at the starting 50 Hz would not fit but
            // the 8 needed at 1 Hz do. Getting Regular therefore shows that the device's current
            // frequency is used.
            Assert.Equal((true, FuncGenModel.RecommendedPreviewType.Regular), funcGen.DetermineOptimalPreviewType());
        }

        [Fact]
        public void Quadrant_mode_of_the_device_maps_to_the_web_mode_of_the_same_quadrants()
        {
            var refSettings = new ConfigRefValueSettingsBrokerDev(null, device.Connection, device.Settings);
            // Here the mapping is not by name: device Q4 reads as web Q4Only, while Bidirectional
            // keeps its name.
            device.Set(0x2016, 0x13, (int)Common.QuadrantMode.Q4);
            Assert.Equal((true, ConfigRefValueSettingsModel.QuadrantMode.Q4Only), refSettings.GetQuadrantMode());
            device.Set(0x2016, 0x13, (int)Common.QuadrantMode.Bidirectional);
            Assert.Equal((true, ConfigRefValueSettingsModel.QuadrantMode.Bidirectional), refSettings.GetQuadrantMode());
        }

        [Fact]
        public void Connection_manager_without_a_socket_timeout_reports_the_connection()
        {
            // Settings with no device address or port, and a socket timeout of -1.
            var settings = new HmiWebApiSettings(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["Unittest"] = "true",
                ["SocketTimeoutMs"] = "-1",
            }).Build());
            // No connect call is made on this new manager, which gets the fixture as announcer and
            // synchronizer; the expected true relies on the connection the fixture opened.
            Assert.True(new ConnectionManagerDev(settings, device, device).IsConnectedToTopConDevice());
        }

        [Theory]
        [InlineData(0x00190C05u, Incident.IncidentType.Error)]   // code 5, group 3, type 1
        [InlineData(0x001A0C06u, Incident.IncidentType.Warning)] // code 6, group 3, type 2
        [InlineData(0x00180C07u, null)]                          // type 0: no incident, left out
        public void Incidents_of_the_device_are_listed_with_type_group_code_and_text(uint incident, Incident.IncidentType? type)
        {
            var system = new SystemValueBrokerDev(null, device.Connection, null, new GlobalIncidentResources(), device.Settings);
            // The raw incident word goes to sub-index 3 of 0x2000. Sub-index 4 is set to 0 in
            // every case because all cases share one device store.
            device.Set(0x2000, 3, (int)incident);
            device.Set(0x2000, 4, 0);

            var list = system.ReadIncidents();

            // A type of 0 yields an empty list rather than an entry with no type.
            if (type == null)
            {
                Assert.Empty(list);
                return;
            }
            var single = Assert.Single(list);
            Assert.Equal(type, single.Type);
            // Number is the group, 3 in each case.
            Assert.Equal(3, single.Number);
            // The code is the low ten bits, compared as a decimal string: 0x0C05 & 0x3FF is 5, and
            // 0x0C06 & 0x3FF is 6.
            Assert.Equal((incident & 0x3FF).ToString(), single.Code);
            // Every listed incident must carry a message text.
            Assert.False(string.IsNullOrEmpty(single.Message));
        }
    }
}
