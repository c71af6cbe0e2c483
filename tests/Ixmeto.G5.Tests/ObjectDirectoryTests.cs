using System.IO;
using System.Net;
using System.Net.Sockets;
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
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The object directories (007 loader, 013 resources and mappings) and the device I/O of 013
/// (TopCon5Io, value item factories) over a Talk device double on 127.0.0.1.
/// </summary>
public class ObjectDirectoryTests
{
    [Fact]
    public void EmbeddedDirectories_ResolveEveryMappedObject_WithItsType()
    {
        var builder = new DeviceObjectItemsBuilder(TopControl5DeviceControlLogging.Instance.AssemblyLogger);
        DeviceObjectItemRepository.Instance.Init(builder);

        IDeviceObjectItem item = DeviceObjectItemRepository.Instance.GetDeviceObjectItem(G5DeviceType.ControllerBoard, EFunctionsGroups.DeviceOverview, EFunctionObject.NumberOfComponents);
        Assert.Equal(200, item.DeviceType);
        Assert.Equal(0x2022, item.ObjectGroupIndex);
        Assert.Equal(2, item.ObjectIndex);
        Assert.Equal(DataType.UInt16, item.DataType);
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
    public void ConnectedController_GivesEachCallerOneValueItemOfTheRequestedWidth()
    {
        using var device = new TalkDevice(200);
        var (io, factory) = NewTopCon5Io();
        Assert.True(io.Connect(device.Channel()));
        Assert.Equal(G5DeviceType.ControllerBoard, io.DeviceType);
        var request = new RequestData(200, 0x2016, 2, 0, 0);

        var item = Assert.IsType<ValueItem32Bit>(factory.GetValueItem<float>(1, request, true, DeviceIoSink.AsyncReadWrite));
        Assert.Same(item, factory.GetValueItem<float>(1, request, null, DeviceIoSink.AsyncReadWrite));
        Assert.Equal((0x2016, 2), (item.GetIndex(), item.GetSubIndex()));
        item.FloatValue = 12.5f;
        item.Update();
        var other = Assert.IsType<ValueItem32Bit>(factory.GetValueItem<float>(2, request, null, DeviceIoSink.AsyncReadWrite));
        Assert.NotSame(item, other);
        other.Update();
        Assert.Equal(12.5f, other.FloatValue);
        Assert.Equal(4, device.Store[(0x2016, 2)].Length);
        Assert.IsType<ValueItem16Bit>(factory.GetValueItem<ushort>(1, request, null, DeviceIoSink.Hardware));
        io.Disconnect();
    }

    [Fact]
    public void Connect_RefusesADeviceTypeOtherThanControllerOrConverter()
    {
        using var device = new TalkDevice(202);
        var (io, _) = NewTopCon5Io();
        Assert.False(io.Connect(device.Channel()));
        Assert.False(io.IsConnected);
    }

    private static (TopCon5Io, ValueItemFactoryBase) NewTopCon5Io()
    {
        var realValueItemFactory = new RealValueItemFactoryBase(new IoValueUpdaterBase(), new RealValueItemUpdaterBase());
        var factory = new ValueItemFactoryBase(realValueItemFactory);
        var io = new TopCon5Io(new ValueItemHelperBase(factory), factory, realValueItemFactory, new CallerIdFactoryBase(), TopControl5DeviceControlLogging.Instance.AssemblyLogger);
        return (io, factory);
    }

    /// <summary>
    /// Answers the login with the given device type and keeps 16/32-bit parameters by (index,
    /// subindex); unknown ones answer 229 (parameter does not exist).
    /// </summary>
    private sealed class TalkDevice : IDisposable
    {
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
        private readonly short _deviceType;

        public TalkDevice(short deviceType)
        {
            _deviceType = deviceType;
            _listener.Start();
            Task.Run(Serve);
        }

        public Dictionary<(int, int), byte[]> Store { get; } = new();

        public EthernetCommunication Channel()
        {
            var comm = new EthernetCommunication();
            comm.SetConnectionConfig(new EthConfig
            {
                TargetIpAddressString = "127.0.0.1",
                TargetPortNr = ((IPEndPoint)_listener.LocalEndpoint).Port,
                AnswerTimeout = 3000,
                AbortOnError = true
            });
            return comm;
        }

        public void Dispose() => _listener.Stop();

        private void Serve()
        {
            try
            {
                using var client = _listener.AcceptTcpClient();
                var stream = client.GetStream();
                int sync;
                while ((sync = stream.ReadByte()) >= 0)
                {
                    bool v3 = sync == 0xA6;
                    int size = stream.ReadByte() | (v3 ? stream.ReadByte() << 8 : 0);
                    stream.ReadByte();
                    var body = new byte[size];
                    stream.ReadExactly(body);
                    int head = v3 ? 3 : 1;
                    var reply = body[..head].Concat(Answer(body[head - 1], body[head..])).ToArray();
                    var frame = new List<byte> { (byte)sync, (byte)reply.Length };
                    if (v3)
                    {
                        frame.Add((byte)(reply.Length >> 8));
                    }

                    frame.Add((byte)reply.Sum(b => b));
                    frame.AddRange(reply);
                    stream.Write(frame.ToArray());
                }
            }
            catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException)
            {
            }
        }

        private byte[] Answer(byte talkId, byte[] d)
        {
            if (talkId == 0x01)
            {
                return new byte[] { 0, 0x30, 4, 2, 1, 0xFF, 0, 0, (byte)_deviceType, (byte)(_deviceType >> 8) }.Concat(new byte[24]).ToArray();
            }

            var key = (d[0] | (d[1] << 8), (int)d[2]);
            if (talkId is 0x15 or 0x43)
            {
                Store[key] = d[3..];
                return new byte[] { 0 };
            }

            return Store.TryGetValue(key, out var value) ? new byte[] { 0 }.Concat(value.Take(talkId == 0x14 ? 2 : 4)).ToArray() : new byte[] { 229 };
        }
    }
}
