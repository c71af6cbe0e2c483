/*
 * Checks that every device object the system layer asks for by group and object name exists in the
 * directories. TopCon5System is built over DeviceDouble, a fake ITopConIo and value item helper
 * that keep object values in a dictionary. Connect raises the connection event the system
 * subscribed to, and the system then asks the repository for its objects. RecordingBuilder wraps
 * each real configuration so that every lookup is logged with "ok" or "not supported". The
 * repository is one shared instance, so the first test puts the unwrapped builder back when it
 * ends. The second test checks that VoltageOn writes 1 to object 0x2002/2 and that the directory
 * maps the voltage-on command there.
 */
using System.Reflection;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.Logging;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.BootStrapping;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Xunit;

namespace Ixmeto.G5.Tests
{
    /// <summary>
    /// Every class in this collection runs on its own, since all of them re-initialize the one
    /// shared repository.
    /// </summary>
    [CollectionDefinition(nameof(ObjectNamesTests), DisableParallelization = true)]
    public class ObjectNamesCollection { }

    /// <summary>
    /// 010 asks 013's repository for its device objects by its own group and object names; each must resolve.
    /// The repository is process-wide, so these tests run alone.
    /// </summary>
    [Collection(nameof(ObjectNamesTests))]
    public class ObjectNamesTests
    {
        [Fact]
        public void Every_object_the_system_its_devices_and_boards_ask_for_resolves()
        {
            // The inner builder gets a null logger. The wrapper sends every lookup through
            // Recording.
            var recorder = new RecordingBuilder(new DeviceObjectItemsBuilder(null));
            DeviceObjectItemRepository.Instance.Init(recorder);
            try
            {
                // A controller (one device, one converter board found in the module overview) and a converter alone.
                foreach (var deviceType in new[] { G5DeviceType.PoC, G5DeviceType.PoConSim })
                {
                    // PoC gives a controller whose module overview reports one converter board.
                    // PoConSim is the converter alone.
                    var device = new DeviceDouble(deviceType);
                    device.Values[(0x2023, 2)] = 1;      // ModuleOverview: one converter board,
                    device.Values[(0x2023, 3)] = 0x0001; // at device 0, board 1
                    // The system state reads Ready.
                    device.Values[(0x2000, 2)] = (int)G5State.Ready;
                    var system = new TopCon5System(device.Factory, device.Helper, device.TopConIo, ApplicationType.Factory);
                    // This raises the handler the system added to OnConnectionChanged, which
                    // starts its device and board discovery.
                    device.Connect();
                    Assert.Single(system.GetDevices());
                }
            }
            finally
            {
                // The unwrapped builder goes back even on failure, so later tests do not record
                // into this list.
                DeviceObjectItemRepository.Instance.Init(recorder.Inner);
            }

            // Checking for more than 1500 lookups shows that discovery reached the devices and
            // boards rather than stopping early.
            Assert.True(recorder.Requests.Count > 1500, $"only {recorder.Requests.Count} objects requested");
            // A converter board entry shows that the board from the module overview was set up.
            Assert.Contains(recorder.Requests, r => r.StartsWith(nameof(G5DeviceType.ConverterBoard)));
            var unsupported = recorder.Requests.Where(r => r.EndsWith("not supported")).ToList();
            Assert.Empty(unsupported);
        }

        [Fact]
        public void Voltage_on_writes_1_to_the_commands_object_0x2002_2()
        {
            DeviceObjectItemRepository.Instance.Init(new DeviceObjectItemsBuilder(null));
            var device = new DeviceDouble(G5DeviceType.ControllerBoard);

            Assert.True(new SystemCommands(device.Helper, device.TopConIo, null).VoltageOn(0));

            Assert.Equal((ushort)1, Convert.ToUInt16(device.Values[(0x2002, 2)]));
            var item = DeviceObjectItemRepository.Instance.GetDeviceObjectItem(G5DeviceType.ControllerBoard,
                EFunctionsGroups.FCT_GROUP_BOARD_FUNCTION, EFunctionObject.BRD_COMMAND_VOLTAGE_ON);
            Assert.Equal((0x2002, 2), (item.ObjectGroupIndex, item.ObjectIndex));
        }

        /// <summary>Wraps the real configurations and notes every (group, object) asked for and whether it resolved.</summary>
        private sealed class RecordingBuilder : IDeviceObjectItemsBuilder
        {
            public RecordingBuilder(IDeviceObjectItemsBuilder inner)
            {
                Inner = inner;
                // Every wrapper shares the one Requests list. It is already set here, because
                // property initializers run before the constructor body.
                Configurations = inner.Configurations.Select(c => (IDeviceObjectItemsConfiguration)new Recording(c, Requests)).ToList();
            }

            public IDeviceObjectItemsBuilder Inner { get; }
            public List<string> Requests { get; } = new();
            public IList<IDeviceObjectItemsConfiguration> Configurations { get; }
            public ILogging Logger => null;

            private sealed class Recording(IDeviceObjectItemsConfiguration inner, List<string> requests) : IDeviceObjectItemsConfiguration
            {
                public G5DeviceType DeviceType => inner.DeviceType;
                public IDeviceObjectItemTemplates DeviceObjectItemTemplates => inner.DeviceObjectItemTemplates;
                public IList<IDeviceObjectItem> GetDeviceObjectItemList(EFunctionsGroups functionsGroups) => inner.GetDeviceObjectItemList(functionsGroups);

                public IDeviceObjectItem GetDeviceObjectItem(EFunctionsGroups functionsGroups, EFunctionObject functionObject)
                {
                    var item = inner.GetDeviceObjectItem(functionsGroups, functionObject);
                    // Every wrapper adds to the same list, so each add is done under a lock on
                    // that list.
                    lock (requests) requests.Add($"{DeviceType} {functionsGroups}/{functionObject}: {(item == null ? "not supported" : "ok")}");
                    return item;
                }
            }
        }

        /// <summary>A connected device of the given type behind the value item helper: reads give the stored value or 0, writes store.</summary>
        private sealed class DeviceDouble
        {
            private ConnectionChangedDelegate _connectionChanged;

            public DeviceDouble(G5DeviceType deviceType)
            {
                // The fake ITopConIo reports connected and the given device type, and keeps the
                // handler passed to add_OnConnectionChanged. Every other member gives null.
                TopConIo = Fake<ITopConIo>.Create((m, a) => m.Name switch
                {
                    "get_IsConnected" => true,
                    "get_DeviceType" => deviceType,
                    "add_OnConnectionChanged" => _connectionChanged = (ConnectionChangedDelegate)a[0],
                    _ => null
                });
                Helper = Fake<IValueItemHelper>.Create((m, a) =>
                {
                    // Every helper call that returns bool gets false here.
                    if (m.ReturnType == typeof(bool)) return false; // no error is a connection problem
                    // A call qualifies only if its second argument is the request and it has a
                    // third argument for the value.
                    if (a.Length < 3 || a[1] is not IRequestData request) return null;
                    var key = (request.Index, request.SubIndex);
                    var type = m.GetParameters()[2].ParameterType;
                    // A value passed by value is a write and is stored under the request's (index,
                    // subindex). A by-ref value is a read: the stored value, or 0 or "" if none is
                    // stored, is converted to the parameter's element type. For example, the Ready
                    // state stored as int at (0x2000, 2) comes back as ushort when read as ushort.
                    // By-ref types other than value types or string are left as they are.
                    if (!type.IsByRef) Values[key] = a[2];
                    else if (type.GetElementType() is var t && (t.IsValueType || t == typeof(string))) a[2] = Convert.ChangeType(Values.GetValueOrDefault(key, t == typeof(string) ? "" : 0), t);
                    return CommResultT.ESuccess;
                });
                // The real value factory fake returns null for every call.
                Factory = new ValueItemFactoryBase(Fake<IRealValueItemFactory>.Create((m, a) => null));
            }

            /// <summary>
            /// Object values keyed by (index, subindex), preset by tests before Connect and filled
            /// in by writes.
            /// </summary>
            public Dictionary<(ushort, byte), object> Values { get; } = new();
            public ITopConIo TopConIo { get; }
            public IValueItemHelper Helper { get; }
            public ValueItemFactoryBase Factory { get; }

            /// <summary>
            /// Connecting means calling the stored handler with the fake I/O, just as a real
            /// connection change would.
            /// </summary>
            public void Connect() => _connectionChanged(TopConIo);
        }
    }
}
