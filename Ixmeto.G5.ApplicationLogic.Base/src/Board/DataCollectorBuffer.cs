#region Usings
using System;
using System.Collections.Generic;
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
  /// Reads the recorder buffer: overflow status, sizes, and the time stamps and samples per
  /// channel.
  /// </summary>
  public sealed class DataCollectorBuffer : DataExchange, IDataCollectorBuffer
  {
    private IDeviceObjectItem _bufferStatusObjectItem;
    private IDeviceObjectItem _resetBufferOverflowObjectItem;
    private IDeviceObjectItem _maximumBufferSizeObjectItem;
    private IDeviceObjectItem _bufferSizeObjectItem;
    private IDeviceObjectItem _clearBufferObjectItem;
    private IDeviceObjectItem _enableChannelAutoIncrementObjectItem;
    private IDeviceObjectItem _readoutChannelObjectItem;
    private IDeviceObjectItem _timeStampBufferObjectItem;
    private IDeviceObjectItem _channelDataBufferObjectItem;
    private IDeviceObjectItem _bytesPerSampleObjectItem;
    private IDeviceObjectItem _availableChannelsObjectItem;

    /// <summary>
    /// Constructor of <see cref="DataCollectorBuffer"/>
    /// </summary>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="board">Board.</param>
    public DataCollectorBuffer(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
                                : base(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
      InitObjectItems();
    }

    #region Buffer overflow


    /// <summary>
    /// Gets the status of the measurement buffer..
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>Status of the buffer.</returns>
    public DataCollectorBufferStatus GetBufferStatus(byte callerId)
    {
      var status = (ushort)0;

      ReadValue(this._bufferStatusObjectItem, ref status, callerId);

      // Unknown status codes read as NoOverflow.
      return EnumParser.ParseEnum(status, DataCollectorBufferStatus.NoOverflow);
    }

    /// <summary>
    /// Reset buffer overflow.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool ResetBufferOverflow(byte callerId)
    {
      var value = (ushort)1;

      WriteValue(this._resetBufferOverflowObjectItem, value, callerId);

      return true;
    }

    #endregion

    #region Buffer size

    /// <summary>
    /// Gets the maximum number of samples.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The maximum number of samples.</returns>
    public uint GetMaximumNumberOfSamples(byte callerId)
    {
      var numberOfSamples = 0u;

      ReadValue(this._maximumBufferSizeObjectItem, ref numberOfSamples, callerId);

      return numberOfSamples;
    }

    /// <summary>
    /// Gets the number of available samples.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The number of available samples.</returns>
    public uint GetNumberOfAvailableSamples(byte callerId)
    {
      var numberOfEvents = 0u;

      ReadValue(this._bufferSizeObjectItem, ref numberOfEvents, callerId);

      return numberOfEvents;
    }

    /// <summary>
    /// Clears the buffer.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool ClearBuffer(byte callerId)
    {
      // Writing 1 empties the buffer on the device, and any samples not yet read are lost.
      var value = (ushort)1;

      WriteValue(this._clearBufferObjectItem, value, callerId);

      return true;
    }

    #endregion

    #region Data reading
    
    /// <summary>
    /// Gets the data of all available channels.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>List of available channels and their timetagged data.</returns>
    public IList<IDataChannelSamples> GetDataChannelSamples(byte callerId)
    {
      var samplesPerChannel = GetNumberOfAvailableSamples(callerId);

      return ReadDataChannelSamples(samplesPerChannel, callerId);
    }

    /// <summary>
    /// Gets the data of all available channels.
    /// </summary>
    /// <param name="numberOfSamples">The number of samples to read.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>List of available channels and their timetagged data.</returns>
    public IList<IDataChannelSamples> GetDataChannelSamples(uint numberOfSamples, byte callerId)
    {
      // The request is clamped to the available count. For example, asking for 500 with 200
      // available reads 200.
      var samplesPerChannel = GetNumberOfAvailableSamples(callerId);

      if(numberOfSamples > samplesPerChannel)
      {
        numberOfSamples = samplesPerChannel;
      }


      return ReadDataChannelSamples(numberOfSamples, callerId);
    }

    /// <summary>
    /// Gets the number of available channels.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The number of available channels.</returns>
    public ushort GetNumberOfAvailableChannels(byte callerId)
    {
      var numberOfChannels = (ushort)0;

      ReadValue(this._availableChannelsObjectItem, ref numberOfChannels, callerId);

      return numberOfChannels;
    }
    #endregion

    #region InitObjectItems/ResetObjectItems
    /// <inheritdoc />
    public override bool InitObjectItems()
    {
      var objectItemRepo = DeviceObjectItemRepository.Instance;
      var functionsGroup = EFunctionsGroups.DataCollectorBuffer;

      this._bufferStatusObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferStatus);
      this._resetBufferOverflowObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferResetOverflow);
      this._maximumBufferSizeObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferMaximumNumberOfSamples);
      this._bufferSizeObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferNumberOfAvailableSamples);
      this._clearBufferObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferClear);
      this._enableChannelAutoIncrementObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferEnableChannelAutoIncrement);
      this._readoutChannelObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferReadOutChannel);
      this._timeStampBufferObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferTimeStampBuffer);
      this._channelDataBufferObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferChannelData);
      this._bytesPerSampleObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferBytesPerSample);
      this._availableChannelsObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataCollectorBufferAvailableChannels);

      return true;
    }

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
      this._resetBufferOverflowObjectItem = null;
      this._maximumBufferSizeObjectItem = null;
      this._bufferStatusObjectItem = null;
      this._bufferSizeObjectItem = null;
      this._clearBufferObjectItem = null;
      this._enableChannelAutoIncrementObjectItem = null;
      this._readoutChannelObjectItem = null;
      this._timeStampBufferObjectItem = null;
      this._channelDataBufferObjectItem = null;
      this._bytesPerSampleObjectItem = null;
      this._availableChannelsObjectItem = null;
    }
    #endregion
    
    #region Private methods

    /// <summary>
    /// Each time stamp takes 8 bytes. For example, 100 stamps read 800 bytes. The loop runs over
    /// the bytes actually returned, so a shorter reply gives fewer stamps.
    /// </summary>
    private ulong[] GetTimeStamps(uint numberOfTimeStamps, byte callerId)
    {
      var readSize = numberOfTimeStamps * 8;

      var data = ReadData(this._timeStampBufferObjectItem, readSize, callerId);
      var timeStampList = new List<ulong>();

      // A reply whose length is not a multiple of 8 would make ToUInt64 read past the end on its
      // last step.
      for(var i = 0; i < data.Length; i += 8)
      {
        ulong timestamp = BitConverter.ToUInt64(data, i);
        timeStampList.Add(timestamp);
      }

      return timeStampList.ToArray();
    }

    private bool EnableChannelAutoIncrement(byte callerId)
    {
      var result = EnableChannelAutoIncrement(true, callerId);

      return result;
    }

    private bool DisableChannelAutoIncrement(byte callerId)
    {
      var result = EnableChannelAutoIncrement(false, callerId);

      return result;
    }

    private bool IsChannelAutoIncrementEnabled(byte callerId)
    {
      var enableFlag = (ushort)0;

      ReadValue(this._enableChannelAutoIncrementObjectItem, ref enableFlag, callerId);
      
      return (enableFlag != 0);
    }

    private bool EnableChannelAutoIncrement(bool enable, byte callerId)
    {
      var value = (ushort)(enable ? 1 : 0); 

      WriteValue(this._enableChannelAutoIncrementObjectItem, value, callerId);

      return true;
    }

    private byte[] ReadChannelData(uint dataSize, byte callerId)
    {
      var data = ReadData(this._channelDataBufferObjectItem, dataSize, callerId);

      return data;
    }

    private ushort GetReadOutChannel(byte callerId)
    {
      var channel = (ushort)0;

      ReadValue(this._readoutChannelObjectItem, ref channel, callerId);

      return channel;
    }

    private bool SetReadOutChannel(ushort channel, byte callerId)
    {
      WriteValue(this._readoutChannelObjectItem, channel, callerId);

      return true;
    }

    private ushort GetNumberOfBytesPerSample(byte callerId)
    {
      var numberOfBytes = (ushort)0;

      ReadValue(this._bytesPerSampleObjectItem, ref numberOfBytes, callerId);

      return numberOfBytes;
    }

    /// <summary>
    /// Auto-increment is switched on first so that each channel data read moves the device to the
    /// next channel. That is why the loop never selects a channel itself and only reads the current
    /// one.
    /// </summary>
    private IList<IDataChannelSamples> ReadDataChannelSamples(uint numberOfSamples, byte callerId)
    {
      var channelSamples = new List<IDataChannelSamples>();
      
      EnableChannelAutoIncrement(callerId);

      // One set of time stamps is shared by all channels, so sample i of every channel carries the
      // same time stamp.
      var timeStampsBuffer = GetTimeStamps(numberOfSamples, callerId);
      var availableChannels = GetNumberOfAvailableChannels(callerId);

      for(var channelNumber = 0; channelNumber < availableChannels; channelNumber++)
      {
        // The channel number is read before the data read, because reading the data advances to
        // the next channel.
        var current = GetReadOutChannel(callerId);
        var tel = ReadSamples(timeStampsBuffer, callerId);
        var dataChannelSamples = new DataChannelSamples(current, tel);

        channelSamples.Add(dataChannelSamples);
      }

      return channelSamples;
    }

    private List<ITimeTaggedData> ReadSamples(IList<ulong> timeStamps, byte callerId)
    {
      var numberOfSamples = timeStamps.Count;
      
      var timeTaggedData = new List<ITimeTaggedData>();

      // With no samples nothing is read, so the device channel does not advance for this channel.
      if(numberOfSamples is 0)
      {
        return timeTaggedData;
      }


      var numberOfBytes = GetNumberOfBytesPerSample(callerId);

      // For example, 200 samples at 4 bytes each read 800 bytes in one block; the block is then
      // cut into per-sample arrays.
      uint sizeToRead = (uint)(numberOfSamples * numberOfBytes);

      byte[] data = ReadChannelData(sizeToRead, callerId);

      for(var i = 0; i < numberOfSamples; i++)
      {
        var index = i * numberOfBytes;
        var channelData = new byte[numberOfBytes];
        
        // Assumes the reply holds at least sizeToRead bytes; a shorter reply makes Array.Copy
        // throw.
        Array.Copy(data, index, channelData, 0, numberOfBytes);

        var timeStamp = timeStamps[i];

        var sample = new TimeTaggedData(timeStamp, channelData);

        timeTaggedData.Add(sample);
      }

      return timeTaggedData;
    }

    #endregion
  }
}
