// Stand-in for the programmable power supply (G5/TopCon controller, device type 200) that the program
// reaches over the Talk protocol on TCP. It answers the login and the parameter and memory reads and
// writes from its DeviceStore; it does no control or physics. Frames as 002's ProtocolSwitch writes them:
//   0x20: [0xA5][SIZE][CHK][ID][d0 .. dn-1]                         SIZE = 1 + n
//   0x30: [0xA6][SIZE lo][SIZE hi][CHK][DEV][BOARD][ID][d0 .. dn-1]  SIZE = 3 + n
//   CHK = sum of the bytes after it & 0xFF; a reply echoes DEV, BOARD and ID, its d0 is the result code.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TopConDevice
{
    /// <summary>
    /// Serves the Talk protocol on 127.0.0.1. Every client gets its own connection; all share one store.
    /// </summary>
    public class TopConDeviceServer : IDisposable
    {
        public const int DefaultPort = 2011;

        private const byte SyncVersion2 = 0xA5;
        private const byte SyncVersion3 = 0xA6;

        // Login answer: talk version 0x30, address size 3, data size 2 (bytes per word), address
        // increment 1, talk size 255 (high part 0), device type (see DeviceType), device version 1.
        private const byte TalkVersion = 0x30;
        private const byte AddressSize = 3;
        private const byte DataSize = 2;
        private const string Description = "TopCon stand-in";

        private const byte ResultWrongSize = 253;
        private const byte ResultUnknownId = 254;
        private const byte ResultChecksum = 255;
        private const byte ResultAccessDenied = 238;

        private readonly List<TcpClient> _clients = new();
        private TcpListener _listener;

        public TopConDeviceServer(DeviceStore store)
        {
            Store = store;
        }

        /// <summary>With the data file TopConDevice.data.txt beside the program.</summary>
        public TopConDeviceServer() : this(DeviceStore.Load(Path.Combine(AppContext.BaseDirectory, "TopConDevice.data.txt")))
        {
        }

        public DeviceStore Store { get; }

        /// <summary>The device type the login reports: 200 (controller) unless set otherwise.</summary>
        public ushort DeviceType { get; init; } = 200;

        /// <summary>The port bound by Start.</summary>
        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1:port; port 0 takes a free one (see Port).</summary>
        public void Start(int port = DefaultPort)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "TopConDevice accept" }.Start();
        }

        /// <summary>Stops listening and drops every connection.</summary>
        public void Stop()
        {
            _listener?.Stop();
            lock (_clients)
            {
                _clients.ForEach(client => client.Close());
                _clients.Clear();
            }
        }

        public void Dispose() => Stop();

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    lock (_clients)
                    {
                        _clients.Add(client);
                    }

                    new Thread(() => Serve(client)) { IsBackground = true, Name = "TopConDevice client" }.Start();
                }
            }
            catch (SocketException)
            {
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using var stream = client.GetStream();
                int sync;
                while ((sync = stream.ReadByte()) >= 0)
                {
                    if (sync != SyncVersion2 && sync != SyncVersion3)
                    {
                        continue; // not a frame start: skip until the next sync byte
                    }

                    bool withTarget = sync == SyncVersion3;
                    int size = stream.ReadByte();
                    if (withTarget)
                    {
                        size |= stream.ReadByte() << 8;
                    }

                    int checksum = stream.ReadByte();
                    int head = withTarget ? 3 : 1; // DEV BOARD ID, or ID
                    if (checksum < 0 || size < head)
                    {
                        break;
                    }

                    var body = new byte[size];
                    stream.ReadExactly(body);
                    var answer = (body.Sum(b => b) & 0xFF) == checksum
                        ? Answer(body[head - 1], body[head..])
                        : new[] { ResultChecksum };

                    var replyBody = body[..head].Concat(answer).ToArray();
                    var reply = new List<byte> { (byte)sync, (byte)replyBody.Length };
                    if (withTarget)
                    {
                        reply.Add((byte)(replyBody.Length >> 8));
                    }

                    reply.Add((byte)replyBody.Sum(b => b));
                    reply.AddRange(replyBody);
                    stream.Write(reply.ToArray());
                }
            }
            catch (IOException)
            {
                // connection closed
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                lock (_clients)
                {
                    _clients.Remove(client);
                }

                client.Close();
            }
        }

        /// <summary>Result code and data of the reply to one request (talk id and data d).</summary>
        private byte[] Answer(byte talkId, byte[] d)
        {
            if (talkId == 0x01)
            {
                return Login(d);
            }

            byte result;
            byte[] data = null;
            switch (talkId)
            {
                case 0x14 or 0x42 or 0x38 or 0x36 when d.Length >= (talkId is 0x38 or 0x36 ? 4 : 3):
                    // block and string requests give the length in one byte (index/subindex calls)
                    // or two bytes LE (IRequestData calls), whatever the frame layout
                    int length = talkId switch
                    {
                        0x14 => DataSize,
                        0x42 => 2 * DataSize,
                        _ => d.Length == 4 ? d[3] : d[3] | (d[4] << 8),
                    };
                    // a string answers its stored characters, at most the number asked for
                    result = Store.Read(Index(d), d[2], talkId == 0x36 ? -1 : length, out data);
                    if (data != null && data.Length > length)
                    {
                        data = data[..length];
                    }

                    break;
                case 0x15 or 0x43 or 0x39 or 0x37 when d.Length >= 3:
                    result = Store.Write(Index(d), d[2], d[3..]);
                    break;
                case 0x10 or 0x40 when d.Length >= AddressSize:
                    result = Store.ReadMemory(Address(d), talkId == 0x10 ? 1 : 2, out data);
                    break;
                case 0x11 or 0x41 when d.Length > AddressSize:
                    result = Store.WriteMemory(Address(d), d[AddressSize..]);
                    break;
                case 0x14 or 0x42 or 0x38 or 0x36 or 0x15 or 0x43 or 0x39 or 0x37 or 0x10 or 0x40 or 0x11 or 0x41:
                    result = ResultWrongSize;
                    break;
                default:
                    result = ResultUnknownId;
                    break;
            }

            return data == null || result != DeviceStore.ResultOk ? new[] { result } : new[] { result }.Concat(data).ToArray();
        }

        /// <summary>Accepts the empty password only.</summary>
        private byte[] Login(byte[] password)
        {
            if (password.Length != 0)
            {
                return new[] { ResultAccessDenied };
            }

            var login = new List<byte> { DeviceStore.ResultOk, TalkVersion, AddressSize, DataSize, 1, 0xFF, 0, 0 };
            login.AddRange(BitConverter.GetBytes(DeviceType));
            login.AddRange(new byte[] { 1, 0, 0, 0 }); // device version 1, flash type 0
            login.AddRange(new byte[AddressSize]); // flash address 0
            login.AddRange(Encoding.ASCII.GetBytes(Description.PadRight(16, '\0')));
            return login.ToArray();
        }

        private static ushort Index(byte[] d) => (ushort)(d[0] | (d[1] << 8));

        private static uint Address(byte[] d) => (uint)(d[0] | (d[1] << 8) | (d[2] << 16));
    }
}
