using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;


namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  /// <summary>
  /// Start, stop, status and time resolution of the board's data recorder.
  /// </summary>
  public sealed class DataCollector : DataExchange, IDataCollector
  {
    private IDeviceObjectItem _versionObjectItem;
    private IDeviceObjectItem _statusObjectItem;
    private IDeviceObjectItem _startObjectItem;
    private IDeviceObjectItem _stopObjectItem;
    private IDeviceObjectItem _timeResolutionObjectItem;

    #region Constructors

    /// <summary>
    /// Constructor of <see cref="DataCollector"/>
    /// </summary>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="board">Board.</param>
    public DataCollector(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
                            : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
      InitObjectItems();
    }

    #endregion

    #region Version

    /// <inheritdoc />
    public Version GetVersion(byte callerId)
    {
      // This read does not take callerId, unlike every other read in this class.
      return ReadVersion(this._versionObjectItem);
    }

    #endregion

    #region Status

    /// <summary>
    /// Gets the status of the data collector.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>Status of the data collector.</returns>
    public DataCollectorStatus GetStatus(byte callerId)
    {
      var status = (ushort) 0;

      ReadValue(this._statusObjectItem, ref status, callerId);

      // Only Bit 0 is relvant. All other bits aren't specified!
      return EnumParser.ParseEnum((status & 0x0001), DataCollectorStatus.Stopped);
    }

    #endregion
    
    #region Start stop

    /// <summary>
    /// Starts collecting data.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool Start(byte callerId)
    {
      // Start and stop each have their own object item, and writing 1 triggers them; 0 is never
      // written here.
      var value = (ushort)1;

      WriteValue(this._startObjectItem, value, callerId);

      return true;
    }

    /// <summary>
    /// Halts collecting data.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool Stop(byte callerId)
    {
      var value = (ushort)1;

      WriteValue(this._stopObjectItem, value, callerId);

      return true;
    }
    #endregion
    
    #region Timestamps

    /// <summary>
    /// Gets the time resolution in milliseconds.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The time resolution in milliseconds.</returns>
    public float GetTimeResolution(byte callerId)
    {
      var value = 0f;

      // The unit is milliseconds, for example 0.5 means one sample every half millisecond.
      ReadValue(this._timeResolutionObjectItem, ref value, callerId);

      return value;
    }

    /// <summary>
    /// Sets the time resolution in milliseconds.
    /// </summary>
    /// <param name="timeResolution">The time resolution in milliseconds.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success..</returns>
    public bool SetTimeResolution(float timeResolution, byte callerId)
    {
      // The value is written unchecked; zero or negative values go to the device as they are.
      WriteValue(this._timeResolutionObjectItem, timeResolution, callerId);

      return true;
    }

    #endregion

    #region Init/reset object items

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
      var objectItemRepo = DeviceObjectItemRepository.Instance;
      var functionsGroup = EFunctionsGroups.DataCollector;

      this._versionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorVersion);
      this._statusObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorStatus);
      this._startObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorStart);
      this._stopObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorStop);
      this._timeResolutionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorTimeResolution);
      
      return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
      this._statusObjectItem = null;
      this._startObjectItem = null;
      this._versionObjectItem = null;
      this._stopObjectItem = null;
      this._timeResolutionObjectItem = null;
    }

    #endregion
  }
}
