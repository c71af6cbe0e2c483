/*
 * Writes a scope configuration to an XML file and reads one back into the same
 * ScopeConfigurationfile object. Save builds the root element from the header values, the settings
 * and channels serialized by XmlSerializer, and optionally the recorded channel data. Load first
 * checks that the file belongs to the current board and only then overwrites the object's values.
 * Both start by clearing the per-level message store, so GetLocalLogMessage reports only the most
 * recent call. Both mark the object as neither new nor changed after success, and caught failures
 * return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ch.Ixmeto.Common;
using Ixmeto.Common.DeviceControl.Models.Scope.Data;
using Ixmeto.Common.DeviceControl.Resources;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    /// <summary>
    /// Loads and saves one ScopeConfigurationfile as XML: the header values as elements, the
    /// settings and the channels through their XML serialization, and the recorded channel data
    /// only when saved with data. Problems are not thrown: the methods return false and keep the
    /// messages per level for GetLocalLogMessage.
    /// </summary>
    public class ConfigurationfileManager : BaseFileManager, IFileManager
    {
        /// <summary>
        /// Checks a file's header against the board; loadingFileType names the board type the file
        /// was made for.
        /// </summary>
        public delegate bool ValidateFileTypeDelegate(string header, string boardName, out string loadingFileType);

        /// <summary>
        /// Element names shared by Save and Load; changing one makes Load miss that element in
        /// files saved under the old name.
        /// </summary>
        private const string RootElement = "ScopeConfigurationfile";
        private const string ChannelsElement = "ScopeChannels";
        private const string ChannelDatasElement = "ScopeChannelDatas";
        private const string ChannelDataElement = "ScopeChannelData";
        private const string SubBoardTypeElement = "SubBoardType";

        /// <summary>
        /// Dates and numbers are written and parsed in this fixed culture, so a file reads the same
        /// whatever the user's regional settings are.
        /// </summary>
        private static readonly CultureInfo FileCulture = LocalizationSettingsBase.FileIOCultureInfo;
        /// <summary>
        /// Created once and shared by every manager, since all of them serialize the same two
        /// types.
        /// </summary>
        private static readonly XmlSerializer SettingsSerializer = new XmlSerializer(typeof(ScopeSettings));
        private static readonly XmlSerializer ChannelSerializer = new XmlSerializer(typeof(ScopeChannel));

        private readonly ScopeConfigurationfile _file;
        /// <summary>
        /// Messages of the most recent Save or Load, one builder per level.
        /// </summary>
        private readonly Dictionary<LoggingLevels, StringBuilder> _localLog = new Dictionary<LoggingLevels, StringBuilder>();
        private readonly ILogging _logger = CommonDeviceControlAssemblyLogging.Instance.AssemblyLogger;

        public ConfigurationfileManager(ScopeConfigurationfile file)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public bool Save(string filePath, bool withData = false)
        {
            // Clearing first keeps messages of an earlier call out of this call's result.
            _localLog.Clear();
            try
            {
                // A FileType of None is saved as ScopeFile. A missing board leaves SubBoardType
                // empty, and a null channel list gives an empty ScopeChannels element.
                var root = new XElement(RootElement,
                    new XElement(nameof(_file.Version), _file.Version),
                    new XElement(nameof(_file.Header), _file.Header),
                    new XElement(nameof(_file.Name), _file.Name),
                    new XElement(nameof(_file.Date), _file.Date.ToString(FileCulture)),
                    new XElement(nameof(_file.FileType), _file.FileType == ScopeFileType.None ? ScopeFileType.ScopeFile : _file.FileType),
                    new XElement(SubBoardTypeElement, _file.Board?.Type),
                    new XElement(nameof(_file.BoardType), _file.BoardType.ToString(FileCulture)),
                    new XElement(nameof(_file.BoardSerialNumber), _file.BoardSerialNumber),
                    new XElement(nameof(_file.MainFirmwareVersion), _file.MainFirmwareVersion),
                    new XElement(nameof(_file.ErrorCode), _file.ErrorCode),
                    new XElement(nameof(_file.Description), _file.Description),
                    ToElement(SettingsSerializer, _file.ScopeSettings),
                    new XElement(ChannelsElement, (_file.ScopeChannels ?? Enumerable.Empty<ScopeChannel>()).Select(c => ToElement(ChannelSerializer, c))));
                // Channel data goes in only when asked for and present; each entry is written as
                // its Id and its Values text.
                if (withData && _file.ScopeChannelDatas != null)
                {
                    root.Add(new XElement(ChannelDatasElement, _file.ScopeChannelDatas.Select(d =>
                        new XElement(ChannelDataElement,
                            new XElement(nameof(d.Id), d.Id.ToString(FileCulture)),
                            new XElement(nameof(d.Values), GetString(d.Values))))));
                }
                // The flags are reset only after the document is written, so a failed save leaves
                // them as they were.
                new XDocument(root).Save(filePath);
                _file.IsNew = false;
                _file.Changed = false;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is ArgumentException)
            {
                // The full exception goes to the assembly log and only its message to the local
                // messages. Exceptions of other types are not caught and reach the caller.
                _logger.LogError($"Scope configuration {filePath} not saved: {ex}");
                LogLocal(LoggingLevels.Warning, $"Scope configuration {filePath} not saved: {ex.Message}");
                return false;
            }
        }

        public bool Load(string filePath, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds, out bool fileSubBoardTypeOk)
        {
            _localLog.Clear();
            // Set before anything else, so every early return and every caught failure reports the
            // board type as not confirmed.
            fileSubBoardTypeOk = false;
            try
            {
                var document = XDocument.Load(filePath);
                var root = document.Root;
                // Rejects any XML whose root is not ScopeConfigurationfile before any value of the
                // object is touched.
                if (root == null || root.Name != RootElement)
                {
                    LogLocal(LoggingLevels.Warning, $"{filePath} is no scope configuration file.");
                    return false;
                }

                var header = GetString(root, nameof(_file.Header));
                var fileSubBoardType = GetString(root, SubBoardTypeElement);
                string loadingFileType;
                // When the file object supplies its own check, that check decides from the header
                // and the board name. Otherwise the saved SubBoardType must equal the board's Type
                // exactly, and the saved value is the one named in the message.
                if (_file.CanValidateFileType())
                {
                    fileSubBoardTypeOk = _file.ValidateFileType(header, _file.Board.Name, out loadingFileType);
                }
                else
                {
                    loadingFileType = fileSubBoardType;
                    fileSubBoardTypeOk = fileSubBoardType == _file.Board.Type;
                }
                if (!fileSubBoardTypeOk)
                {
                    // Returning here leaves every value of the object as it was before the call.
                    LogLocal(LoggingLevels.Warning, string.Format(FileCulture, Translator.ErrorLoadingIncompatibleScopeFileLoadingBoardType, loadingFileType));
                    return false;
                }

                // Values are assigned one by one, so an exception from a later step leaves the
                // earlier ones already replaced when false is returned.
                _file.FileType = ReadScopeFileType(document, nameof(_file.FileType));
                _file.Header = header;
                _file.Version = GetString(root, nameof(_file.Version));
                _file.Name = GetString(root, nameof(_file.Name));
                _file.Date = ReadDate(document, nameof(_file.Date));
                _file.BoardType = GetInt(root, nameof(_file.BoardType));
                _file.BoardSerialNumber = GetString(root, nameof(_file.BoardSerialNumber));
                _file.MainFirmwareVersion = GetString(root, nameof(_file.MainFirmwareVersion));
                _file.ErrorCode = GetString(root, nameof(_file.ErrorCode));
                _file.Description = GetString(root, nameof(_file.Description));
                _file.ScopeSettings = ReadSettings(root, dicMinTimeResolutionInMilliseconds);
                // Every child of ScopeChannels is deserialized as a channel; without that element
                // the list becomes empty.
                _file.ScopeChannels = root.Elements(ChannelsElement).Elements()
                    .Select(e => (ScopeChannel)ChannelSerializer.Deserialize(e.CreateReader())).ToList();
                // Without a ScopeChannelDatas element the object keeps whatever channel data it
                // already held.
                var datas = root.Element(ChannelDatasElement);
                if (datas != null)
                {
                    // A missing Id reads as -1, the same value a new ScopeChannelData starts with.
                    _file.ScopeChannelDatas = datas.Elements(ChannelDataElement)
                        .Select(e => new ScopeChannelData { Id = GetInt(e, nameof(ScopeChannelData.Id), -1), Values = GetDoubleDictionary(e, nameof(ScopeChannelData.Values)) })
                        .ToList();
                }
                _file.IsNew = false;
                _file.Changed = false;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Xml.XmlException ||
                                       ex is InvalidOperationException || ex is NotSupportedException || ex is ArgumentException)
            {
                _logger.LogError($"Scope configuration {filePath} not loaded: {ex}");
                LogLocal(LoggingLevels.Warning, $"Scope configuration {filePath} not loaded: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Takes path and name (without extension) of the file from the file info.
        /// </summary>
        public void SetFileInfos(FileInfo fileInfo)
        {
            // For a file "run1.xml", Path gets the full path and Name becomes "run1".
            _file.Path = fileInfo.FullName;
            _file.Name = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name);
        }

        /// <summary>
        /// The messages of the last load or save at this level; empty when there are none.
        /// </summary>
        public string GetLocalLogMessage(LoggingLevels level)
        {
            // Each message ends with a line break, because LogLocal appends whole lines.
            return _localLog.TryGetValue(level, out var builder) ? builder.ToString() : string.Empty;
        }

        /// <summary>
        /// The settings belong to the file's board; the saved values are copied onto them. A time
        /// resolution below the minimum of its unit is raised to that minimum.
        /// </summary>
        private ScopeSettings ReadSettings(XElement root, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds)
        {
            // Starts from settings bound to the file's board; when the file has no settings
            // element, these are returned unchanged.
            var settings = new ScopeSettings(_file.Board);
            var element = root.Element(typeof(ScopeSettings).Name);
            if (element == null)
            {
                LogLocal(LoggingLevels.Info, "The file holds no scope settings; the defaults are used.");
                return settings;
            }
            // Every public settable property of the loaded copy is copied over, so values the
            // constructor set from the board stay only where a property has no public setter.
            var loaded = (ScopeSettings)SettingsSerializer.Deserialize(element.CreateReader());
            foreach (var property in typeof(ScopeSettings).GetProperties().Where(p => p.GetSetMethod() != null))
            {
                property.SetValue(settings, property.GetValue(loaded));
            }
            // A null dictionary or a unit without an entry skips the check. For example, with a
            // minimum of 0.5 for the unit and a saved 0.2, the resolution becomes 0.5 and an Info
            // message is kept.
            if (dicMinTimeResolutionInMilliseconds != null &&
                dicMinTimeResolutionInMilliseconds.TryGetValue(settings.TimeResolutionUnit, out var minimum) &&
                settings.TimeResolution < minimum)
            {
                LogLocal(LoggingLevels.Info, $"Time resolution {settings.TimeResolution.ToString(FileCulture)} {settings.TimeResolutionUnit} is below the minimum; set to {minimum.ToString(FileCulture)}.");
                settings.TimeResolution = (float)minimum;
            }
            return settings;
        }

        private static XElement ToElement(XmlSerializer serializer, object value)
        {
            // The using block closes the writer, which completes the document before its root is
            // returned.
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                // An empty prefix mapped to the empty namespace keeps XmlSerializer from adding
                // its xsi and xsd declarations to each element.
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);
                serializer.Serialize(writer, value, namespaces);
            }
            return document.Root;
        }

        private void LogLocal(LoggingLevels level, string message)
        {
            // The builder for a level is made on that level's first message.
            if (!_localLog.TryGetValue(level, out var builder))
            {
                _localLog[level] = builder = new StringBuilder();
            }
            builder.AppendLine(message);
        }
    }
}
