/*
 * Input for FileNameFormat.Create. It carries a required, non-blank prefix and a timestamp, plus
 * optional serial numbers, board name, version and extension. The extension setter rejects invalid
 * file-name characters and strips leading dots, so ".xml" is stored as "xml".
 */
using System;
using System.IO;
using System.Linq;

namespace Ixmeto.Common.DeviceControl.Services
{
    public class FileNameFormatConfiguration
    {
        private string _fileExtension;

        public FileNameFormatConfiguration(string prefix, DateTime dateTime)
        {
            if (string.IsNullOrWhiteSpace(prefix))
            {
                throw new ArgumentException($"'{nameof(prefix)}' cannot be null or whitespace.", nameof(prefix));
            }

            Prefix = prefix;
            DateTime = dateTime;
        }

        public string Prefix { get; }

        public DateTime DateTime { get; }

        public string DeviceSerialNumber { get; set; }

        public string BoardName { get; set; }

        public string BoardSerialNumber { get; set; }

        public Version Version { get; set; }

        public string FileExtension
        {
            get => _fileExtension;
            set
            {
                if (HasAnyInvalidCharacters(value))
                {
                    throw new System.ArgumentException($"the extension {value} has invalid characters ({string.Join(", ", Path.GetInvalidFileNameChars())})", nameof(FileExtension));
                }

                // Leading dots are removed before storing, so "..xml" is also stored as "xml".
                _fileExtension = value.TrimStart('.');
            }
        }

        /// <summary>
        /// Any one non-null board field, even an empty string, adds all three board parts; missing
        /// board values then show as "NA".
        /// </summary>
        public bool HasBoardData => BoardName != null || BoardSerialNumber != null || Version != null;

        private bool HasAnyInvalidCharacters(string value)
        {
            return Path.GetInvalidFileNameChars().Any(invalid => value.Contains(invalid));
        }
    }
}
