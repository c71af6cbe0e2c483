/*
 * Tests for device value items, gridfile and varfile models, and scope configuration files, run
 * against RecordingDevice rather than a connected device. RecordingDevice is a DispatchProxy for
 * IDeviceCommunication, so every interface call lands in Invoke. Invoke answers the talk version,
 * the connection check and 16-bit parameter reads and writes from an in-memory store, and it logs
 * each write. A test creates one with a talk version, wraps the channel in a CommChannelProxy and
 * hands it to value items, then checks the items' values and results and the recorded writes. File
 * tests write temporary files under GUID names and delete them in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Models;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.Models.Scope.Data;
using Ixmeto.Common.DeviceControl.Models.VariableFiles;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Xunit;

namespace Ixmeto.G5.Tests
{
    /// <summary>
    /// A device double: a store of 16-bit values by (index, subindex) that records every write.
    /// Members the value items do not call return their default.
    /// </summary>
    public class RecordingDevice : DispatchProxy
    {
        /// <summary>
        /// Returned for the TalkVersion getter.
        /// </summary>
        public byte Version;
        /// <summary>
        /// Values by index and subindex; reading a key that is not present fails with
        /// ETalkResultParameterNotExist.
        /// </summary>
        public readonly Dictionary<(ushort, byte), ushort> Store = new();
        /// <summary>
        /// Every write call is logged, whether or not WriteAnswer lets it reach the store.
        /// </summary>
        public readonly List<(ushort Index, byte SubIndex, ushort Value)> Writes = new();
        /// <summary>
        /// Result of every write; any value other than ESuccess leaves Store unchanged.
        /// </summary>
        public CommResultT WriteAnswer = CommResultT.ESuccess;

        /// <summary>
        /// DispatchProxy.Create returns one object that both implements IDeviceCommunication and is
        /// a RecordingDevice, so the same instance is returned twice: once as channel and once as
        /// device.
        /// </summary>
        public static (IDeviceCommunication, RecordingDevice) Create(byte talkVersion)
        {
            var channel = Create<IDeviceCommunication, RecordingDevice>();
            var device = (RecordingDevice)(object)channel;
            device.Version = talkVersion;
            return (channel, device);
        }

        /// <summary>
        /// Handles each interface call by method name. The key comes from an IRequestData first
        /// argument, or else from a ushort index and byte subindex as the first two arguments;
        /// otherwise it is (0, 0).
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
        {
            (ushort, byte) key = args?.Length > 0 && args[0] is IRequestData r ? (r.Index, r.SubIndex)
                : args?.Length > 1 && args[0] is ushort i ? (i, (byte)args[1]) : default;
            switch (method.Name)
            {
                // Property getters reach Invoke under their accessor name, hence get_TalkVersion.
                case "get_TalkVersion": return Version;
                case "IsConnected": return true;
                case "MonSetParam16Bit":
                    // The value to write is the last argument, taken in its unsigned 16-bit form.
                    var value = ((Value16Bit)args[^1]).UnsignedInt;
                    Writes.Add((key.Item1, key.Item2, value));
                    if (WriteAnswer == CommResultT.ESuccess) Store[key] = value;
                    return WriteAnswer;
                case "MonGetParam16Bit":
                    // The last argument is a by-reference parameter; DispatchProxy passes the
                    // value assigned to args[^1] back to the caller. That value is 0 when the key
                    // is absent.
                    args[^1] = new Value16Bit { UnsignedInt = Store.GetValueOrDefault(key) };
                    return Store.ContainsKey(key) ? CommResultT.ESuccess : CommResultT.ETalkResultParameterNotExist;
            }
            // Any other call gets a default: zero for value-type results, and null for void and
            // reference types.
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? System.Activator.CreateInstance(method.ReturnType) : null;
        }
    }

    public class DeviceControlTests
    {
        private static CommChannelProxy Proxy(IDeviceCommunication channel) => new CommChannelProxy { CommChannel = channel };

        [Fact]
        public void ValueItem_WriteThenRead_GoesToTheDeviceAndBack()
        {
            // Talk version 0x30: RealValueItemBase through the real value item updater.
            var (channel, device) = RecordingDevice.Create(0x30);
            var request = new RequestData(200, 0x2010, 3, 0, 0);
            var item = new RealValueItem16Bit(request, "Controller", Proxy(channel), null, new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
            item.UnsignedValue = 1234;
            Assert.Equal(CommResultT.ESuccess, item.Update());
            // A second item on the same request reads the value back from the store, showing the
            // write arrived under 0x2010, 3.
            var reader = new RealValueItem16Bit(new RequestData(200, 0x2010, 3, 0, 0), "Controller", Proxy(channel), null, new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
            Assert.Equal(CommResultT.ESuccess, reader.Update());
            Assert.Equal((ushort)1234, reader.UnsignedValue);

            // Talk version 0x20: IoValueItemBase through the IO updater.
            var (channel2, device2) = RecordingDevice.Create(0x20);
            var ioItem = new IoValueItem16Bit(0x2011, 1, "Controller", Proxy(channel2), null, new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
            ioItem.SignedValue = -2;
            Assert.Equal(CommResultT.ESuccess, ioItem.Update());
            // A signed -2 travels as its 16-bit two's complement: 65536 - 2 = 65534.
            Assert.Equal(65534, device2.Store[(0x2011, 1)]);

            // Each device logs exactly one write, so neither Update wrote twice and the reading
            // item wrote nothing.
            Assert.Equal(new[] { ((ushort)0x2010, (byte)3, (ushort)1234) }, device.Writes);
            Assert.Equal(new[] { ((ushort)0x2011, (byte)1, (ushort)65534) }, device2.Writes);
        }

        [Fact]
        public void ValueItem_RefusedWrite_ReportsTheDeviceCodeAndKeepsTheDeviceValue()
        {
            var (channel, device) = RecordingDevice.Create(0x30);
            // The device already holds 7, the value a refused write must leave in place.
            device.Store[(0x2012, 0)] = 7;
            device.WriteAnswer = CommResultT.ETalkGeneralError;
            var item = new RealValueItem16Bit(new RequestData(200, 0x2012, 0, 0, 0), "Controller", Proxy(channel), null, new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
            item.UnsignedValue = 99;

            Assert.Equal(CommResultT.ETalkGeneralError, item.Update());
            Assert.Equal(CommResultT.ETalkGeneralError, item.Result);
            // After the refused write, the item shows the device's 7, not the 99 it tried to
            // write, and has no write pending.
            Assert.Equal((ushort)7, item.UnsignedValue);
            Assert.False(item.NewValueToWrite);
        }

        /// <summary>
        /// Starts at 0 and is released once per handler call, so each Wait below consumes one
        /// notification.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim ChangeNotified = new(0);

        /// <summary>
        /// A static method used as a handler, so the test covers static subscribers as well as the
        /// lambda.
        /// </summary>
        private static void OnValueItemChanged(object sender, System.EventArgs e) => ChangeNotified.Release();

        [Fact]
        public void ValueItem_Changed_NotifiesStaticAndLaterSubscribers()
        {
            var (channel, device) = RecordingDevice.Create(0x30);
            // Storing 5 gives the Update below a value to read.
            device.Store[(0x2010, 3)] = 5;
            var item = new ValueItem16Bit(new RealValueItem16Bit(new RequestData(200, 0x2010, 3, 0, 0), "Controller", Proxy(channel), null, new IoValueUpdaterBase(), new RealValueItemUpdaterBase()));
            item.ValueItemChangedEvent += OnValueItemChanged;
            item.ValueItemChangedEvent += (s, e) => ChangeNotified.Release();
            item.Update();
            // Both Wait calls must succeed, one per handler; the 5000 ms timeouts allow for
            // notifications raised after Update returns.
            Assert.True(ChangeNotified.Wait(5000) && ChangeNotified.Wait(5000));
        }

        [Fact]
        public void ValueItem_RateOfASecondItemWithTheSameObject_CanBeChanged()
        {
            var (channel, _) = RecordingDevice.Create(0x20);
            var (realChannel, _) = RecordingDevice.Create(0x30);
            var updater = new IoValueUpdaterBase();
            var realUpdater = new RealValueItemUpdaterBase();
            // Two IO items on the same object 0x2011, 1 and two real items on the same request all
            // share one pair of updaters.
            var ioItems = new[] { 0, 1 }.Select(_ => new IoValueItem16Bit(0x2011, 1, "Controller", Proxy(channel), null, updater, realUpdater)).ToList();
            var realItems = new[] { 0, 1 }.Select(_ => new RealValueItem16Bit(new RequestData(200, 0x2010, 3, 0, 0), "Controller", Proxy(realChannel), null, updater, realUpdater)).ToList();
            foreach (var item in ioItems.Concat<IRealValueItemBase>(realItems))
            {
                // Setting the rate on the second item of each pair must also take effect, as the
                // next line reads back.
                item.UpdateRate = IoItemUpdateFrequencyT.E1Hz;
                Assert.Equal(IoItemUpdateFrequencyT.E1Hz, item.UpdateRate);
            }
        }

        [Fact]
        public void VerificationStatistics_CopiedFromReadWriteStatistics_KeepNotSupportedCounts()
        {
            var copy = new GridfileVerificationStatistics(new GridfileReadWriteStatistics { NotSupportedParameters = 2, NotSupportedVariables = 3 });
            // 2 unsupported parameters plus 3 unsupported variables give 5 unsupported items.
            Assert.Equal(5u, copy.NotSupportedItems);
        }

        [Fact]
        public void GridfileItem_FormatValueWithVerify_ShowsTheVerifiedValueOnce()
        {
            // 0x009A is hex for 154.
            var item = new GridfileItem(GridfileItem.GridfileItemType.Parameter) { Value = "154", VerifiedValue = "0x009A" };
            item.FormatValue(true);
            // Formatting with verify appends the verified value once, in parentheses after the
            // value.
            Assert.Equal("154 (0x009A)", item.DisplayValue);
        }

        [Fact]
        public void Varfile_WorVariables_TakeTheirTypeFromTheNamePrefix()
        {
            // A GUID in the name keeps concurrent runs from sharing the file.
            var path = Path.Combine(Path.GetTempPath(), $"vars-{System.Guid.NewGuid():N}.var");
            try
            {
                // Three lines come before the variables, and each variable line holds a name, WOR,
                // a $-prefixed address and 0. Prefix si gives SINT16, f gives FLOAT, s gives
                // UINT32, and no known prefix gives UINT16. Because siA also starts with s, si
                // must win over s.
                File.WriteAllLines(path, new[] { "2020-01-01", "Vars", "1.0", "siA,WOR,$10,0", "fVoltage,WOR,$12,0", "sCount,WOR,$14,0", "x,WOR,$16,0" });
                // Read reports failure through the out exception, which is expected to be null
                // here.
                var varfile = VarfileReader.Read(new FileInfo(path), out var exception);
                Assert.Null(exception);
                Assert.Equal(new[] { "SINT16", "FLOAT", "UINT32", "UINT16" }, varfile.Content.Select(c => c.Type));
            }
            finally
            {
                // Delete runs even when an assertion throws, so no temp file is left behind.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Boards differ only in the type string, which is passed as both the second and the fourth
        /// constructor argument.
        /// </summary>
        private static Board ScopeBoard(string type) => new Board(200, type, "SW6147.0001", type);

        [Fact]
        public void ScopeConfiguration_SavedAndLoadedBack_IsEqual()
        {
            var path = Path.Combine(Path.GetTempPath(), $"scope-{System.Guid.NewGuid():N}.g5scp");
            try
            {
                var board = ScopeBoard("ControllerBoard");
                var file = new ScopeConfigurationfile(board) { Path = path, Name = "Setup", Description = "test" };
                file.ScopeSettings.TimeResolution = 0.5f;
                file.ScopeSettings.TriggerMode = TriggerModeType.NegativeEdge;
                file.ScopeSettings.TriggerVarName = "Trigger";
                file.ScopeChannels = new List<ScopeChannel>
                {
                    new() { Id = 0, VarName = "U", VarAddress = 0x1234, DataType = "float", PerDivScale = 2.5, IsActive = true },
                    new() { Id = 1, VarName = "I", AddressOffset = 4, ScopeVariableUnit = "A" }
                };
                file.ScopeChannelDatas = new List<ScopeChannelData> { new() { Id = 0, Values = { [0] = 1.5, [0.05] = -2 } } };
                Assert.True(file.Save(true));

                // The board passed to the loading constructor becomes the settings' board, checked
                // with Assert.Same below.
                var loaded = new ScopeConfigurationfile(board, path, new Dictionary<TimeUnitType, double> { [TimeUnitType.Millisecond] = 0.0208 });
                // MessageError is the assertion message, so a failed load shows why.
                Assert.True(loaded.Initialized, loaded.MessageError);
                Assert.True(loaded.SubBoardTypeOk);
                // The saved file carries the current FileVersion.
                Assert.Equal(("Setup", "test", ScopeConfigurationfile.FileVersion), (loaded.Name, loaded.Description, loaded.Version));
                AssertSameProperties(file.ScopeSettings, loaded.ScopeSettings);
                Assert.Same(board, loaded.ScopeSettings.Board);
                Assert.Equal(2, loaded.ScopeChannels.Count());
                // Zip pairs channels by position, so channel order must survive the round trip.
                foreach (var (expected, actual) in file.ScopeChannels.Zip(loaded.ScopeChannels))
                {
                    AssertSameProperties(expected, actual);
                }
                // Channel data values are keyed by time, 0 and 0.05 here, and must match key for
                // key.
                Assert.Equal(file.ScopeChannelDatas.Single().Values, loaded.ScopeChannelDatas.Single().Values);

                // A board of another type refuses the file.
                var other = new ScopeConfigurationfile(ScopeBoard("ConverterBoard"), path, null);
                Assert.False(other.Initialized);
                Assert.False(other.SubBoardTypeOk);
                Assert.Contains("ControllerBoard", other.MessageError);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Compares every public property of the static type T that has a public setter; read-only
        /// properties are skipped.
        /// </summary>
        private static void AssertSameProperties<T>(T expected, T actual)
        {
            foreach (var property in typeof(T).GetProperties().Where(p => p.GetSetMethod() != null))
            {
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
            }
        }
    }
}
