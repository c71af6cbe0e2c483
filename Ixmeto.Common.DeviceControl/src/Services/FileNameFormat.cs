/*
 * Builds file names by joining parts with underscores. The parts are the prefix, the timestamp in
 * the sortable "s" format, and "SN-" plus the device serial. When board data is present, the board
 * name, "SN-" plus the board serial, and "V" plus the version follow. Blank parts become "NA",
 * invalid file-name characters are removed, and the extension is added after a dot. The parts live
 * in one instance list that each Create call clears and refills, so concurrent calls on the same
 * instance would share that list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Ixmeto.Common.DeviceControl.Services
{
    public class FileNameFormat : IFileNameFormat
    {
        private readonly string _serialNumberPrefix = "SN-";
        private readonly string _versionPrefix = "V";
        private readonly string _dateTimeFormat = "s";
        private readonly string _invalidCharacterReplacement = "";

        private readonly List<string> _parts = new List<string>();
        private readonly string _delimiter = "_";
        private readonly string _notAvailable = "NA";

        public string Create(FileNameFormatConfiguration fileNameData)
        {
            SetupParts(fileNameData);
            AddBoardDetailParts(fileNameData);

            var name = ConcatenateParts();

            return AppendFileExtension(name, fileNameData);
        }

        private string AppendFileExtension(string name, FileNameFormatConfiguration fileNameData)
        {
            // A null or whitespace extension produces a name with no trailing dot.
            if (string.IsNullOrWhiteSpace(fileNameData.FileExtension))
            {
                return name;
            }

            return name + "." + fileNameData.FileExtension;
        }

        private void SetupParts(FileNameFormatConfiguration fileNameData)
        {
            // Clearing first ensures that parts from an earlier Create call do not carry over.
            _parts.Clear();
            _parts.Add(fileNameData.Prefix);
            // The "s" format contains colons; if the platform lists ":" as an invalid file-name
            // character, ConcatenateParts removes them.
            _parts.Add(fileNameData.DateTime.ToString(_dateTimeFormat));
            _parts.Add(BuildSerialNumber(fileNameData.DeviceSerialNumber));
        }

        private void AddBoardDetailParts(FileNameFormatConfiguration fileNameData)
        {
            if (fileNameData.HasBoardData)
            {
                _parts.Add(fileNameData.BoardName);
                _parts.Add(BuildSerialNumber(fileNameData.BoardSerialNumber));
                _parts.Add(BuildVersionString(fileNameData.Version));
            }
        }

        private string BuildSerialNumber(string deviceSerialNumber)
        {
            // A missing serial number becomes "SN-NA".
            return _serialNumberPrefix + EnsureValue(deviceSerialNumber);
        }

        private string BuildVersionString(System.Version boardFirmwareVersion)
        {
            // A null version becomes "VNA".
            return _versionPrefix + (boardFirmwareVersion?.ToString() ?? _notAvailable);
        }

        private string ConcatenateParts()
        {
            // Each part is first replaced by "NA" if blank, then stripped of invalid characters.
            // For example, "A/B" becomes "AB", while a part made only of invalid characters ends
            // up empty.
            return string.Join(_delimiter, _parts.Select(p => ReplaceInvalidCharacters(EnsureValue(p))));
        }

        private string EnsureValue(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? _notAvailable : value;
        }

        private string ReplaceInvalidCharacters(string value)
        {
            return string.Join(_invalidCharacterReplacement, value.Split(Path.GetInvalidFileNameChars()));
        }
    }
}
