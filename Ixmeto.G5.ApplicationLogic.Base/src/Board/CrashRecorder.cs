#region Usings
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
#endregion

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  /// <summary>
  /// Crash-event log of one board, driven through device object items that are looked up once per
  /// device type. Every public call takes a callerId that is passed on to the read or write for
  /// access on the object items.
  /// </summary>
  public sealed class CrashRecorder : DataMonitoring, ICrashRecorder, ICrashRecorderMonitoring
  {
    #region Object Items
    private IDeviceObjectItem _commandObjectItem;
    private IDeviceObjectItem _numberOfEventsObjectItem;
    private IDeviceObjectItem _firstEventObjectItem;
    private IDeviceObjectItem _nextEventObjectItem;
    private IDeviceObjectItem _loadDataObjectItem;
    private IDeviceObjectItem _typeObjectItem;
    private IDeviceObjectItem _timeStampObjectItem;
    private IDeviceObjectItem _errorCodeObjectItem;
    private IDeviceObjectItem _firmwareVersionObjectItem;
    private IDeviceObjectItem _stateObjectItem;
    #endregion

    /// <summary>
    /// Constructor of <see cref="CrashRecorder"/>.
    /// </summary>
    /// <param name="valueItemFactory">Factory to construct value items.</param>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="board">Board.</param>
    public CrashRecorder(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
                           : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
      // Object items must be resolved before any read or write; ResetObjectItems nulls them again,
      // and InitObjectItems has to be called before further use.
      InitObjectItems();
    }


    /// <summary>
    /// Resets the configuration.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool ResetConfiguration(byte callerId)
    {
      // Configuration, release and clear all go through the single command object item, so they
      // differ only in the command value written.
      return SetCommand(CrashRecorderCommand.ResetConfiguration, callerId);
    }

    /// <summary>
    /// Saves the configuration.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool SaveConfiguration(byte callerId)
    {
      return SetCommand(CrashRecorderCommand.SaveConfiguration, callerId);
    }

    /// <summary>
    /// Releases the configuration.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool Release(byte callerId)
    {
      return SetCommand(CrashRecorderCommand.Release, callerId);
    }

    /// <summary>
    /// Clears the available event data.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool ClearEventData(byte callerId)
    {
      return SetCommand(CrashRecorderCommand.Clear, callerId);
    }

    /// <summary>
    /// Gets the number of available events.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The number of events.</returns>
    public ushort GetNumberOfEvents(byte callerId)
    {
      // Stays 0 if the read leaves the value untouched, so callers see an empty log.
      var numberOfEvents = (ushort)0;

      ReadValue(this._numberOfEventsObjectItem, ref numberOfEvents, callerId);

      return numberOfEvents;
    }

    /// <summary>
    /// Loads data of the event with the specified time stamp.
    /// </summary>
    /// <param name="timeStamp">Timestamp of the event.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool LoadEventData(ulong timeStamp, byte callerId)
    { 
      // Writing the time stamp selects which stored event the type, time stamp, error code and
      // firmware version items report afterwards. The result is always true, because the write
      // result is not checked.
      WriteValue(this._loadDataObjectItem, timeStamp, callerId);

      return true;
    }

    /// <summary>
    /// Gets the current state.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The state.</returns>
    public CrashRecorderState GetState(byte callerId)
    {
      var state = (ushort)0;

      ReadValue(this._stateObjectItem, ref state, callerId);

      // Values outside CrashRecorderState fall back to Off, so an unknown device state reads as
      // Off.
      return EnumParser.ParseEnum(state, CrashRecorderState.Off);
    }

    /// <summary>
    /// Gets the type of the first event.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The type of the first event.</returns>
    public CrashRecorderEventType GetFirstEventType(byte callerId)
    {
      var eventType = (ushort)0;

      // Reading this item yields the type of the first event; unknown or zero values map to None.
      ReadValue(this._firstEventObjectItem, ref eventType, callerId);

      return EnumParser.ParseEnum(eventType, CrashRecorderEventType.None);
    }

    /// <summary>
    /// Gets the type of the next event.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The type of the next event.</returns>
    public CrashRecorderEventType GetNextEventType(byte callerId)
    {
      var eventType = (ushort)0;

      // Reading this item yields the type of the following event; a result of None is the natural
      // end of iteration.
      ReadValue(this._nextEventObjectItem, ref eventType, callerId);

      return EnumParser.ParseEnum(eventType, CrashRecorderEventType.None);
    }

    /// <summary>
    /// Gets a crash recorder event with data of the current event.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>Available crash recorder event.</returns>
    public ICrashRecorderEvent GetEvent(byte callerId)
    {
      // These four reads must describe the same event, so nothing may load another event between
      // them. LoadEventData or a first or next read beforehand decides which event that is.
      var type = GetEventType(callerId);
      var timeStamp = GetTimeStamp(callerId);
      var errorCode = GetErrorCode(callerId);
      var firmwareVersion = GetFirmwareVersion(callerId);

      // The firmware version is passed as a packed uint and split into bytes by
      // CrashRecorderEvent.
      var crashRecorderEvent = new CrashRecorderEvent(type, timeStamp, errorCode, firmwareVersion);

      return crashRecorderEvent;
    }

    /// <summary>
    /// Returns a value item for the state so it can be polled at the given update frequency instead
    /// of read once.
    /// </summary>
    public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      return GetValueItem(this._stateObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
      // All items come from one functions group; if a device type lacks one, the lookup result
      // decides what happens, as nothing here catches errors.
      var objectItemRepo = DeviceObjectItemRepository.Instance;
      var functionsGroup = EFunctionsGroups.CrashRecorder;

      this._commandObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderCommand);
      this._numberOfEventsObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderNumberOfEvents);
      this._firstEventObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderFirstEvent);
      this._nextEventObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderNextEvent);
      this._loadDataObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderLoadData);
      this._typeObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderType);
      this._timeStampObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderTimeStamp);
      this._errorCodeObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderErrorCode);
      this._firmwareVersionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderFirmwareVersion);
      this._stateObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CrashRecorderState);

      // Always reports success; no lookup result is checked here.
      return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
      this._commandObjectItem = null;
      this._numberOfEventsObjectItem = null;
      this._firstEventObjectItem = null;
      this._nextEventObjectItem = null;
      this._loadDataObjectItem = null;
      this._typeObjectItem = null;
      this._timeStampObjectItem = null;
      this._errorCodeObjectItem = null;
      this._firmwareVersionObjectItem = null;
      this._stateObjectItem = null;
    }
    
    #region Private methods
    private bool SetCommand(CrashRecorderCommand command, byte callerId)
    {
      // The command enum is sent as its ushort value; the true result does not confirm that the
      // device accepted the command.
      WriteValue(this._commandObjectItem, (ushort)command, callerId);

      return true;
    }

    private CrashRecorderEventType GetEventType(byte callerId)
    {
      var type = (ushort)0;

      ReadValue(this._typeObjectItem, ref type, callerId);

      // Type of the currently loaded event, with None for unknown codes.
      return EnumParser.ParseEnum(type, CrashRecorderEventType.None);
    }

    private ulong GetTimeStamp(byte callerId)
    {
      var timeStamp = 0UL;

      ReadValue(this._timeStampObjectItem, ref timeStamp, callerId);

      return timeStamp;
    }

    private uint GetErrorCode(byte callerId)
    {
      var errorCode = 0U;

      ReadValue(this._errorCodeObjectItem, ref errorCode, callerId);

      return errorCode;
    }

    private uint GetFirmwareVersion(byte callerId)
    {
      var firmwareVersion = 0U;

      ReadValue(this._firmwareVersionObjectItem, ref firmwareVersion, callerId);

      return firmwareVersion;
    }
    #endregion
  }
}
