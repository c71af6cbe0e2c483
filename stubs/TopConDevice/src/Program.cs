// Stand-in for the programmable power supply (G5/TopCon device) reached over the Talk protocol: serves
// it on 127.0.0.1 until Ctrl+C. It does no control or physics (see TopConDeviceServer, DeviceStore).
// Usage: TopConDevice [port]   (default 2011)
namespace TopConDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = TopConDeviceServer.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: TopConDevice [port]");
                return 1;
            }

            using var server = new TopConDeviceServer();
            var unknown = new HashSet<(ushort, byte)>();
            server.Store.UnknownObjectRead += (index, subIndex) =>
            {
                if (unknown.Add((index, subIndex)))
                {
                    Console.WriteLine($"read of an object not held: 0x{index:X4}/{subIndex}");
                }
            };
            server.Start(port);
            Console.WriteLine($"TopCon device stand-in listening on 127.0.0.1:{server.Port} (Ctrl+C stops it)");

            using var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.Wait();
            return 0;
        }
    }
}
