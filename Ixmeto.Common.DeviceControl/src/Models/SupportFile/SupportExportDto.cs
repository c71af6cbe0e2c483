/*
 * Works out the file layout for one support export. It has a temporary root under the system temp
 * folder, a Data folder holding the XML and HTML files plus the Logs and IncidentHistory folders,
 * a Deploy folder, and the target deploy location. Most paths are recomputed on every read from
 * other virtual properties, so overriding one property changes every path built on it. The XML
 * name comes from the injected file-name formatter, fed with the metadata timestamp and the
 * sanitized serial number. The HTML name reuses the XML name with a different extension.
 */
using System;
using System.IO;
using System.Linq;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization;
using Ixmeto.Common.DeviceControl.Services;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile
{
    public class SupportExportDto
    {
        private readonly ISupportFileMetaData _supportFileMetaData;
        private readonly IFileNameFormat _fileNameFormat;

        /// <summary>
        /// Set once per instance with a random folder name, so each instance gets its own root and
        /// every path of one instance shares it.
        /// </summary>
        public virtual string TemporaryDirectoryPath { get; } = Path.Combine(System.IO.Path.GetTempPath(), $"G5.Export.{System.IO.Path.GetRandomFileName()}");

        public SupportExportDto(ISupportFileMetaData supportFileMetaData, IFileNameFormat fileNameFormat)
        {
            _supportFileMetaData = supportFileMetaData ?? throw new ArgumentNullException(nameof(supportFileMetaData));
            _fileNameFormat = fileNameFormat ?? throw new ArgumentNullException(nameof(fileNameFormat));
        }

        public virtual string TemporaryDataDirectoryPath => Path.Combine(TemporaryDirectoryPath, "Data");

        public virtual string TemporaryLogsDirectoryPath => Path.Combine(TemporaryDataDirectoryPath, LogsDirectoryName);

        public virtual string LogsDirectoryName => "Logs";

        public virtual string TemporaryIncidentsDirectoryPath => Path.Combine(TemporaryDataDirectoryPath, IncidentsDirectoryName);

        public virtual string IncidentsDirectoryName => "IncidentHistory";

        public virtual string XmlFileName
        {
            get
            {
                // ConnectedDeviceSerialNumber must be set before this is read, because the serial
                // number is split here to build the file name.
                var fileNameData = new FileNameFormatConfiguration("SupportData", _supportFileMetaData.TimeStamp)
                                   {
                                       DeviceSerialNumber = ConnectedDeviceSerialNumberForFileName,
                                       FileExtension = "xml"
                                   };
                return _fileNameFormat.Create(fileNameData);
            }
        }
        
        public virtual string XmlFilePath => Path.Combine(TemporaryDataDirectoryPath, XmlFileName);

        /// <summary>
        /// Follows XmlFileName, so "Name.xml" becomes "Name.html" in the same Data folder.
        /// </summary>
        public virtual string HtmlFileName => Path.ChangeExtension(XmlFileName, "html");

        public virtual string HtmlFilePath => Path.Combine(TemporaryDataDirectoryPath, HtmlFileName);

        public virtual string TemporaryDeployDirectoryPath => Path.Combine(TemporaryDirectoryPath, "Deploy");

        /// <summary>
        /// Needs TargetDeployFileName to be set, either directly or through the
        /// TargetDeployFilePath setter.
        /// </summary>
        public virtual string TemporaryDeployFilePath => Path.Combine(TemporaryDeployDirectoryPath, TargetDeployFileName);

        public virtual string TargetDeployDirectoryPath { get; set; }

        public virtual string TargetDeployFileName { get; set; }

        public virtual string ConnectedDeviceSerialNumber { get; set; }

        /// <summary>
        /// Splitting on the invalid characters and concatenating the pieces removes those
        /// characters, so "AB/12" becomes "AB12".
        /// </summary>
        public virtual string ConnectedDeviceSerialNumberForFileName =>
            string.Concat(ConnectedDeviceSerialNumber.Split(Path.GetInvalidFileNameChars()));

        /// <summary>
        /// The getter and setter are inverse operations. Setting "C:\out\x.zip" stores the file
        /// name "x.zip" and the directory "C:\out".
        /// </summary>
        public virtual string TargetDeployFilePath
        {
            get => Path.Combine(TargetDeployDirectoryPath, TargetDeployFileName);
            set
            {
                TargetDeployFileName = Path.GetFileName(value);
                TargetDeployDirectoryPath = Path.GetDirectoryName(value);
            }
        }
    }
}
