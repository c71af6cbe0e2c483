using System.IO;
using System.Text;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.BootStrapping;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using TopConDevice;
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The object directories (007 loader, 013 resources and mappings) and the device I/O of 013
/// (TopCon5Io, value item factories) over the device stand-in.
/// </summary>
public class ObjectDirectoryTests
{
    [Fact]
    public void EmbeddedDirectories_ResolveEveryMappedObject_WithItsType()
    {
        // The builder supplies one configuration per board type from the embedded directories, and
        // Init makes the repository answer from them.
        var builder = new DeviceObjectItemsBuilder(TopControl5DeviceControlLogging.Instance.AssemblyLogger);
        DeviceObjectItemRepository.Instance.Init(builder);

        // A lookup by board type, function group and function object gives the directory entry:
        // device type 200, object 0x2022/2, UInt16.
        IDeviceObjectItem item = DeviceObjectItemRepository.Instance.GetDeviceObjectItem(G5DeviceType.ControllerBoard, EFunctionsGroups.DeviceOverview, EFunctionObject.NumberOfComponents);
        Assert.Equal(200, item.DeviceType);
        Assert.Equal(0x2022, item.ObjectGroupIndex);
        Assert.Equal(2, item.ObjectIndex);
        Assert.Equal(DataType.UInt16, item.DataType);
        // Every template of every configuration must carry a resolved item, so a directory that
        // misses any mapped object fails here.
        foreach (IDeviceObjectItemsConfiguration configuration in builder.Configurations)
        {
            Assert.All(configuration.DeviceObjectItemTemplates.TemplateList, mapper => Assert.NotNull(mapper.DeviceObjectItem));
        }
    }

    [Fact]
    public void Load_RejectsAnObjectGivenTwice_NamingTheLine()
    {
        var text = "board 200 ControllerBoard\n0x2022 2 UInt16 Read 1 A\n0x2022 2 UInt16 Read 1 B\n";
        var e = Assert.Throws<InvalidDataException>(() => DeviceObjectDirectoryFile.Load(new MemoryStream(Encoding.ASCII.GetBytes(text))));
        Assert.StartsWith("line 3:", e.Message);
    }

    [Fact]
    public void TimeStamp_ReadsOnlyItsOwnElementFromADocument()
    {
        var xml = "<Header><TimeStamp SerializationVersion=\"0.0.0.1\"><UtcDate>2024-05-01T13:45:00</UtcDate>" +
                  "<LocalDate>2024-05-01T15:45:00</LocalDate></TimeStamp><Name>CTR</Name></Header>";
        // ReadToDescendant leaves the reader on the TimeStamp start tag, which is where ReadXml
        // expects to begin.
        using var reader = System.Xml.XmlReader.Create(new StringReader(xml));
        Assert.True(reader.ReadToDescendant("TimeStamp"));
        var timeStamp = new TimeStamp();

        timeStamp.ReadXml(reader);

        // Both dates are taken as written in the XML, with no conversion between them.
        Assert.Equal(new DateTime(2024, 5, 1, 13, 45, 0), timeStamp.UtcDate);
        Assert.Equal(new DateTime(2024, 5, 1, 15, 45, 0), timeStamp.LocalDate);
        // After ReadXml the reader sits on the sibling Name element, so a caller can go on reading
        // the rest of the header.
        Assert.Equal("Name", reader.Name);
    }

    [Fact]
    public void ConnectedController_GivesEachCallerOneValueItemOfTheRequestedWidth()
    {
        using var device = new TopConDeviceServer();
        var (io, factory) = NewTopCon5Io();
        Assert.True(io.Connect(Channel(device)));
        Assert.Equal(G5DeviceType.ControllerBoard, io.DeviceType);
        var request = new RequestData(200, 0x2016, 2, 0, 0);

        // Asking for a float gives a 32-bit item, and a second request by caller 1 for the same
        // object returns that same instance.
        var item = Assert.IsType<ValueItem32Bit>(factory.GetValueItem<float>(1, request, true, DeviceIoSink.AsyncReadWrite));
        Assert.Same(item, factory.GetValueItem<float>(1, request, null, DeviceIoSink.AsyncReadWrite));
        Assert.Equal((0x2016, 2), (item.GetIndex(), item.GetSubIndex()));
        // Setting the value and calling Update on caller 1's item writes 12.5 to the device.
        // Caller 2's separate item then reads it back with its own Update.
        item.FloatValue = 12.5f;
        item.Update();
        var other = Assert.IsType<ValueItem32Bit>(factory.GetValueItem<float>(2, request, null, DeviceIoSink.AsyncReadWrite));
        Assert.NotSame(item, other);
        other.Update();
        Assert.Equal(12.5f, other.FloatValue);
        // A length of -1 reads the whole stored value, here the four little-endian bytes of the
        // float.
        device.Store.Read(0x2016, 2, -1, out byte[] stored);
        Assert.Equal(BitConverter.GetBytes(12.5f), stored);
        // The same object asked for as ushort gives a 16-bit item.
        Assert.IsType<ValueItem16Bit>(factory.GetValueItem<ushort>(1, request, null, DeviceIoSink.Hardware));
        io.Disconnect();
    }

    [Fact]
    public void ConnectedController_ReadsAnEightBitParameterThroughItsSixteenBitItem()
    {
        using var device = new TopConDeviceServer();
        var (io, _) = NewTopCon5Io();
        Assert.True(io.Connect(Channel(device)));
        device.Store.Write(0x2016, 7, BitConverter.GetBytes((ushort)0x00FE));

        Assert.Equal((byte)0xFE, io.ReadParameter(new DeviceParameter<byte>(200, 0x2016, 7), TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId, 1));
        Assert.Equal((sbyte)-2, io.ReadParameter(new DeviceParameter<sbyte>(200, 0x2016, 7), TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId, 1));
        io.Disconnect();
    }

    [Fact]
    public void ConnectionMonitor_StartedAgainRightAfterStop_KeepsSendingHeartbeats()
    {
        var heartbeats = 0;
        // The fake counts each heartbeat call with Interlocked, because the monitor calls it off
        // the test thread; it always returns true. The interval is 50 ms.
        var monitor = new ConnectionMonitor(Fake<IDeviceConnectionMonitoring>.Create((m, a) => Interlocked.Increment(ref heartbeats) > 0), TimeSpan.FromMilliseconds(50));
        monitor.Start();
        Thread.Sleep(100);
        monitor.Stop();
        // Start comes straight after Stop. The count is sampled 150 ms later and must still grow
        // over the next 300 ms, so the heartbeats did not stop with the earlier Stop.
        monitor.Start();
        Thread.Sleep(150);
        var afterRestart = Volatile.Read(ref heartbeats);
        Thread.Sleep(300);

        Assert.True(Volatile.Read(ref heartbeats) > afterRestart);
        monitor.Stop();
    }

    [Fact]
    public void Connect_RefusesADeviceTypeOtherThanControllerOrConverter()
    {
        // Device type 202 is neither a controller nor a converter, so Connect returns false and
        // IsConnected stays false.
        using var device = new TopConDeviceServer { DeviceType = 202 };
        var (io, _) = NewTopCon5Io();
        Assert.False(io.Connect(Channel(device)));
        Assert.False(io.IsConnected);
    }

    private static (TopCon5Io, ValueItemFactoryBase) NewTopCon5Io()
    {
        // The real value factory and the value item factory are shared by the helper and
        // TopCon5Io, and the factory is returned so tests can fetch the items the I/O creates.
        var realValueItemFactory = new RealValueItemFactoryBase(new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
        var factory = new ValueItemFactoryBase(realValueItemFactory);
        var io = new TopCon5Io(new ValueItemHelperBase(factory), factory, realValueItemFactory, new CallerIdFactoryBase(), TopControl5DeviceControlLogging.Instance.AssemblyLogger);
        return (io, factory);
    }

    /// <summary>A channel to the device stand-in, started on a free port of 127.0.0.1.</summary>
    private static EthernetCommunication Channel(TopConDeviceServer device)
    {
        // Port 0 makes the server take a free port, which device.Port then reports. AbortOnError
        // makes the channel give up after a failed exchange.
        device.Start(0);
        var comm = new EthernetCommunication();
        comm.SetConnectionConfig(new EthConfig { TargetIpAddressString = "127.0.0.1", TargetPortNr = device.Port, AnswerTimeout = 3000, AbortOnError = true });
        return comm;
    }
}
