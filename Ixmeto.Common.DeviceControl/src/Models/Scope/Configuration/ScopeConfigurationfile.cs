/*
 * Holds a scope configuration in memory as a bindable model and hands reading, writing and log
 * collection to a ConfigurationfileManager created with this instance. The board constructor sets
 * defaults from the board's scope data. The path constructors chain to it, optionally store a
 * file-type validation callback, then call Initialize, which loads through the manager, records
 * whether the sub-board type matched and gathers logged warnings and info into MessageError.
 * Setting Changed drives DirtyFlag, which notifies bindings and OnDirtyFlagChangedEvent only when
 * its text actually changes. Save stamps the current FileVersion, removes any existing file at the
 * target path and then asks the manager to write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Scope.Data;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    public class ScopeConfigurationfile : BasicViewModel, IConfigurationData, ICloneable, IHeader
    {
        /// <summary>
        /// Both Save overloads write this into Version, so a save stamps this value whatever
        /// version was loaded.
        /// </summary>
        public const string FileVersion = "7";

        /// <summary>
        /// Produces an empty, uninitialized model; board must not be null, since its scope data
        /// supplies the header and the ScopeSettings defaults.
        /// </summary>
        public ScopeConfigurationfile(IBoard board)
        {
            Board = board;
            Path             = string.Empty;
            Header           = board.ScopeRelatedData.ScopeNewConfigurationFileHeader;
            Name             = string.Empty;
            Date             = DateTime.Now;
            // _dirtyFlag is still null here, so the setter's null branch fires and raises its
            // notifications even though the new value is empty.
            DirtyFlag        = String.Empty;
            Version          = FileVersion;
            Initialized      = false;
            ScopeSettings    = new ScopeSettings(board);
            ScopeChannels    = new List<ScopeChannel>();
            // Created with this instance; the path constructors rely on it already existing when
            // they call Initialize.
            _manager = new ConfigurationfileManager(this);
            FileCultureInfo = Ch.Ixmeto.Common.LocalizationSettingsBase.AppCultureInfo;
        }

        public ScopeConfigurationfile(IBoard board, string path, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds):this(board)
        {
            Path = path;
            // The error flag from loading is discarded; callers read HasErrors, MessageError,
            // Initialized and SubBoardTypeOk instead.
            Initialize(path, dicMinTimeResolutionInMilliseconds, out var _);
        }
        public ScopeConfigurationfile(IBoard board, string path, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds, ConfigurationfileManager.ValidateFileTypeDelegate validateFileTypeCallback):
            this (board)
        {
            // Stored before Initialize, so the callback is already in place while the file is
            // loaded.
            ValidateFileTypeEvent = validateFileTypeCallback;
            Path = path;
            Initialize(path, dicMinTimeResolutionInMilliseconds, out var _);
        }

        /// <summary>
        /// Private, so only this class can set or raise it; CanValidateFileType and
        /// ValidateFileType expose it to the rest of the assembly.
        /// </summary>
        private event ConfigurationfileManager.ValidateFileTypeDelegate ValidateFileTypeEvent;
        public event DirtyFlagChangedDelegate OnDirtyFlagChangedEvent;

        public IBoard Board { get; }

        public string Path
        {
            get { return _path; }
            set
            {
                _path = value;
                OnPropertyChanged(() => Path);
            }
        }
        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                OnPropertyChanged(() => Header);
            }
        }

        public ScopeFileType FileType
        {
            get { return _fileType; }
            set
            {
                _fileType = value;
                OnPropertyChanged(() => FileType);
            }
        }

        public int BoardType
        {
            get { return _boardType; }
            set
            {
                _boardType = value;
                OnPropertyChanged(() => BoardType);
            }
        }

        public string BoardSerialNumber
        {
            get { return _boardSerialNumber; }
            set
            {
                _boardSerialNumber = value;
                OnPropertyChanged(() => BoardSerialNumber);
            }
        }

        public string MainFirmwareVersion
        {
            get { return _mainFirmwareVersion; }
            set
            {
                _mainFirmwareVersion = value;
                OnPropertyChanged(() => MainFirmwareVersion);
            }
        }

        public string ErrorCode
        {
            get { return _errorCode; }
            set
            {
                _errorCode = value;
                OnPropertyChanged(() => ErrorCode);
            }
        }

        public CultureInfo FileCultureInfo
        {
            get { return _fileCultureInfo; }
            set
            {
                _fileCultureInfo = value;
                OnPropertyChanged(() => FileCultureInfo);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged(() => Description);
            }
        }

        public virtual bool IsNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                OnPropertyChanged(() => IsNew);
            }
        }

        /// <summary>
        /// Raises its own notification on every set, but DirtyFlag reacts only when the marker text
        /// switches between " *" and empty.
        /// </summary>
        public bool Changed
        {
            get { return _changed; }
            set
            {
                _changed = value;
                if (_changed)
                {
                    DirtyFlag = " *";
                }
                else
                {
                    DirtyFlag = string.Empty;
                }
                OnPropertyChanged(() => Changed);
            }
        }

        public string DirtyFlag
        {
            get { return _dirtyFlag; }
            set
            {
                // The null test is needed because a null _dirtyFlag makes the first comparison
                // null rather than false; for example null to "" takes the second branch, while "
                // *" to " *" skips both notifications.
                if(_dirtyFlag?.Equals(value) == false || _dirtyFlag == null)
                {
                    _dirtyFlag = value;
                    OnPropertyChanged(() => DirtyFlag);
                    OnDirtyFlagChangedEvent?.Invoke(_dirtyFlag);
                }
            }
        }

        public bool Initialized
        {
            get { return _initialized; }
            set
            {
                _initialized = value;
                OnPropertyChanged(() => Initialized);
            }
        }

        /// <summary>
        /// Set only by Initialize from the manager's load result, so it remains false for files
        /// created in memory.
        /// </summary>
        public bool SubBoardTypeOk { get; private set; }

        public ScopeSettings ScopeSettings
        {
            get { return _scopeSettings; }
            set
            {
                _scopeSettings = value;
                OnPropertyChanged(() => ScopeSettings);
            }
        }

        public IEnumerable<ScopeChannel> ScopeChannels
        {
            get { return _scopeChannels; }
            set
            {
                _scopeChannels = value;
                OnPropertyChanged(() => ScopeChannels);
            }
        }
        public IEnumerable<ScopeChannelData> ScopeChannelDatas
        {
            get { return _scopeChannelDatas; }
            set
            {
                _scopeChannelDatas = value;
                OnPropertyChanged(() => ScopeChannelDatas);
            }
        }
        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged(() => Date);
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(() => Name);
            }
        }
        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                OnPropertyChanged(() => Version);
            }
        }

        public string MessageError
        {
            get { return _messageError; }
            private set
            {
                _messageError = value;
                OnPropertyChanged(() => MessageError);
            }
        }
        /// <summary>
        /// True whenever GetWarningsOrInfo found a warning or an info message, so informational
        /// text alone also counts.
        /// </summary>
        public bool HasErrors => !string.IsNullOrEmpty(MessageError);

        /// <summary>
        /// Returns IsActive of the first channel whose VarName matches exactly, or false when
        /// nothing matches; ScopeChannels must not be null here or in HasChannels.
        /// </summary>
        public bool IsActive(string varName)
        {
            foreach (var channel in ScopeChannels)
            {
                if (channel.VarName == varName) return channel.IsActive;
            }

            return false;
        }

        public bool HasChannels()
        {
            return ScopeChannels.Any();
        }

        public object Clone()
        {
            return CloneHelper.DeepClone(this);
        }
        #region Private methods

        /// <summary>
        /// Initialized reflects the manager's Load result, and the message collection runs
        /// afterwards so it picks up what loading logged.
        /// </summary>
        private void Initialize(string filePath, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds, out bool error)
        {
            Initialized = _manager.Load(filePath, dicMinTimeResolutionInMilliseconds, out bool subBoardTypeOk);
            SubBoardTypeOk = subBoardTypeOk;
            GetWarningsOrInfo(out error);
        }

        internal bool CanValidateFileType()
        {
            return ValidateFileTypeEvent != null;
        }

        /// <summary>
        /// Without a callback, the board name is passed through as the file type and the check
        /// reports false.
        /// </summary>
        internal bool ValidateFileType(string header, string boardName, out string loadingFileType)
        {
            if (ValidateFileTypeEvent != null)
            {
                return ValidateFileTypeEvent(header, boardName, out loadingFileType);
            }
            loadingFileType = boardName;
            return false;
        }

        /// <summary>
        /// Clears MessageError first, then appends a Warning block and an Information block, each
        /// framed by padding lines, for whichever level the manager has text for. error becomes
        /// true if at least one block was added; for example, an info message alone still fills
        /// MessageError and returns true.
        /// </summary>
        private void GetWarningsOrInfo(out bool error)
        {
            MessageError = string.Empty;
            int countOfMsgs = 0;
            var sb = new StringBuilder();
            var msgWarning = GetLocalLogMessage(Ixmeto.Common.Logging.LoggingLevels.Warning);
            if (!string.IsNullOrEmpty(msgWarning))
            {
                sb.AppendLine("    ");
                sb.AppendLine("Warning");
                sb.Append(msgWarning);
                sb.AppendLine("    ");
                ++countOfMsgs;
            }

            var msgInfo = GetLocalLogMessage(Ixmeto.Common.Logging.LoggingLevels.Info);
            if (!string.IsNullOrEmpty(msgInfo))
            {
                sb.AppendLine("    ");
                sb.AppendLine("Information");
                sb.Append(msgInfo);
                sb.AppendLine("    ");
                ++countOfMsgs;
            }
            if (countOfMsgs > 0)
            {
                MessageError = sb.ToString();
                error = true;
            }
            else
            {
                error = false;
            }
        }

        /// <summary>
        /// Deletes the file at Path before writing. On success this returns true; otherwise the
        /// result is the flag from GetWarningsOrInfo, which is true only when the manager has a
        /// warning or info message.
        /// </summary>
        public virtual bool Save(bool withData)
        {
            Version = FileVersion; 
            var path = Path;
            DeleteFileIfExist(Path);
            if (_manager.Save(path, withData)) return true;

            GetWarningsOrInfo(out bool error);

            return error;
        }

        /// <summary>
        /// Writes to the given path without changing Path and without refreshing MessageError,
        /// returning the manager's result directly.
        /// </summary>
        public bool Save(bool withData, string path)
        {
            Version = FileVersion;
            var path2 = path;
            DeleteFileIfExist(path);
            return _manager.Save(path2, withData);
        }

        /// <summary>
        /// Only IOException is swallowed, so a file held open elsewhere stays in place and the save
        /// still goes ahead; FileInfo itself throws for an empty or invalid path, which includes
        /// the empty default Path.
        /// </summary>
        private void DeleteFileIfExist(string path)
        {
            FileInfo fi = new FileInfo(path);
            try
            {
                // Check if file is there

                if (fi.Exists)

                    // Delete file if it exists

                    fi.Delete();

            }

            catch (IOException)
            {

                // If file already in use
            }
        }

        /// <summary>
        /// Passes the file information straight to the manager; this class keeps no copy.
        /// </summary>
        public void SetFileInfosInManager(FileInfo fileInfo)
        {
            _manager.SetFileInfos(fileInfo);
        }

        #endregion Private methods

        private string GetLocalLogMessage(Ixmeto.Common.Logging.LoggingLevels logtype)
        {
            return _manager.GetLocalLogMessage(logtype);
        }

        #region Private Fields

        /// <summary>
        /// Owned by this instance for its whole lifetime and never replaced.
        /// </summary>
        private readonly ConfigurationfileManager _manager;
        private string _path;
        private string _header;
        private ScopeFileType _fileType;
        private int _boardType;
        private string _boardSerialNumber;
        private string _mainFirmwareVersion;
        private string _errorCode;
        private CultureInfo _fileCultureInfo;
        private string _description;
        private bool _isNew;
        private bool _changed;
        private string _dirtyFlag;
        private bool _initialized;
        private ScopeSettings _scopeSettings;
        private IEnumerable<ScopeChannel> _scopeChannels;
        private IEnumerable<ScopeChannelData> _scopeChannelDatas;
        private DateTime _date;
        private string _name;
        private string _version;
        private string _messageError;
        #endregion Private Fields
    }
}
