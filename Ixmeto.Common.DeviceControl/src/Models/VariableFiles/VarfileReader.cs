/*
 * Parses a comma-separated variable file. The first three non-empty lines form the header (date,
 * name and firmware version), and every later non-empty line is one variable entry. Read returns a
 * Varfile whose board type comes from the file name through BoardsController. On failure it
 * returns null and reports the error through the out parameter as a VarfileReaderException with a
 * reason; only a null or missing file throws straight to the caller. GetDataType maps the type
 * column to one common set of type names and derives WOR types from the variable name's prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Dto;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.Models.VariableFiles
{
    public static class VarfileReader
    {
        private static ILogging Log = new LoggingProvider().GetLogger("Ixmeto.Common.DeviceControl");

        public static Varfile Read(FileInfo fileInfo, out Exception thrownException)
        {
            // Reset at the start, so a successful read always leaves the out parameter null.
            thrownException = null;
            // These checks sit outside the try block, so they throw to the caller instead of being
            // reported through thrownException.
            if (fileInfo == null)
                throw new ArgumentException("fileInfo");

            if(!fileInfo.Exists)
                throw new FileNotFoundException("fileInfo");

            try
            {
                List<string> headerLines = new List<string>();
                IList<VariableContentDto> variableContentLines = new List<VariableContentDto>();

                using (StreamReader reader = fileInfo.OpenText())
                {
                    int i = 0;
                    string line;
                    while((line = reader.ReadLine()) != null)
                    {
                        // Blank lines are skipped and not counted, so the header is made of the
                        // first three non-empty lines.
                        if(!string.IsNullOrEmpty(line))
                        {
                            if(IsHeader(i))
                            {
                                headerLines.Add(line);
                            }
                            else
                            {
                                // A line with fewer than four comma-separated fields throws here.
                                // The general catch then reports it with reason Unknown, and the
                                // whole file yields null.
                                variableContentLines.Add(TryParseLine(line));
                            }
                            i++;
                        }
                    }
                }

                var varfile = new Varfile { VariableHeader = ReadHeader(headerLines), Content = variableContentLines, Path = fileInfo.FullName };
                SetBoardType(ref varfile, fileInfo);
                return varfile;
            }
            catch(OutOfMemoryException exception)
            {
                // A file too large to hold in memory is reported as TooManyVariableEntries.
                Log.LogError(exception.Message, exception);
                thrownException = new VarfileReaderException(exception.Message, exception, VarFileReaderExceptionReason.TooManyVariableEntries);

            }
            catch(UnauthorizedAccessException exception)
            {
                Log.LogError(exception.Message, exception);
                thrownException = new VarfileReaderException(exception.Message, exception, VarFileReaderExceptionReason.NoAccessRights);

            }
            catch(Exception exception)
            {
                Log.LogError(exception.Message, exception);
                thrownException = new VarfileReaderException(exception.Message, exception, VarFileReaderExceptionReason.Unknown);
            }

            // Reached only after one of the catch blocks has filled thrownException.
            return null;
        }

        private static IHeader ReadHeader(IEnumerable<string> linesHeader)
        {
            int i = 0;
            IHeader header = new VariableHeaderDto();
            foreach(string entry in linesHeader)
            {
                switch(i)
                {
                    //Get Date
                    case 0:
                        // If the date cannot be parsed, TryParse leaves DateTime's default value,
                        // which becomes the header date.
                        DateTime.TryParse(entry, out DateTime tempDateTime);
                        header.Date = tempDateTime;
                        break;
                    //Get Name
                    case 1:
                        header.Name = entry;
                        break;
                    //Get Firmware Version
                    case 2:
                        header.Version = entry;
                        break;
                    // Read passes at most three header lines, so this case is not reached from
                    // Read.
                    default:
                        break;
                }
                i++;
            }
            return header;
        }

        private static void SetBoardType(ref Varfile varfile, FileInfo fileInfo)
        {
            // The board type is looked up from the file name only; the file's content plays no
            // part.
            var firmwareType = BoardsController.Instance.GetBoardTypeIfParamInFirmwareIdentifier(fileInfo.Name);
            if(string.IsNullOrEmpty(firmwareType))
            {
                // A null or empty lookup result becomes "None", so SubBoardType is always set to a
                // non-empty value.
                firmwareType = "None";
            }
            varfile.SubBoardType = firmwareType;
        }

        private static bool IsHeader(int i)
        {
            // True for the counts 0, 1 and 2, which correspond to the three header lines.
            return i <= 2;
        }

        private static List<VariableContentDto> TryParseContentData(IEnumerable<string> lines)
        {
            return lines.Select(TryParseLine).ToList();
        }

        private static VariableContentDto TryParseLine(string line)
        {
            // Fields in order are name, type, address and bit number. The address field loses its
            // first character before it is passed to HexNumberToUInt32.
            var splittedLine = line.Split(',');

            var variableContent = new VariableContentDto
                              {
                                  Name = splittedLine[0],
                                  Type = splittedLine[1],
                                  Address = splittedLine[2].Substring(1).HexNumberToUInt32(),
                                  BitNo = splittedLine[3],
                                  Group = string.Empty,
                                  Note = string.Empty,
                                  PhysRef = string.Empty
                              };
            // The raw type text is replaced by its normalized name.
            variableContent.Type = GetDataType(variableContent.Type, variableContent.Name, variableContent.BitNo);
            return variableContent;
        }

        private static string GetDataType(string type, string name, string bitno)
        {
            var returntype = string.Empty;
            switch(type)
            {
                case "WOR":
                    // WOR entries take their type from the first two letters of the name. The
                    // one-letter prefixes match on the first letter, so "f" and "fx" give FLOAT.
                    switch(string.IsNullOrEmpty(name)
                               ? string.Empty
                               : (name.Length > 1 ? name.Substring(0, 2) : name.Substring(0, 1)))
                    {
                        case "si":
                            returntype = "SINT16";
                            break;
                        case "ui":
                            returntype = "UINT16";
                            break;
                        case "ul":
                            returntype = "UINT32";
                            break;
                        case "sl":
                            returntype = "SINT32";
                            break;
                        case "iq":
                            returntype = "IQ24";
                            break;
                        // The two-letter cases above are tested first, so "si" and "sl" keep their
                        // own types, while any other prefix starting with "s", such as "sx", gives
                        // UINT32.
                        case var prefix when prefix.StartsWith('f'):
                            returntype = "FLOAT";
                            break;
                        case var prefix when prefix.StartsWith('s'):
                            returntype = "UINT32";
                            break;
                        // Names with no known prefix, and empty names, fall back to UINT16.
                        default:
                            returntype = "UINT16";
                            break;
                    }
                    break;
                case "UINT16":
                    returntype = "UINT16";
                    break;
                case "SINT16":
                    returntype = "SINT16";
                    break;
                case "UINT32":
                    returntype = "UINT32";
                    break;
                case "SINT32":
                    returntype = "SINT32";
                    break;
                case "IQ24":
                    returntype = "IQ24";
                    break;
                case "FLOAT32":
                    returntype = "FLOAT";
                    break;
                case "UCHAR16":
                    returntype = "UINT16";
                    break;
                case "SCHAR16":
                    returntype = "SINT16";
                    break;
                case "STRING":
                    returntype = "STRING";
                    break;
                case "BYT":
                    returntype = "BYTE";
                    break;
                case "BTW":
                    returntype = "UINT16";
                    break;
                case "BIT":
                    // Adds the bit number to the type name, so bit number "3" gives "BIT3".
                    returntype = string.Format("BIT{0}", bitno);
                    break;
                // An unrecognized type gives an empty string.
                default:
                    break;
            }
            return returntype;
        }
    }

    [Serializable]
    public class VarfileReaderException : Exception
    {
        public VarFileReaderExceptionReason Reason { get; protected set; }

        public VarfileReaderException()
            : base()
        {
            Reason = VarFileReaderExceptionReason.Unknown;
        }

        public VarfileReaderException(string message)
            : base(message)
        {
            Reason = VarFileReaderExceptionReason.Unknown;
        }

        public VarfileReaderException(string message, Exception innerException)
            : base(message, innerException)
        {
            Reason = VarFileReaderExceptionReason.Unknown;
        }

        public VarfileReaderException(string message, Exception innerException, VarFileReaderExceptionReason reason)
            : base(message, innerException)
        {
            Reason = reason;
        }
    }
}
