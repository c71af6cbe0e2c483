/*
 * Tests the Talk client of EthernetCommunication against TalkDeviceOnLoopback, a small device
 * served on a loopback TcpListener. Each test opens one channel, logs in, and then reads and
 * writes parameters or memory words. The device takes one frame at a time on a background task: a
 * sync byte, a one-byte size (two bytes, little-endian, after sync 0xA6), a byte checksum and the
 * body. It answers with the same header layout. Values live in dictionaries keyed by device,
 * board, index and subindex, or by memory address. The CorruptReplies flag can be set from the
 * test to spoil reply checksums.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The Talk client (002) through EthernetCommunication against a device answering on 127.0.0.1
/// with the frame layout written at the top of ProtocolSwitch.
/// </summary>
public class TalkProtocolTests
{
    [Fact]
    public void LoginThenParameterAccess_RoundTripsThroughTheDevice()
    {
        using var device = new TalkDeviceOnLoopback();
        using var comm = device.Connect();

        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin("", out var v2Login));
        // The answer to the first login overload carries Talk version 0x30 in the device's login
        // reply.
        Assert.Equal(0x30, v2Login.TalkVersion);
        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin(0x30, ""));
        comm.GetLoginData(out var login);
        Assert.Equal(200, login.DevType);
        Assert.Equal("TestDevice", login.Description);
        // Device type, description and frame size all come from the login reply Answer builds for
        // talk id 0x01.
        Assert.Equal(255, comm.TalkFrameSize);

        var item16 = new RequestData(200, 0x2000, 1, 0, 0);
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParam16Bit(item16, new Value16Bit { UnsignedInt = 0xBEEF }));
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParam16Bit(item16, out var value16));
        Assert.Equal(0xBEEF, value16.UnsignedInt);

        var item32 = new RequestData(200, 0x2001, 2, 0, 0);
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParam32Bit(item32, new Value32Bit { Float = -1.5f }));
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParam32Bit(item32, out var value32));
        Assert.Equal(-1.5f, value32.Float);

        var block = new RequestData(200, 0x2002, 0, 0, 0);
        var bytes = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParamBlock(block, bytes, 8));
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParamBlock(block, out var readBlock, 8));
        Assert.Equal(bytes, readBlock);

        var text = new RequestData(200, 0x2003, 0, 0, 0);
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParamString(text, "G5 test"));
        string readText = null;
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParamString(text, 50, ref readText));
        Assert.Equal("G5 test", readText);

        // The target id travels on the wire: the same object on another board is another item.
        Assert.Equal(CommResultT.ETalkResultParameterNotExist, comm.MonGetParam16Bit(new RequestData(200, 0x2000, 1, 1, 2), out _));
    }

    [Fact]
    public void DeviceErrorAnswer_IsReported_AndTheLinkStaysUsable()
    {
        using var device = new TalkDeviceOnLoopback();
        using var comm = device.Connect();
        // Object 0x3000/1 is not in the store, so the first read fails. The write then creates it,
        // and the read returns -2.
        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin(32, ""));

        Assert.Equal(CommResultT.ETalkResultParameterNotExist, comm.MonGetParam16Bit(0x3000, 1, out _));
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParam16Bit(0x3000, 1, new Value16Bit { SignedInt = -2 }));
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParam16Bit(0x3000, 1, out var value));
        Assert.Equal(-2, value.SignedInt);
    }

    [Fact]
    public void ChecksumError_IsDetected_AndAbortsTheChannel()
    {
        using var device = new TalkDeviceOnLoopback();
        using var comm = device.Connect();
        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin(0x30, ""));
        var aborted = new ManualResetEventSlim();
        comm.CommunicationErrorEvent += (_, _, _, _) => aborted.Set();

        // From here on every reply checksum is one too high, so the client reports a checksum
        // error and raises CommunicationErrorEvent.
        device.CorruptReplies = true;
        var item = new RequestData(200, 0x2000, 1, 0, 0);
        Assert.Equal(CommResultT.ERs232TalkErrChecksum, comm.MonSetParam16Bit(item, new Value16Bit()));
        Assert.True(aborted.Wait(5000));
        device.CorruptReplies = false;
        // Even with clean replies again, the channel aborted by AbortOnError answers with a
        // general error.
        Assert.Equal(CommResultT.ETalkGeneralError, comm.MonGetParam16Bit(item, out _));
    }

    [Fact]
    public void MemoryWord_WithFourByteAddresses_LandsAtTheWholeAddress()
    {
        using var device = new TalkDeviceOnLoopback();
        using var comm = device.Connect();
        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin(0x30, ""));

        // The device logs in with address size 4, so the value follows all four address bytes.
        Assert.Equal(CommResultT.ESuccess, comm.MonSetMem16Bit(0x01002000, new Value16Bit { UnsignedInt = 0xBEEF }));
        // Answer reads the address as all four bytes and takes everything after them as the value.
        Assert.Equal(CommResultT.ESuccess, comm.MonGetMem16Bit(0x01002000, out var value));
        Assert.Equal(0xBEEF, value.UnsignedInt);
    }

    /// <summary>
    /// A device with a value store keyed by target, index and subindex; unknown items answer 229.
    /// </summary>
    private sealed class TalkDeviceOnLoopback : IDisposable
    {
        /// <summary>
        /// Port 0 lets the listener take a free port, which Connect then reads from LocalEndpoint.
        /// </summary>
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
        private readonly Dictionary<(int, int, int, int), byte[]> _store = new();
        private readonly Dictionary<uint, byte[]> _memory = new();

        public TalkDeviceOnLoopback()
        {
            _listener.Start();
            // Serve runs on the thread pool for the whole life of the object and serves a single
            // client.
            Task.Run(Serve);
        }

        /// <summary>
        /// This is read on the serving task while tests set it, hence volatile.
        /// </summary>
        public volatile bool CorruptReplies;

        public EthernetCommunication Connect()
        {
            var comm = new EthernetCommunication();
            comm.SetConnectionConfig(new EthConfig
            {
                TargetIpAddressString = "127.0.0.1",
                TargetPortNr = ((IPEndPoint)_listener.LocalEndpoint).Port,
                AnswerTimeout = 3000,
                AbortOnError = true
            });
            // Every test gets an already open channel and asserts that the open succeeded.
            Assert.Equal(CommResultT.ESuccess, comm.Open());
            return comm;
        }

        /// <summary>
        /// Stopping the listener is the only cleanup; Serve ends when the client stream reaches end
        /// of stream.
        /// </summary>
        public void Dispose() => _listener.Stop();

        private void Serve()
        {
            using var client = _listener.AcceptTcpClient();
            var stream = client.GetStream();
            int sync;
            // ReadByte returns -1 once the client closes, which ends the loop.
            while ((sync = stream.ReadByte()) >= 0)
            {
                bool v3 = sync == 0xA6;
                int size = stream.ReadByte();
                if (v3)
                {
                    // Size is little-endian in v3 frames: bytes 0x06 0x00 mean a body of 6.
                    size |= stream.ReadByte() << 8;
                }

                int checksum = stream.ReadByte();
                var body = new byte[size];
                stream.ReadExactly(body);
                // A v3 body starts with device, board and talk id; an older body starts with the
                // talk id alone. Either way, the talk id is the last head byte.
                int head = v3 ? 3 : 1;
                // The checksum is the low byte of the sum of the body bytes. On a mismatch the
                // answer is the single byte 255 and the frame is not processed.
                var answer = (body.Sum(b => b) & 0xFF) == checksum
                    ? Answer(v3 ? body[0] : 0, v3 ? body[1] : 0, body[head - 1], body[head..], v3)
                    : new byte[] { 255 };
                // The reply repeats the request's head and then the answer. Example: v3 head
                // 0,0,0x14 with answer 0,0xEF,0xBE gives size bytes 6,0. The sum is 0x1C1, so the
                // checksum byte is 0xC1.
                var replyBody = body[..head].Concat(answer).ToArray();
                var reply = new List<byte> { (byte)sync };
                reply.AddRange(v3 ? new[] { (byte)replyBody.Length, (byte)(replyBody.Length >> 8) } : new[] { (byte)replyBody.Length });
                reply.Add((byte)(replyBody.Sum(b => b) + (CorruptReplies ? 1 : 0)));
                reply.AddRange(replyBody);
                stream.Write(reply.ToArray());
            }
        }

        private byte[] Answer(int dev, int board, byte talkId, byte[] d, bool v3)
        {
            if (talkId == 0x01)
            {
                // The login reply is this fixed byte table followed by "TestDevice" padded with
                // zeros to 16 bytes, which the client reads as the description.
                var login = new byte[] { 0, 0x30, 4, 2, 1, 0xFF, 0, 0, 200, 0, 1, 0, 0, 0, 0, 0, 0, 0 };
                return login.Concat(Encoding.ASCII.GetBytes("TestDevice".PadRight(16, '\0'))).ToArray();
            }

            if (talkId is 0x10 or 0x11)
            {
                // Memory words by the four-byte address of the login above; unknown addresses answer 241.
                uint address = BitConverter.ToUInt32(d, 0);
                if (talkId == 0x11)
                {
                    _memory[address] = d[4..];
                    return new byte[] { 0 };
                }

                return _memory.TryGetValue(address, out var word) ? new byte[] { 0 }.Concat(word).ToArray() : new byte[] { 241 };
            }

            // The index is little-endian from the first two data bytes, and the subindex is the
            // third. Frames without a head use device 0 and board 0.
            var key = (dev, board, d[0] | (d[1] << 8), d[2]);
            // These talk ids are writes: everything after the subindex is stored as given, and the
            // answer is status 0.
            if (talkId is 0x15 or 0x43 or 0x39 or 0x37)
            {
                _store[key] = d[3..];
                return new byte[] { 0 };
            }

            if (!_store.TryGetValue(key, out var stored))
            {
                // 229 is the unknown-item answer, which the client reports as
                // ETalkResultParameterNotExist.
                return new byte[] { 229 };
            }

            // Ids 0x14 and 0x42 answer 2 and 4 bytes. For 0x38 the length is taken from the
            // request, one byte in old frames and two in v3. Any other id gets the whole stored
            // value.
            int length = talkId switch
            {
                0x14 => 2,
                0x42 => 4,
                0x38 => v3 ? d[3] | (d[4] << 8) : d[3],
                _ => stored.Length
            };
            // The stored bytes are padded with zeros and cut to the length, after a status byte 0.
            // An 8-byte value read with length 2 gives its first 2 bytes, and a 2-byte value read
            // with length 4 gets two zeros added.
            return new byte[] { 0 }.Concat(stored.Concat(new byte[length]).Take(length)).ToArray();
        }
    }
}
