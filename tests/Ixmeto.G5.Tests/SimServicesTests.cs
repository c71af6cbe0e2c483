/*
 * Exercises the Web API simulation brokers directly, without a host. CreateBroker wires a
 * ControlValueBrokerSim to a ConnectionManagerSim, to the config-sensing and function-generator
 * sim brokers, and to settings built from an in-memory configuration. Tests then drive it through
 * setters, UpdateValues and GetModelValues. Setters succeed only after ConnectToTopConDevice has
 * been called on the shared connection. A recording propagator captures what the update task
 * pushes, so a test can check that pushes begin with StartUpdate and end with StopUpdate. Other
 * tests cover the sine envelope, the ModuleType setting, the settings model time and
 * exhibition-mode replay.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using Ixmeto.G5.WebAPI.SimServices;
using Ixmeto.G5.WebAPI.SimServices.Brokers;
using Ixmeto.G5.WebAPI.SimServices.FuncGen;
using Microsoft.Extensions.Configuration;
using Xunit;

namespace Ixmeto.G5.Tests
{
    public class SimServicesTests
    {
        /// <summary>
        /// Stands in for the control propagator and keeps every pushed message in a concurrent
        /// queue, since pushes may arrive from the update task while the test reads the queue.
        /// </summary>
        private sealed class RecordingPropagator : IControlValuePropagator
        {
            public readonly ConcurrentQueue<string> Messages = new();
            public Task SendMessageToAllAsync(string message) { Messages.Enqueue(message); return Task.CompletedTask; }
        }

        // The control broker joined with its sim neighbours as Startup registers them in simulation mode.
        private static (ControlValueBrokerSim broker, ConnectionManagerSim connection, RecordingPropagator propagator) CreateBroker(bool exhibition = false)
        {
            // Every configuration here sets Unittest. ExhibitionMode switches the control broker
            // to replay the drive cycle, which the last test checks.
            var config = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["Unittest"] = "true", ["ExhibitionMode"] = exhibition ? "true" : "false",
            }).Build();
            var settings = new HmiWebApiSettings(config);
            var connection = new ConnectionManagerSim();
            var propagator = new RecordingPropagator();
            // Only the control broker reports to the recording propagator. Its two neighbours
            // share the same connection and settings but send to a propagator that discards
            // everything.
            var broker = new ControlValueBrokerSim(propagator, connection,
                new ConfigSensingValueBrokerSim(new SilentPropagator(), connection, settings),
                new FuncGenValueBrokerSim(new SilentPropagator(), connection, settings), settings);
            return (broker, connection, propagator);
        }

        /// <summary>
        /// One class serves all three neighbour propagator interfaces, because each needs only
        /// SendMessageToAllAsync and no test inspects their output.
        /// </summary>
        private sealed class SilentPropagator : IFuncGenValuePropagator, IConfigSensingValuePropagator, ISettingsValuePropagator
        {
            public Task SendMessageToAllAsync(string message) => Task.CompletedTask;
        }

        [Fact]
        public void ValueSetIsWhatGetterAndModelGiveBack()
        {
            var (broker, connection, _) = CreateBroker();
            // Setters are refused until the shared sim connection is connected, as the next test
            // shows.
            connection.ConnectToTopConDevice();

            Assert.True(broker.SetReferenceVoltage(123.5f));
            Assert.Equal((true, 123.5f), broker.GetActualReferenceVoltage());

            // The model is read after UpdateValues and must carry both the connected flag and the
            // value set through the setter.
            Assert.True(broker.UpdateValues());
            var (connected, model) = broker.GetModelValues();
            Assert.True(connected);
            Assert.Equal(123.5f, Assert.IsType<ControlModel>(model).ReferenceVoltage);
        }

        [Fact]
        public void SetterIsRefusedWhileNotConnected()
        {
            var (broker, _, _) = CreateBroker();

            Assert.False(broker.SetReferenceVoltage(123.5f));
            var (ok, value) = broker.GetActualReferenceVoltage();
            Assert.False(ok);
            // While disconnected, the getter reports failure but still returns a value, 200.0, not
            // the refused 123.5.
            Assert.Equal(200.0f, value);
        }

        [Fact]
        public void UpdateTaskPushesModelOnlyWhileActive()
        {
            var (broker, connection, propagator) = CreateBroker();
            connection.ConnectToTopConDevice();
            broker.SetReferenceVoltage(321.5f);
            // A 20 ms interval makes the first push arrive well within the polling window. The 100
            // ms sleep before StartUpdate shows that nothing is pushed until the task starts.
            broker.UpdateIntervallMs = 20;

            Thread.Sleep(100);
            Assert.Empty(propagator.Messages);

            Assert.True(broker.StartUpdate());
            // Polls for up to 5 s for the first push instead of sleeping a fixed time.
            var sw = Stopwatch.StartNew();
            while (propagator.Messages.IsEmpty && sw.ElapsedMilliseconds < 5000) Thread.Sleep(10);
            Assert.True(broker.IsUpdateActive());
            Assert.True(propagator.Messages.TryPeek(out var message));
            Assert.Contains("321.5", message);

            broker.StopUpdate();
            Assert.False(broker.IsUpdateActive());
            // After StopUpdate the count is taken and must not change over 150 ms, which is more
            // than seven 20 ms intervals.
            var pushed = propagator.Messages.Count;
            Thread.Sleep(150);
            Assert.Equal(pushed, propagator.Messages.Count);
        }

        [Fact]
        public void SineEnvelopeHoldsTheWholeCurve()
        {
            var model = new FuncGenModel { BaseFunction = FuncGenModel.BaseFunctionType.Sine, PeakValue = 10, Offset = 5, CycleTime = 0.001f, Frequency = 100 };
            var generator = GeneratorFactory.Instance.GetGenerator(model);

            // Pairs each generated sample with its envelope bound by position, and requires every
            // sample of the sine (peak 10 around offset 5) to lie within its lower and upper
            // limit.
            Assert.All(generator.Generate().Zip(generator.GenerateEnvelopeValues()), p => Assert.InRange(p.First, p.Second.Lower, p.Second.Upper));
        }

        [Fact]
        public void ModuleTypeSettingSelectsLinuxKindsAndFallsBackToHmi()
        {
            static HmiWebApiSettings.HmiModuleType Read(string value) => new HmiWebApiSettings(new ConfigurationBuilder()
                .AddInMemoryCollection(new Dictionary<string, string> { ["Unittest"] = "true", ["ModuleType"] = value }).Build()).ModuleType;

            Assert.Equal(HmiWebApiSettings.HmiModuleType.HardwareLinux, Read("4"));
            // The value 4 selects HardwareLinux, while 42 yields the Hmi fallback instead of
            // failing.
            Assert.Equal(HmiWebApiSettings.HmiModuleType.Hmi, Read("42"));
        }

        [Fact]
        public void SettingsModelHoldsTheDeviceTimeUnrounded()
        {
            var settings = new HmiWebApiSettings(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["Unittest"] = "true" }).Build());
            var connection = new ConnectionManagerSim();
            connection.ConnectToTopConDevice();
            var broker = new SettingsValueBrokerSim(new SilentPropagator(), connection, new HmiModuleNetworkManagerSim(), new TopConDeviceNetworkManagerSim(connection), settings);

            // The model's UnixUtcTime is compared as a double against two UtcTime readings taken
            // before and after UpdateValues, so it must lie in that interval.
            ulong before = broker.GetUtcTime().UtcTime;
            broker.UpdateValues();
            ulong after = broker.GetUtcTime().UtcTime;
            Assert.InRange((double)Assert.IsType<SettingsModel>(broker.GetModelValues().Item2).UnixUtcTime, before, after);
        }

        [Fact]
        public void ExhibitionModeReplaysTheDriveCycle()
        {
            // First row of driveCycle.csv: 0 A at 760 V.
            var (broker, connection, _) = CreateBroker(exhibition: true);
            connection.ConnectToTopConDevice();

            broker.UpdateValues();
            var model = Assert.IsType<ControlModel>(broker.GetModelValues().Item2);
            // In exhibition mode the actual values come from the drive cycle, so after one update
            // the model shows its first row.
            Assert.Equal(760.0f, model.ActualVoltage);
            Assert.Equal(0.0f, model.ActualCurrent);
        }
    }
}
