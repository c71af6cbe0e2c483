#region Usings
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
#endregion

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  /// <summary>
  /// Per-channel recorder settings. The device has one selected-channel register, and the enable
  /// and signal-id items act on whichever channel it holds. Every accessor therefore selects the
  /// channel first.
  /// </summary>
  public sealed class DataCollectorChannelSettings : DataExchange, IDataCollectorChannelSettings
  {
    private IDeviceObjectItem _maximumNumberOfChannelsObjectItem;
    private IDeviceObjectItem _selectedChannelNumberObjectItem;
    private IDeviceObjectItem _enableChannelObjectItem;
    private IDeviceObjectItem _signalIdObjectItem;

    /// <summary>
    /// Constructor of <see cref="DataCollectorChannelSettings"/>.
    /// </summary>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="board">Board.</param>
    public DataCollectorChannelSettings(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
                                        : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
      InitObjectItems();
    }


    /// <summary>
    /// Gets the maximum number of available channels.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The maximum number of available channels.</returns>
    public ushort GetMaximumNumberOfChannels(byte callerId)
    {
      var maxNumberOfChannels = (ushort)0;

      ReadValue(this._maximumNumberOfChannelsObjectItem, ref maxNumberOfChannels, callerId);

      return maxNumberOfChannels;
    }

    /// <summary>
    /// Enables recording of the specified channel.
    /// </summary>
    /// <param name="channel">The channel to enable.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool EnableChannel(ushort channel, byte callerId)
    {
      return EnableChannel(channel, true, callerId);
    }

    /// <summary>
    /// Disables recording of the specified channel.
    /// </summary>
    /// <param name="channel">The channel to disable.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool DisableChannel(ushort channel, byte callerId)
    {
      return EnableChannel(channel, false, callerId);
    }

    /// <summary>
    /// Gets the enable state of the specified channel.
    /// </summary>
    /// <param name="channel">The channel to query.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>TRUE if the channel is enabled. FALSE if the channel is disabled.</returns>
    public bool IsChannelEnabled(ushort channel, byte callerId)
    {
      // The selection must come before the read, or the flag of the previously selected channel is
      // returned.
      SelectChannel(channel, callerId);

      var enableFlag = (ushort)0;

      ReadValue(this._enableChannelObjectItem, ref enableFlag, callerId);

      // Any nonzero value counts as enabled.
      return enableFlag != 0;
    }

    /// <summary>
    /// Gets the ID of the selected signal. The command set GetSignalIdLISTxx 
    /// </summary>
    /// <param name="channel">The channel to select.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>Signal Id (see CommandSet).</returns>
    public uint GetSignalId(ushort channel, byte callerId)
    {
      // Select and read are two separate bus accesses; another caller selecting a channel in
      // between would change which channel is read.
      SelectChannel(channel, callerId);
      
      var signalId = 0u;

      ReadValue(this._signalIdObjectItem, ref signalId, callerId);

      return signalId;
    }

    /// <summary>
    /// Sets the ID of the selected signal. The command set GetSignalIdLISTxx 
    /// </summary>
    /// <param name="channel">The channel to select.</param>
    /// <param name="signalId">Signal Id (see command set).</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool SetSignalId(ushort channel, uint signalId, byte callerId)
    {
      // The signal id lands on the selected channel, so the selection has to come first.
      SelectChannel(channel, callerId);

      WriteValue(this._signalIdObjectItem, signalId, callerId);
      
      return true;
    }

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
      var objectItemRepo = DeviceObjectItemRepository.Instance;
      var functionsGroup = EFunctionsGroups.DataCollectorChannel;

      this._maximumNumberOfChannelsObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorChannelMaximumNumberOfChannels);
      this._selectedChannelNumberObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorChannelSelectedChannel);
      this._enableChannelObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorChannelEnableChannel);
      this._signalIdObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorChannelSignalId);

      return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
      this._selectedChannelNumberObjectItem = null;
      this._enableChannelObjectItem = null;
      this._maximumNumberOfChannelsObjectItem = null;
      this._signalIdObjectItem = null;
    }

    #region Private methods
    private bool EnableChannel(ushort channel, bool enable, byte callerId)
    {
      SelectChannel(channel, callerId);

      // The flag is written as 1 or 0.
      var enableFlag = (ushort)(enable ? 1 : 0);

      WriteValue(this._enableChannelObjectItem, enableFlag, callerId);

      return true;
    }

    /// <summary>
    /// The channel number is not checked against GetMaximumNumberOfChannels here.
    /// </summary>
    private bool SelectChannel(ushort channel, byte callerId)
    {
      WriteValue(this._selectedChannelNumberObjectItem, channel, callerId);

      return true;
    }
    #endregion
  }
}
