/*
 * Parses the line-based directory text into a DeviceObjectDirectory in one pass, with the latest
 * board line owning the group and object lines that follow it. Each line is split on whitespace.
 * Blank lines and lines whose first field starts with # are skipped, and the first field picks the
 * entry kind; any field that is not a keyword is read as an object's group index. GetGroup creates
 * groups on demand, so a group line may come before or after its objects. Any failure on a line is
 * rethrown as InvalidDataException carrying the line number.
 */
using System.Globalization;
using System.IO;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Reads an object directory file (.g5obd), a plain text with one entry per line:
    /// <code>
    /// # comment
    /// directory &lt;name&gt; &lt;version&gt;
    /// board &lt;deviceType&gt; &lt;name&gt;
    /// group &lt;index&gt; &lt;name&gt;
    /// &lt;index&gt; &lt;subIndex&gt; &lt;DataType&gt; &lt;AccessType&gt; &lt;maximumDataLength&gt; &lt;name&gt; [defaultValue]
    /// </code>
    /// Numbers are decimal or 0x-hex. Groups and objects belong to the board above them; an object
    /// whose group has no group line gets a group named after its index.
    /// </summary>
    public static class DeviceObjectDirectoryFile
    {
        public static IDeviceObjectDirectory Load(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var directory = new DeviceObjectDirectory();
            // Current board; it stays null until the first board line, so a group or object line
            // before it fails in GetGroup.
            DeviceBoard board = null;
            // Disposing the reader at the end of Load also closes the caller's stream.
            using var reader = new StreamReader(stream);
            string line;
            int lineNumber = 0;
            while ((line = reader.ReadLine()) != null)
            {
                lineNumber++;
                // A null separator array splits on any whitespace and empty entries are dropped,
                // so runs of spaces or tabs count as one break and a name cannot contain spaces.
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith('#'))
                {
                    continue;
                }

                try
                {
                    switch (f[0])
                    {
                        case "directory":
                            directory.Header.Name = f[1];
                            directory.Header.Version = Version.Parse(f[2]);
                            break;
                        case "board":
                            board = new DeviceBoard((ushort)ParseNumber(f[1]), f[2]);
                            // A second board line with an existing device type is refused by
                            // AddDeviceBoard and reported as an error, not merged.
                            if (!directory.AddDeviceBoard(board))
                            {
                                throw new InvalidDataException($"board {f[1]} given twice");
                            }
                            break;
                        case "group":
                            // A group line only sets the name, creating the group if needed; a
                            // repeated group line overwrites the earlier name.
                            GetGroup(board, ParseNumber(f[1])).Name = f[2];
                            break;
                        default:
                            // Object line fields in order: group index, object index, data type,
                            // access type, maximum length, name, optional default value. Enum
                            // names match ignoring case.
                            DeviceObjectGroup group = GetGroup(board, ParseNumber(f[0]));
                            // checked makes an object index above 255 throw OverflowException
                            // instead of wrapping.
                            var item = new DeviceObjectItem(group, checked((byte)ParseNumber(f[1])), f[5],
                                Enum.Parse<DataType>(f[2], true), Enum.Parse<AccessType>(f[3], true), ParseNumber(f[4]))
                            {
                                // Fields after the seventh are ignored.
                                DefaultValue = f.Length > 6 ? f[6] : null,
                            };
                            if (!group.AddDeviceObject(item))
                            {
                                throw new InvalidDataException($"object 0x{group.ObjectGroupIndex:X4}/{item.ObjectIndex} given twice");
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Keeps the cause as InnerException. A line with too few fields arrives here
                    // as an IndexOutOfRangeException. The InvalidDataExceptions thrown above are
                    // wrapped again, so they also get the line prefix.
                    throw new InvalidDataException($"line {lineNumber}: {e.Message}", e);
                }
            }

            return directory;
        }

        private static DeviceObjectGroup GetGroup(DeviceBoard board, ulong index)
        {
            if (board == null)
            {
                throw new InvalidDataException("group or object before the first board line");
            }

            // checked makes an index above 0xFFFF throw OverflowException, which Load then reports
            // with the line number.
            ushort groupIndex = checked((ushort)index);
            if (board.GetDeviceObjectGroup(groupIndex) is not DeviceObjectGroup group)
            {
                // The default name is the index in four hex digits, e.g. 8192 gives 0x2000.
                group = new DeviceObjectGroup(board, groupIndex, $"0x{groupIndex:X4}");
                board.AddDeviceObjectGroup(group);
            }

            return group;
        }

        /// <summary>
        /// Accepts 0x or 0X followed by hex digits, otherwise decimal, e.g. 0x2000 and 8192 both
        /// give 8192. A negative decimal throws because the result is unsigned.
        /// </summary>
        private static ulong ParseNumber(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? ulong.Parse(text.AsSpan(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : ulong.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
