// Stand-in for the programmable power supply (G5/TopCon device) that the program reaches over the Talk
// protocol: the value store of its object directory. It does no control or physics: a value read is
// the value last written, or the starting value of the data file TopConDevice.data.txt.
using System.Globalization;
using System.Text;

namespace TopConDevice
{
    /// <summary>
    /// Values by (index, subindex) and by memory address, kept as little-endian bytes. A read gives the
    /// stored bytes cut or zero-padded to the width asked for; an object never given nor written answers
    /// "parameter does not exist", an address never given nor written "invalid address".
    /// </summary>
    public class DeviceStore
    {
        public const byte ResultOk = 0;
        public const byte ResultInvalidAddress = 241;
        public const byte ResultReadOnlyParameter = 230;
        public const byte ResultParameterNotExist = 229;
        public const byte ResultNoLicense = 218;

        // Licensing 0x2211: no option licence is valid, ever. LicensingValid (/9)
        // reads 0 and takes no write; Activate (/3) and Transfer (/5) are refused.
        private const ushort LicensingIndex = 0x2211;
        private const byte LicensingValidSubIndex = 9;
        private const byte LicensingActivateSubIndex = 3;
        private const byte LicensingTransferSubIndex = 5;

        private readonly object _lock = new();
        private readonly Dictionary<(ushort Index, byte SubIndex), byte[]> _objects = new();
        // Memory holds one 16-bit word per address (login: data size 2, address increment 1).
        private readonly Dictionary<uint, ushort> _memory = new();

        /// <summary>
        /// Reads the data file: "index subindex type value [name]" or "mem address type value [name]",
        /// type u16, i16, u32, i32, f32, u64, str (value in double quotes) or f32s (several floats, a block);
        /// '#' starts a comment line.
        /// </summary>
        public static DeviceStore Load(string dataFile)
        {
            var store = new DeviceStore();
            int lineNumber = 0;
            foreach (var rawLine in File.ReadLines(dataFile))
            {
                lineNumber++;
                var line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith('#'))
                {
                    continue;
                }

                var fields = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 4)
                {
                    throw new FormatException($"{dataFile}:{lineNumber}: expected 'index subindex type value'.");
                }

                var value = Encode(fields[2], fields[3], $"{dataFile}:{lineNumber}");
                if (fields[0] == "mem")
                {
                    store.WriteMemory(ParseNumber(fields[1]), value);
                }
                else
                {
                    store._objects[((ushort)ParseNumber(fields[0]), (byte)ParseNumber(fields[1]))] = value;
                }
            }

            return store;
        }

        /// <summary>Raised on a read of an object never given nor written (index, subindex).</summary>
        public event Action<ushort, byte> UnknownObjectRead;

        public byte Read(ushort index, byte subIndex, int length, out byte[] data)
        {
            data = null;
            if (index == LicensingIndex && subIndex == LicensingValidSubIndex)
            {
                data = new byte[length];
                return ResultOk;
            }

            lock (_lock)
            {
                if (!_objects.TryGetValue((index, subIndex), out var stored))
                {
                    UnknownObjectRead?.Invoke(index, subIndex);
                    return ResultParameterNotExist;
                }

                data = new byte[length < 0 ? stored.Length : length];
                Array.Copy(stored, data, Math.Min(stored.Length, data.Length));
                return ResultOk;
            }
        }

        public byte Write(ushort index, byte subIndex, byte[] data)
        {
            if (index == LicensingIndex)
            {
                if (subIndex == LicensingValidSubIndex)
                {
                    return ResultReadOnlyParameter;
                }

                if (subIndex == LicensingActivateSubIndex || subIndex == LicensingTransferSubIndex)
                {
                    return ResultNoLicense;
                }
            }

            lock (_lock)
            {
                _objects[(index, subIndex)] = data;
                return ResultOk;
            }
        }

        /// <summary>words: 1 for a 16-bit, 2 for a 32-bit access (low word at the address).</summary>
        public byte ReadMemory(uint address, int words, out byte[] data)
        {
            data = new byte[words * 2];
            lock (_lock)
            {
                for (int i = 0; i < words; i++)
                {
                    if (!_memory.TryGetValue(address + (uint)i, out var word))
                    {
                        data = null;
                        return ResultInvalidAddress;
                    }

                    data[2 * i] = (byte)word;
                    data[2 * i + 1] = (byte)(word >> 8);
                }
            }

            return ResultOk;
        }

        public byte WriteMemory(uint address, byte[] data)
        {
            lock (_lock)
            {
                for (int i = 0; i < data.Length; i += 2)
                {
                    _memory[address + (uint)(i / 2)] = (ushort)(data[i] | (i + 1 < data.Length ? data[i + 1] << 8 : 0));
                }
            }

            return ResultOk;
        }

        private static uint ParseNumber(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.Parse(text.AsSpan(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : uint.Parse(text, CultureInfo.InvariantCulture);
        }

        private static byte[] Encode(string type, string rest, string where)
        {
            if (type == "str")
            {
                int end = rest.IndexOf('"', 1);
                if (!rest.StartsWith('"') || end < 0)
                {
                    throw new FormatException($"{where}: a str value stands in double quotes.");
                }

                return Encoding.ASCII.GetBytes(rest.Substring(1, end - 1));
            }

            var culture = CultureInfo.InvariantCulture;
            if (type == "f32s")
            {
                return rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .TakeWhile(v => float.TryParse(v, NumberStyles.Float, culture, out _))
                    .SelectMany(v => BitConverter.GetBytes(float.Parse(v, NumberStyles.Float, culture))).ToArray();
            }

            var value = rest.Split(' ', '\t')[0];
            return type switch
            {
                "u16" => BitConverter.GetBytes(value.StartsWith("0x") ? (ushort)ParseNumber(value) : ushort.Parse(value, culture)),
                "i16" => BitConverter.GetBytes(short.Parse(value, culture)),
                "u32" => BitConverter.GetBytes(value.StartsWith("0x") ? ParseNumber(value) : uint.Parse(value, culture)),
                "i32" => BitConverter.GetBytes(int.Parse(value, culture)),
                "f32" => BitConverter.GetBytes(float.Parse(value, culture)),
                "u64" => BitConverter.GetBytes(ulong.Parse(value, culture)),
                _ => throw new FormatException($"{where}: unknown type '{type}'."),
            };
        }
    }
}
