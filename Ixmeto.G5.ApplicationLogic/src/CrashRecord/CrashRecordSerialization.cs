/*
 * Builds crash-record scope files for converter boards. GetFileName derives a file name from the
 * device, the board, the firmware version and the item's timestamp through the injected formatter.
 * Serialize loads the recorded event on the board, reads its timebase, trigger and channel
 * settings, fills a ScopeConfigurationfile with them, and saves it under the given directory. The
 * file being built lives in a field that each Serialize call resets first. CrashRecordException,
 * ValueItemException and NullReferenceException are logged rather than rethrown, while any other
 * exception reaches the caller.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.Services;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Scope;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.CrashRecord;

/// <summary>
/// Creates and save the crash records with the .g5scp extension.
/// </summary>
public class CrashRecordSerialization : ICrashRecordSerialization
{
    private const string ScopeFileExtension = "g5scp";
    /// <summary>
    /// Six fractional digits keep the first-sample timestamp at microsecond precision.
    /// </summary>
    private const string TimeStampFormat = "dd.MM.yyyy HH:mm:ss.ffffff";
    private readonly ISystem _system;
    private readonly ILogging _logger;
    private readonly IScopeDataRetrieval _scopeDataRetrieval;
    private readonly IScopeBoardFactory _boardFactory;
    private readonly IFileNameFormat _fileNameFormat;
    /// <summary>
    /// Holds only the file of the current Serialize call, so a failed call leaves null here instead
    /// of a previous file.
    /// </summary>
    private ScopeConfigurationfile? _actualScopeConfigurationFile;

    public CrashRecordSerialization(
        ICommonSystemWrapper systemWrapper,
        ILoggingWrapper loggingWrapper,
        IScopeDataRetrieval scopeDataRetrieval,
        IScopeBoardFactory boardFactory,
        IFileNameFormat fileNameFormat)
    {
        systemWrapper = systemWrapper ?? throw new ArgumentNullException(nameof(systemWrapper));
        // The common system must actually be an ISystem; otherwise the cast throws
        // InvalidCastException at construction.
        _system = (ISystem)systemWrapper.CommonSystem;
        loggingWrapper = loggingWrapper ?? throw new ArgumentNullException(nameof(loggingWrapper));
        // A wrapper whose Logger is null gives ArgumentException naming the wrapper parameter, not
        // ArgumentNullException.
        _logger = loggingWrapper?.Logger ?? throw new ArgumentException($"Property {nameof(loggingWrapper.Logger)} may not be null.", nameof(loggingWrapper));
        _scopeDataRetrieval = scopeDataRetrieval ?? throw new ArgumentNullException(nameof(scopeDataRetrieval));
        _boardFactory = boardFactory ?? throw new ArgumentNullException(nameof(boardFactory));
        _fileNameFormat = fileNameFormat ?? throw new ArgumentNullException(nameof(fileNameFormat));
    }

    /// <summary>Creates the file name for a crash record item.</summary>
    /// <param name="crashRecordItem">The crash record item.</param>
    /// <remarks><paramref name="crashRecordItem"/> cannot be null or else the method throws an <see cref="ArgumentNullException"/>.
    /// The <see cref="ICrashRecordItem.FirmwareVersion"/> cannot be null or else the method throws an <see cref="ArgumentException"/>.</remarks>
    /// <returns>Returns the created string of the file name.</returns>
    public string GetFileName(ICrashRecordItem crashRecordItem)
    {
        if (crashRecordItem == null)
        {
            throw new ArgumentNullException(nameof(crashRecordItem));
        }
        if (crashRecordItem.FirmwareVersion == null)
        {
            throw new ArgumentException($"Property {nameof(crashRecordItem.FirmwareVersion)} may not be null.", nameof(crashRecordItem));
        }

        // Serialize catches this CrashRecordException and logs it, so an unknown device id there
        // ends in a log entry.
        var device = _system.GetDevice(crashRecordItem.DeviceId);
        if (device == null)
        {
            throw new CrashRecordException($"Device with given id {crashRecordItem.DeviceId} does not exist in the system.");
        }

        // BoardId 0 makes TryGetConverterBoard throw NotImplementedException, so names are built
        // only for nonzero board ids.
        var board = TryGetConverterBoard(crashRecordItem, device);

        // The item's timestamp is converted to local time, and both serial numbers come from index
        // 0; a null type plate or null firmware versions leave that serial number null.
        var config = new FileNameFormatConfiguration("CrashRecord", global::Ixmeto.Common.TimeStampConverter.ConvertToTimeStamp(crashRecordItem.TimeStamp).ToLocalTime())
        {
            DeviceSerialNumber = device.DeviceTypePlate?.GetSerialNumber(0),
            BoardName = FormatBoardName(crashRecordItem),
            BoardSerialNumber = board.FirmwareVersions?.GetSerialNumber(0),
            Version = crashRecordItem.FirmwareVersion,
            FileExtension = ScopeFileExtension
        };

        return _fileNameFormat.Create(config);
    }

    /// <inheritdoc/>
    /// <remarks><paramref name="crashRecorderItem"/> has to contain the <see cref="ICrashRecordItem.FirmwareVersion"/>, or else the error is logged.</remarks>
    public void Serialize(ICrashRecordItem crashRecorderItem, string directoryPath)
    {
        _actualScopeConfigurationFile = null;

        try
        {
            // The device is not null-checked here; a missing device fails inside
            // TryGetConverterBoard with a NullReferenceException, which is caught and logged
            // below.
            var device = _system.GetDevice(crashRecorderItem.DeviceId);

            var board = TryGetConverterBoard(crashRecorderItem, device);

            // Called before any scope value is read, so the reads and the upload below happen
            // after the board was told to load the event at the item's timestamp.
            board.CrashRecorder.LoadEventData(crashRecorderItem.TimeStamp);

            // The same board is fetched again, and all scope settings below are read through this
            // reference.
            var boardUI = device.GetConverterBoard(crashRecorderItem.BoardId);

            var firmwareVersion = crashRecorderItem.FirmwareVersion;

            var boardScopeInformation = boardUI.ScopeInformation;
            var boardScopeGeneralSettings = boardUI.ScopeGeneralSettings;
            var boardScopeChannelSettings = boardUI.ScopeChannelSettings;
            var boardFirmwareVersions = boardUI.FirmwareVersions;

            var boardTimebase = boardScopeInformation.GetTimeBase(0);
            var boardtimebaseMultiplier = boardScopeGeneralSettings.GetTimeBaseMultiplier(0);
            // Example: a time base of 10 with a multiplier of 4 gives 10 × 1e-6 × 4 = 4e-5 per
            // sample; this value also scales the trigger delay and the upload.
            var timeResolution = boardTimebase * 1e-6f * boardtimebaseMultiplier;

            // The board model is always generated as a DcDcConv type, whatever the item's device
            // type.
            _actualScopeConfigurationFile = new ScopeConfigurationfile(_boardFactory.GenerateBoard(G5DeviceType.DcDcConv))
            {
                ScopeChannelDatas = _scopeDataRetrieval.UploadFromBoard(board, (float)timeResolution),
            };

            _actualScopeConfigurationFile.ScopeSettings.TimeResolution = (float)timeResolution;
            _actualScopeConfigurationFile.ScopeSettings.NumberOfSamplingPoints = (int)boardScopeGeneralSettings.GetNumberOfSamplesPerChannel(0);
            _actualScopeConfigurationFile.FileType = ScopeFileType.CrashRecordFile;
            // The choice depends only on the sign of BoardId.
            _actualScopeConfigurationFile.BoardType = crashRecorderItem.BoardId > 0 ? 200 : 201;
            _actualScopeConfigurationFile.BoardSerialNumber = boardFirmwareVersions.GetSerialNumber(0);
            // A null FirmwareVersion throws NullReferenceException here, which the catch below
            // logs.
            _actualScopeConfigurationFile.MainFirmwareVersion = firmwareVersion.ToString();
            _actualScopeConfigurationFile.ErrorCode = crashRecorderItem.ErrorCode;

            var timeStampOfFirstSample = global::Ixmeto.Common.TimeStampConverter.ConvertToTimeStamp(boardScopeInformation.GetSampleTimeStamp(0));
            _actualScopeConfigurationFile.ScopeSettings.TimeStampOfFirstSample = timeStampOfFirstSample.ToString(TimeStampFormat);
            _actualScopeConfigurationFile.ScopeSettings.TriggerVarName = @"Trigger_Signal";
            _actualScopeConfigurationFile.ScopeSettings.SystemTriggerEnable = board.ScopeTriggerSettings.IsSystemTriggerEnabled(0);

            var dataType = board.ScopeTriggerSettings.GetTriggerDataType(0);
            // Written as the upper-case enum name, e.g. UInt16 becomes "UINT16".
            _actualScopeConfigurationFile.ScopeSettings.TriggerDataType = dataType.ToString().ToUpper();
            _actualScopeConfigurationFile.ScopeSettings.TriggerVarAddress = board.ScopeTriggerSettings.GetTriggerAddress(0);
            _actualScopeConfigurationFile.ScopeSettings.TriggerMode = TriggerModeTypeToScopeTriggerModeConverter.ConvertBack(board.ScopeTriggerSettings.GetTriggerMode(0));
            // The trigger level is read through the out type that matches the data type: uint for
            // UInt16 and UInt32, int for SInt16 and SInt32, float for Float. Any other type throws
            // NotImplementedException, which no catch here handles.
            switch (dataType)
            {
                case ScopeDataType.UInt32:
                case ScopeDataType.UInt16:
                    board.ScopeTriggerSettings.GetTriggerLevel(out uint unsignedTriggerLevel, 0);
                    _actualScopeConfigurationFile.ScopeSettings.TriggerLevel = unsignedTriggerLevel;
                    break;
                case ScopeDataType.SInt32:
                case ScopeDataType.SInt16:
                    board.ScopeTriggerSettings.GetTriggerLevel(out int triggerLevel, 0);
                    _actualScopeConfigurationFile.ScopeSettings.TriggerLevel = triggerLevel;
                    break;
                case ScopeDataType.Float:
                    board.ScopeTriggerSettings.GetTriggerLevel(out float realTriggerLevel, 0);
                    _actualScopeConfigurationFile.ScopeSettings.TriggerLevel = realTriggerLevel;
                    break;
                default:
                    throw new NotImplementedException();
            }
            // The delay from the board is multiplied by the time resolution; a delay of 50 at 4e-5
            // gives 0.002.
            _actualScopeConfigurationFile.ScopeSettings.TriggerDelay = board.ScopeTriggerSettings.GetTriggerDelay(0) * (float)timeResolution;
            _actualScopeConfigurationFile.ScopeSettings.TriggerPhysRef = string.Empty;
            // Relies on the UploadFromBoard call made when the file was created, so this must come
            // after it.
            _actualScopeConfigurationFile.ScopeChannels = _scopeDataRetrieval.GetScopeChannelsFromPreviousUpload();
            // The name is built only after all reads; GetFileName looks up the device and board
            // again and can throw CrashRecordException.
            var fileName = GetFileName(crashRecorderItem);

            // The directory and file name are joined with a literal backslash, not with
            // Path.Combine.
            _actualScopeConfigurationFile.Path = directoryPath + @"\" + fileName;
            _actualScopeConfigurationFile.Save(true);
        }
        catch (CrashRecordException exception)
        {
            _logger.LogError(exception);
        }
        catch (ValueItemException exception)
        {
            // A ValueItemException is logged under a generic message with the exception attached.
            _logger.LogError($"Parameter not supported.", exception);
        }
        catch (NullReferenceException exception)
        {
            _logger.LogError(exception);
        }
    }

    /// <summary>
    /// Gets the name of the board formatted within the crash record item.
    /// </summary>
    /// <param name="crashRecordItem">The crash record item.</param>
    /// <returns>The formatted board name string.</returns>
    protected virtual string FormatBoardName(ICrashRecordItem crashRecordItem)
    {
        // if you need to change the filename see also PrepareSerialNumberForFilename() and GetFileName()
        var boardName = crashRecordItem.BoardName.Replace(":", " -");

        // The device type overrides the cleaned board name. Ctr gives "CTR" plus DeviceId
        // (DeviceId 3 gives "CTR3"), DcDcConv gives "DCDC" plus BoardId, and null gives the
        // not-available text. Other types keep BoardName with ":" replaced by " -", so "A:B"
        // becomes "A -B".
        switch (crashRecordItem.DeviceType)
        {
            case G5DeviceType.Ctr:
                boardName = $"CTR{crashRecordItem.DeviceId}";
                break;

            case G5DeviceType.DcDcConv:
                boardName = $"DCDC{crashRecordItem.BoardId}";
                break;

            case null:
                boardName = StringResources.NotAvailableForFileNames;
                break;
        }

        return boardName;
    }

    /// <summary>
    /// Prepares the serial number for filename.
    /// </summary>
    /// <param name="serialNumber">The serial number that shall be normalized.</param>
    /// <returns>The normalized serial number string.</returns>
    protected virtual string PrepareSerialNumberForFilename(string serialNumber)
    {
        // Null, empty or whitespace-only input gets the not-available placeholder instead of an
        // empty name part.
        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            return StringResources.NotAvailableForFileNames;
        }
        else
        {
            // Splitting on every invalid file-name character and joining the pieces removes them,
            // so "AB/12" becomes "AB12".
            return string.Concat(serialNumber.Split(Path.GetInvalidFileNameChars()));
        }
    }

    protected virtual IConverterBoard TryGetConverterBoard(ICrashRecordItem crashRecorderItem, IDevice device)
    {
        // Board id 0 is rejected. Any other id is passed to the device unchecked, so this may
        // return whatever the device gives for an unknown id.
        if (crashRecorderItem.BoardId == 0)
        {
            throw new NotImplementedException();
        }
        var board = device.GetConverterBoard(crashRecorderItem.BoardId);
        return board;
    }
}
