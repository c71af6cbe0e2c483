using System.Net;
using System.Net.Sockets;
using Ixmeto.G5.Api;
using Ixmeto.G5.Api.System;
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The G5 API (009) as the device brokers drive it: G5FactorySystem connecting over TCP to a Talk double.
/// </summary>
public class G5ApiTests
{
    [Fact]
    public void Connect_IsRefusedForAnUnsupportedDeviceType()
    {
        using var device = new TalkDouble(deviceType: 7);
        var system = G5FactorySystem.CreateSystem();

        Assert.False(system.Connect("127.0.0.1", (ushort)device.Port));
        Assert.False(system.IsConnected());
    }

    [Fact]
    public void Connect_SucceedsForAController_AndLicensedCallsAreRefusedWithoutValidLicence()
    {
        using var device = new TalkDouble(deviceType: 200);
        var system = G5FactorySystem.CreateSystem();
        try
        {
            Assert.True(system.Connect("127.0.0.1", (ushort)device.Port));
            Assert.True(system.IsConnected());

            // The device reports no licence valid (0x2211/9 reads 0), so the base licence check refuses.
            var exception = Assert.Throws<G5ApiException>(() => system.GetCommands().SetVoltageOn());
            Assert.Equal(G5ApiResult.InvalidLicense, exception.Reason);
            // Quadrant 4 needs its own licence: refused before anything is written.
            exception = Assert.Throws<G5ApiException>(() => system.GetReferenceValues().SetQuadrantMode(Ixmeto.G5.Common.QuadrantMode.Q4));
            Assert.Equal(G5ApiResult.InvalidLicense, exception.Reason);
        }
        finally
        {
            system.Disconnect();
        }
    }

    /// <summary>
    /// A device answering 002's Talk frames (see ProtocolSwitch): the login with the given device type,
    /// parameter reads with the value last written or zeros.
    /// </summary>
    private sealed class TalkDouble : IDisposable
    {
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
        private readonly ushort _deviceType;
        private readonly Dictionary<(int, int), byte[]> _values = new();

        public TalkDouble(ushort deviceType)
        {
            _deviceType = deviceType;
            _listener.Start();
            _listener.BeginAcceptTcpClient(Accept, null);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Dispose() => _listener.Stop();

        private void Accept(IAsyncResult result)
        {
            try
            {
                var client = _listener.EndAcceptTcpClient(result);
                _listener.BeginAcceptTcpClient(Accept, null);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
            catch (Exception e) when (e is SocketException or ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using var _ = client;
            var stream = client.GetStream();
            try
            {
                int sync;
                while ((sync = stream.ReadByte()) >= 0)
                {
                    bool withTarget = sync == 0xA6;
                    int size = stream.ReadByte() | (withTarget ? stream.ReadByte() << 8 : 0);
                    stream.ReadByte(); // checksum
                    var body = new byte[size];
                    stream.ReadExactly(body);
                    int head = withTarget ? 3 : 1;
                    var reply = body[..head].Concat(Answer(body[head - 1], body[head..])).ToArray();
                    var frame = new List<byte> { (byte)sync, (byte)reply.Length };
                    if (withTarget)
                    {
                        frame.Add((byte)(reply.Length >> 8));
                    }

                    frame.Add((byte)reply.Sum(b => b));
                    frame.AddRange(reply);
                    stream.Write(frame.ToArray());
                }
            }
            catch (IOException)
            {
            }
        }

        private byte[] Answer(byte id, byte[] d)
        {
            var key = d.Length >= 3 ? (d[0] | (d[1] << 8), d[2]) : (0, 0);
            switch (id)
            {
                case 0x01: // login: version 0x30, address size 3, data size 2, increment 1, talk size 255
                    return new byte[] { 0, 0x30, 3, 2, 1, 0xFF, 0, 0, (byte)_deviceType, (byte)(_deviceType >> 8), 1, 0, 0, 0, 0, 0, 0 }
                        .Concat(new byte[16]).ToArray();
                case 0x14 or 0x42 or 0x38 or 0x36:
                    int length = id == 0x14 ? 2 : id == 0x42 ? 4 : id == 0x36 ? 0 : d.Length == 4 ? d[3] : d[3] | (d[4] << 8);
                    lock (_values)
                    {
                        var value = _values.GetValueOrDefault(key, Array.Empty<byte>());
                        return new byte[] { 0 }.Concat(value.Concat(new byte[length]).Take(Math.Max(length, id == 0x36 ? value.Length : 0))).ToArray();
                    }
                case 0x15 or 0x43 or 0x39 or 0x37:
                    lock (_values)
                    {
                        _values[key] = d[3..];
                    }

                    return new byte[] { 0 };
                default:
                    return new byte[] { 0 };
            }
        }
    }
}
