/*
 * Wraps one board's scope (sampling recorder) behind a connection-aware model. The model keeps the
 * connection flag and a per-board cache of scope variable lists, both updated from system change
 * events and from SetBoard. SetBoard must run first, because it points the five parameter
 * accessors at a board. ConfigureScope then writes channel setup, timing, sample count and trigger
 * settings in a fixed order, and each helper adds failures to a shared message builder and
 * counter. UploadData later reads one channel's collected bytes in blocks, decodes them into
 * scaled floats and raises progress events. Most getters return a default value instead of
 * throwing when disconnected or when a read fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.Models;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using ValueType = Ixmeto.Common.DeviceControl.Models.Parameters.ValueType;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Control.Models.Scope;
using Ixmeto.G5.Resources;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using System.Threading;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.Common.DeviceControl.Board;

namespace Ixmeto.G5.ApplicationLogic.Scope
{
  /// <summary>
  /// Subscribes to G5System.OnSystemChanged at construction and unsubscribes only in Dispose, so
  /// each instance must be disposed to drop that handler.
  /// </summary>
  public class ScopeModel : IDisposable
  { 
    /// <summary>
    /// Last value passed to SetBoard, possibly null; GetScopeVariables builds its cache key from
    /// this board's ids.
    /// </summary>
    private IBoard _board;
    /// <summary>
    /// Keyed by (device id, board id) as bytes; a value can be null when the controller board has
    /// no ScopeVariables, and the whole map is emptied on disconnect.
    /// </summary>
    private readonly Dictionary<TargetId, IList<IScopeVariableDescription>> _scopeVariableDictionary;

    /// <summary>
    /// Raised by UploadData with a percentage from 0 to 100.
    /// </summary>
    public event UploadDataProgressChangedDelegate UploadDataProgressChanged;
    private ILogging Logger { get; }
    /// <summary>
    /// Every board read or write checks this first and does nothing, or returns a default, when it
    /// is false.
    /// </summary>
    private bool IsConnected { get; set; }
    private ISystem G5System { get; }
    private IParameterScopeInformation ParameterScopeInformation { get; }
    private IParameterScopeCommand ParameterScopeCommand { get; }
    private IParameterScopeChannelSettings ParameterScopeChannelSettings { get; }
    private IParameterScopeGeneralSettings ParameterScopeGeneralSettings { get; }
    private IParameterScopeTriggerSettings ParameterScopeTriggerSettings { get; }

    public ScopeModel(ILogging logger, ISystem g5System,
      IParameterScopeInformation parameterScopeInformation,
      IParameterScopeCommand parameterScopeCommand,
      IParameterScopeChannelSettings parameterScopeChannelSettings,
      IParameterScopeGeneralSettings parameterScopeGeneralSettings,
      IParameterScopeTriggerSettings parameterScopeTriggerSettings)
    {
      Logger = logger;
      G5System = g5System;

      // Takes an initial snapshot so that calls made before the first system change event see the
      // current connection state.
      IsConnected = G5System.IsConnected;
      ParameterScopeInformation = parameterScopeInformation;
      ParameterScopeCommand = parameterScopeCommand;
      ParameterScopeChannelSettings = parameterScopeChannelSettings;
      ParameterScopeGeneralSettings = parameterScopeGeneralSettings;
      ParameterScopeTriggerSettings = parameterScopeTriggerSettings;

      _board = null;
      _scopeVariableDictionary = new Dictionary<TargetId, IList<IScopeVariableDescription>>();
      
      RegisterEvents();
    }

    private void RegisterEvents()
    {
      G5System.OnSystemChanged += G5SystemChanged;
    }

    /// <summary>
    /// On disconnect, drops every cached list; SetBoard fetches only missing keys, so this forces a
    /// fresh read after reconnecting.
    /// </summary>
    private void G5SystemChanged(ICommonSystem system)
    {
      IsConnected = system.IsConnected;
      if (!IsConnected)
      {
        _scopeVariableDictionary.Clear();
      }
    }

    private void ReleaseEvents()
    {
      G5System.OnSystemChanged -= G5SystemChanged;
    }

    /// <summary>
    /// Empties each cached list before clearing the map; GetScopeVariables hands out these same
    /// list instances, so callers holding one also see it emptied.
    /// </summary>
    private void CleanupScopeVariables()
    {
      foreach (var pair in _scopeVariableDictionary)
      {
        pair.Value?.Clear();
      }

      _scopeVariableDictionary?.Clear();
    }

    public void StartRecording()
    {
      // When disconnected this is a silent no-op, and failures are only logged, so the caller gets
      // no signal either way.
      if (!IsConnected) return;
      try
      {
        ParameterScopeCommand?.StartRecording();
      }
      catch (Exception ex)
      {
        Logger.LogError(ex);
      }
    }

    public void StopRecording()
    {
      // A state of 0 or less is treated as nothing to stop. The GetState call sits outside the try
      // block, so an exception from it reaches the caller instead of being logged.
      if (!IsConnected || ParameterScopeInformation.GetState() <= 0) return;
      try
      {
        ParameterScopeCommand?.StopRecording();
      }
      catch (Exception ex)
      {
        Logger.LogError(ex);
      }
    }

    public void SetBoard(IBoard board)
    {
      // The board is stored before the try block, so it stays set even if one of the accessor
      // calls below throws.
      _board = board;

      try
      {
        // Null is passed through as well, so SetBoard(null) detaches every accessor.
        ParameterScopeInformation?.SetBoard(board);
        ParameterScopeCommand?.SetBoard(board);
        ParameterScopeChannelSettings?.SetBoard(board);
        ParameterScopeGeneralSettings?.SetBoard(board);
        ParameterScopeTriggerSettings?.SetBoard(board);

        if (board != null)
        {
          // Only controller boards expose scope variables; other board types leave the cache
          // untouched.
          if (( board as IControllerBoard ) is { } controllerBoard)
          {
            // Uses the same byte casts as GetScopeVariables, so both build equal keys for the same
            // board.
            var targetId = new TargetId((byte) ((ICommonBoard) board).DeviceId, (byte) ((ICommonBoard) board).BoardId);

            if (IsConnected)
            {
              // Variables are fetched once per board per connection; an existing entry is kept,
              // even when it is null.
              if (!_scopeVariableDictionary.ContainsKey(targetId))
              {
                _scopeVariableDictionary[targetId] = controllerBoard.ScopeVariables?.GetScopeVariables(CancellationToken.None);
              }
            }
            else if (_scopeVariableDictionary.ContainsKey(targetId))
            {
              // Removes a stale entry if the board is set while disconnected.
              _scopeVariableDictionary.Remove(targetId);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Logger.LogError(ex);
      }
    }

    /// <summary>
    /// Returns the decoded samples and an error flag; on any failure or cancellation the list is
    /// empty and the flag is true.
    /// </summary>
    public (List<float>, bool) UploadData(CancellationToken cancellationToken, ushort scopeChannelId, float scaleFactor)
    {
      var result = new List<float>();
      bool error;

      try
      {
        if (!IsConnected || ParameterScopeInformation == null || ParameterScopeChannelSettings == null ||
            ParameterScopeCommand == null) return (result, true);

        var numberOfCollectedSamples = ParameterScopeInformation.GetNumberOfCollectedSamples();
        var scopeChannelDataBufferMaximumLength = ParameterScopeInformation.GetScopeChannelDataBufferMaximumLength();
        // With no collected samples or a zero buffer length there is nothing to read, and this
        // also counts as an error.
        if (numberOfCollectedSamples == 0 || scopeChannelDataBufferMaximumLength == 0)
          return (result, true);

        // Progress 0 is reported before the first cancellation check, so listeners see a start
        // even for an upload cancelled at once.
        UploadDataProgressChanged?.Invoke(0.0);
        if (cancellationToken.IsCancellationRequested)
        {
          result.Clear();
          return (result, true);
        }

        var valueType = ParameterScopeChannelSettings.ReadChannelDataType(scopeChannelId);
        // Any data type not listed below leaves this at 0; the modulo on the next lines then
        // throws DivideByZeroException, which the outer catch turns into an error result.
        ushort samplePointSize = 0;
        switch (valueType)
        {
          case ValueType.UInt16:
          case ValueType.SInt16:
            samplePointSize = 2;
            break;
          case ValueType.SInt32:
          case ValueType.UInt32:
          case ValueType.Float32:
          case ValueType.Iq24:
            samplePointSize = 4;
            break;
        }
        // Total bytes to read; for example, 1000 SInt16 samples give 1000 × 2 = 2000 bytes.
        var totalDataSize = (uint)numberOfCollectedSamples * samplePointSize;
        // Rounds the buffer length down to whole samples so that no block splits a sample; a
        // 255-byte buffer with 4-byte samples gives 252.
        var usableChannelDataLength = scopeChannelDataBufferMaximumLength - scopeChannelDataBufferMaximumLength % samplePointSize;
        var remainingDataSize = totalDataSize;
        result = new List<float>(numberOfCollectedSamples);

        // Resets the read pointer once, before any block is fetched; the loop passes only a block
        // size, never a channel or offset.
        ParameterScopeCommand.ResetChannelReadPointer(scopeChannelId);

        while (remainingDataSize > 0)
        {
          // A disconnect or cancellation mid-upload throws away the samples decoded so far.
          if (!IsConnected || cancellationToken.IsCancellationRequested)
          {
            result.Clear();
            return (result, true);
          }
          // With 2000 bytes and a usable length of 252, this gives seven blocks of 252 bytes and a
          // final block of 236.
          var blockSize = remainingDataSize >= usableChannelDataLength
              ? usableChannelDataLength
              : remainingDataSize;
          var channelDataBlock = ParameterScopeInformation.GetChannelDataBlock(blockSize);
          remainingDataSize -= blockSize;
          // A null or empty block adds nothing, but the remaining size still goes down, so the
          // list can end up shorter than the sample count without the error flag being set.
          AddSamples(channelDataBlock, blockSize, valueType, result, scaleFactor);
          // Percentage of bytes read so far; after the first 252 of 2000 bytes this is 12.6.
          UploadDataProgressChanged?.Invoke(100.0 * (totalDataSize - remainingDataSize) / totalDataSize);
        }

        error = false;
      }
      catch (Exception e)
      {
        result.Clear();
        error = true;
        Logger.LogError(e);
      }

      return (result, error);
    }

    /// <summary>
    /// Returns success only when no step recorded an error; the message text holds one line per
    /// failure and is empty on success.
    /// </summary>
    public (bool, string) ConfigureScope(IList<ScopeChannel> scopeChannels, ScopeSettings scopeSettings)
    {
      var errorCounter = 0;
      var stringBuilder = new StringBuilder();

      // Every mode except None and Immediately needs a trigger variable address. Without one,
      // nothing at all is written to the board.
      if (scopeSettings.TriggerMode != TriggerModeType.None &&
          scopeSettings.TriggerMode != TriggerModeType.Immediately
          && scopeSettings.TriggerVarAddress == 0)
      {
        errorCounter++;
        stringBuilder.AppendLine(GlobalResources.GetString("ScopeSelectTriggerSource"));
      }
      else
      {
        // Channel setup is written first; its failures are counted but do not stop the timing and
        // trigger writes that follow.
        WriteChannelsInfoToBoard(scopeChannels, ref stringBuilder, ref errorCounter);

        // Resolution in milliseconds, the same unit as the time base once it is converted below.
        var scopeTimeResolution =
          TimeValue.ConvertToMilliseconds(scopeSettings.TimeResolution, scopeSettings.TimeResolutionUnit);
        
        double baseTimeInNs = GetTimeBase(ref stringBuilder, ref errorCounter);
        // Converts nanoseconds to milliseconds. With the default 20800 ns this gives 0.0208 ms,
        // and a 1 ms resolution becomes a multiplier of 1 / 0.0208 ≈ 48.08, which Convert.ToInt32
        // rounds to 48.
        baseTimeInNs /= 1000000;
        WriteTimeBaseMultiplierInBoard((uint) Convert.ToInt32(scopeTimeResolution / baseTimeInNs),
          ref stringBuilder, ref errorCounter);

        WriteSamplePointsInBoard((ushort) scopeSettings.NumberOfSamplingPoints, ref stringBuilder, ref errorCounter);

        // When disconnected or when the read fails, the version is 14 (0x0E), which is below 0x0F,
        // so the system trigger and the Immediately and PositiveEdge trigger writes are skipped.
        var interfaceVersion = GetInterfaceVersion();

        if (interfaceVersion >= 0x0F)
        {
          TriggerSettingsEnableDisable(scopeSettings.SystemTriggerEnable);
        }

        // The mode is written after channels and timing but before the mode-specific trigger
        // parameters.
        WriteTriggerModeInBoard(scopeSettings.TriggerMode, ref stringBuilder, ref errorCounter);

        // The delay window is samples × resolution in ms; only the first element of the helper's
        // tuple is kept, and it is passed on as the delay in samples.
        var triggerDelayTimeInNonZeroSamples = new ScopeHelper()
          .GetNearestTriggerDelayTimeInMs((float) scopeSettings.TriggerDelay,
            scopeSettings.NumberOfSamplingPoints * scopeTimeResolution,
            scopeSettings.NumberOfSamplingPoints).Item1;
        // Scale factor of the trigger's scope variable, or 1.0 when the id is not found in the
        // cached list.
        var scaleFactor = GetScaleFactor(scopeSettings.TriggerScopeVariableId);

        // None writes nothing more; Immediately writes only the delay; PositiveEdge writes the
        // full set, but both of these only on interface version 0x0F or higher; every other mode
        // writes the full set whatever the version.
        switch (scopeSettings.TriggerMode)
        {
          case TriggerModeType.None:
            break;
          case TriggerModeType.Immediately:
            if (interfaceVersion >= 0x0F)
            {
              WriteTriggerDelayInBoard(triggerDelayTimeInNonZeroSamples, ref stringBuilder,
                ref errorCounter);
            }
            break;
          case TriggerModeType.PositiveEdge:
            if (interfaceVersion >= 0x0F)
            {
              WriteTriggerAddressInBoard(scopeSettings.TriggerVarAddress, ref stringBuilder,
                ref errorCounter);
              WriteTriggerDataTypeInBoard(
                ValueTypeExtension.ToDeviceVariableDataType(scopeSettings.TriggerDataType),
                ref stringBuilder, ref errorCounter);
              WriteTriggerLevelInBoard(scopeSettings.TriggerLevel, scopeSettings.TriggerDataType,
                scaleFactor, ref stringBuilder,
                ref errorCounter);
              WriteTriggerDelayInBoard(triggerDelayTimeInNonZeroSamples, ref stringBuilder,
                ref errorCounter);
            }
            break;
          default:
            WriteTriggerAddressInBoard(scopeSettings.TriggerVarAddress, ref stringBuilder,
              ref errorCounter);
            WriteTriggerDataTypeInBoard(
              ValueTypeExtension.ToDeviceVariableDataType(scopeSettings.TriggerDataType),
              ref stringBuilder, ref errorCounter);
            WriteTriggerLevelInBoard(scopeSettings.TriggerLevel, scopeSettings.TriggerDataType, scaleFactor,
              ref stringBuilder,
              ref errorCounter);
            WriteTriggerDelayInBoard(triggerDelayTimeInNonZeroSamples, ref stringBuilder, ref errorCounter);
            break;
        }
      }

      var success = errorCounter == 0;
      return (success, success ? string.Empty : stringBuilder.ToString());
    }

    /// <summary>
    /// Decodes little-endian samples; for example, the bytes 0x34, 0x12 become 0x1234 = 4660 before
    /// scaling.
    /// </summary>
    private void AddSamples(byte[] data, uint dataSize, ValueType valueType, IList<float> samples, float scaleFactor)
    {
      // A missing block is skipped silently rather than treated as an error.
      if (data == null || data.Length == 0) return;
      // UploadData catches this and turns it into an error result with an empty list.
      if (data.Length < dataSize)
        throw new ArgumentException("dataSize", "");

      switch (valueType)
      {
        case ValueType.UInt16:
          // The step matches the 2-byte sample size; the 32-bit cases below step by 4 in the same
          // way.
          for (var i = 0; i < dataSize; i += 2)
          {
            var value = new Value16Bit
            {
              SignedInt = (short)( ( data[i + 1] << 8 ) + data[i] )
            };
            // The value is built through the signed field and read back through the unsigned one,
            // so each type decodes the same bytes and only reads them differently.
            samples.Add(value.UnsignedInt * scaleFactor);
          }
          break;
        case ValueType.SInt16:
          for (var i = 0; i < dataSize; i += 2)
          {
            var value = new Value16Bit
            {
              SignedInt = (short)( ( data[i + 1] << 8 ) + data[i] )
            };
            samples.Add(value.SignedInt * scaleFactor);
          }
          break;
        case ValueType.UInt32:
          for (var i = 0; i < dataSize; i += 4)
          {
            var value = new Value32Bit
            {
              SignedInt = ( data[i + 3] << 24 ) + ( data[i + 2] << 16 ) + ( data[i + 1] << 8 ) + data[i]
            };
            samples.Add(value.UnsignedInt * scaleFactor);
          }
          break;
        case ValueType.SInt32:
          for (var i = 0; i < dataSize; i += 4)
          {
            var value = new Value32Bit
            {
              SignedInt = ( data[i + 3] << 24 ) + ( data[i + 2] << 16 ) + ( data[i + 1] << 8 ) + data[i]
            };
            samples.Add(value.SignedInt * scaleFactor);
          }
          break;
        case ValueType.Float32:
          for (var i = 0; i < dataSize; i += 4)
          {
            var value = new Value32Bit
            {
              SignedInt = ( data[i + 3] << 24 ) + ( data[i + 2] << 16 ) + ( data[i + 1] << 8 ) + data[i]
            };
            samples.Add(value.Float * scaleFactor);
          }
          break;
        case ValueType.Iq24:
          for (var i = 0; i < dataSize; i += 4)
          {
            var value = new Value32Bit
            {
              SignedInt = ( data[i + 3] << 24 ) + ( data[i + 2] << 16 ) + ( data[i + 1] << 8 ) + data[i]
            };
            // Fixed point with 24 fractional bits: a raw value of 0x01000000 gives 1.0 and
            // 0x00800000 gives 0.5, before the scale factor is applied.
            samples.Add(value.SignedInt * (1.0f / ( 1 << 24 )) * scaleFactor);
          }
          break;
        default:
          // Unsupported types reach this only if a caller skips UploadData's own size check.
          throw new ArgumentOutOfRangeException();
      }
    }

    #region Parameters

    /// <summary>
    /// Falls back to 20800 ns when disconnected or when the accessor is null; only
    /// ValueItemException is caught and counted, and any other exception reaches the caller.
    /// </summary>
    public double GetTimeBase(ref StringBuilder sb, ref int errorCounter)
    {
      double baseTimeInNs = 20800;

      try
      {
        if (IsConnected)
        {
          var val = ParameterScopeInformation?.GetTimeBase();
          baseTimeInNs = (uint)( val ?? 20800 );
        }
      }
      catch (ValueItemException e)
      {
        errorCounter++;
        sb.AppendLine(e.Message);
        Logger.LogError(e);
      }

      return baseTimeInNs;
    }

    /// <summary>
    /// Like the other write helpers, this is a silent no-op when disconnected and catches only
    /// ValueItemException; the trigger mode, level and delay writers below catch every exception
    /// instead.
    /// </summary>
    private void WriteTimeBaseMultiplierInBoard(uint timeBaseMultiplierValue, ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeGeneralSettings?.WriteTimeBaseMultiplierInBoard(timeBaseMultiplierValue);
      }
      catch (ValueItemException e)
      {
        errorCounter++;
        sb.AppendLine(e.Message);
        Logger.LogError(e);
      }
    }

    private void WriteSamplePointsInBoard(ushort samplePointsValue, ref StringBuilder sb, ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeGeneralSettings?.WriteSamplePointsInBoard(samplePointsValue);
      }
      catch (ValueItemException e)
      {
        errorCounter++;
        sb.AppendLine(e.Message);
        Logger.LogError(e);
      }
    }

    /// <summary>
    /// The fallback of 14 is below the 0x0F threshold that ConfigureScope checks, so an unreadable
    /// version disables the newer trigger writes.
    /// </summary>
    public ushort GetInterfaceVersion()
    {
      ushort interfaceVersion = 14;

      if (!IsConnected || ParameterScopeInformation == null) return interfaceVersion;

      try
      {
        interfaceVersion = ParameterScopeInformation.GetInterfaceVersion();
      }
      catch (Exception ex)
      {
        Logger.LogError(ex);
      }

      return interfaceVersion;
    }

    /// <summary>
    /// Failures here are only logged and not counted, so they never make ConfigureScope report
    /// failure.
    /// </summary>
    private void TriggerSettingsEnableDisable(bool systemTriggerEnable)
    {
      if (!IsConnected) return;
      try
      {
        if (systemTriggerEnable)
        {
          ParameterScopeTriggerSettings?.EnableSystemTrigger();
        }
        else
        {
          ParameterScopeTriggerSettings?.DisableSystemTrigger();
        }
      }
      catch (Exception ex)
      {
        Logger.LogError(ex);
      }
    }

    private void WriteTriggerModeInBoard(TriggerModeType triggerModeType, ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeTriggerSettings?.WriteTriggerModeInBoard(triggerModeType);
      }
      catch (Exception ex)
      {
        errorCounter++;
        sb.AppendLine(ex.Message);
        Logger.LogError(ex);
      }
    }

    private void WriteTriggerLevelInBoard(float triggerLevel, string triggerScopeSignalDataType,
        float scaleFactor,
        ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        // This call has no null check, so a missing trigger-settings accessor shows up as a caught
        // exception and is counted as an error.
        ParameterScopeTriggerSettings.WriteTriggerLevelInBoard(triggerLevel, triggerScopeSignalDataType,
          scaleFactor);
      }
      catch (Exception ex)
      {
        errorCounter++;
        sb.AppendLine(ex.Message);
        Logger.LogError(ex);
      }
    }

    /// <summary>
    /// Returns false on any exception, including a missing trigger-settings accessor.
    /// </summary>
    public bool ValidateTriggerValue(string triggerDataType, float triggerLevel, int scopeVariableId)
    {
      var valid = false;
      try
      {
        float scaleFactor = GetScaleFactor(scopeVariableId);

        valid = ParameterScopeTriggerSettings.ValidateTriggerValue(triggerDataType, triggerLevel, scaleFactor);
      }
      catch (Exception e)
      {
        Logger.LogError(e);
      }

      return valid;
    }

    private void WriteTriggerDelayInBoard(int numberOfSamples, ref StringBuilder sb, ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeTriggerSettings.WriteTriggerDelayInBoard(numberOfSamples);
      }
      catch (Exception ex)
      {
        errorCounter++;
        sb.AppendLine(ex.Message);
        Logger.LogError(ex);
      }
    }

    public void WriteTriggerAddressInBoard(uint addressBaseAndOffset, ref StringBuilder sb, ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeTriggerSettings?.WriteTriggerAddressInBoard(addressBaseAndOffset);
      }
      catch (ValueItemException e)
      {
        Logger.LogError(e);
        errorCounter++;
        sb.AppendLine(e.Message);
      }
    }

    public void WriteTriggerDataTypeInBoard(ValueType triggerDataType, ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        // An unknown type is counted as an error and nothing is written.
        if (triggerDataType == ValueType.Unknown)
        {
          errorCounter++;
          sb.AppendLine("Unknown data type for trigger");
        }
        else
        {
          ParameterScopeTriggerSettings?.WriteTriggerDataTypeInBoard(triggerDataType);
        }
      }
      catch (ValueItemException e)
      {
        Logger.LogError(e);
        errorCounter++;
        sb.AppendLine(e.Message);
      }
    }

    private void WriteChannelsInfoToBoard(IList<ScopeChannel> scopeChannels, ref StringBuilder sb,
        ref int errorCounter)
    {
      foreach (var channel in scopeChannels)
      {
        WriteChannelInfoToBoard(channel, ref sb, ref errorCounter);
      }
    }

    /// <summary>
    /// Does not check the connection itself; the helpers it calls each do. Channel numbers are
    /// 1-based, so Id 0 is written as channel 1.
    /// </summary>
    public void WriteChannelInfoToBoard(ScopeChannel scopeChannel, ref StringBuilder sb, ref int errorCounter)
    {
      try
      {
        var channelNumber = (ushort)( scopeChannel.Id + 1 );
        // The enable flag is written for every channel, so inactive channels are actively
        // disabled; they get no address or type.
        WriteEnableChannel(channelNumber, scopeChannel.IsActive, ref sb, ref errorCounter);
        if (scopeChannel.IsActive)
        {
          var dataTypeValue = ValueType.Unknown;
          if (!string.IsNullOrEmpty(scopeChannel.DataType))
          {
            dataTypeValue = ValueTypeExtension.ToDeviceVariableDataType(scopeChannel.DataType);
          }

          if (dataTypeValue == ValueType.Unknown)
          {
            errorCounter++;
            sb.AppendLine($"Unknown data type for Channel {channelNumber}");
          }
          else
          {
            uint scopeValue;

            // A negative variable id marks a raw address, so the offset is added, for example
            // 0x100 + 0x20 = 0x120; otherwise VarAddress is used as it is.
            if (scopeChannel.ScopeVariableId < 0)
            {
              scopeValue = scopeChannel.AddressOffset + scopeChannel.VarAddress;
            }
            else
            {
              scopeValue = scopeChannel.VarAddress;
            }
            WriteVarAddressForChannelInBoard(channelNumber, scopeValue, ref sb, ref errorCounter);

            WriteDataTypeForChannelInBoard(channelNumber, dataTypeValue, ref sb, ref errorCounter);
          }
        }
      }
      catch (ValueItemException e)
      {
        errorCounter++;
        sb.AppendLine(e.Message);
        Logger.LogError(e);
      }
    }

    private void WriteEnableChannel(ushort channelNo, bool enable, ref StringBuilder sb, ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeChannelSettings?.EnableChannel(channelNo, enable);
      }
      catch (ValueItemException e)
      {
        Logger.LogError(e);
        errorCounter++;
        sb.AppendLine(e.Message);
      }
    }

    private void WriteVarAddressForChannelInBoard(ushort channelNumber, uint addressValue, ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeChannelSettings?.WriteAddressForChannelInBoard(channelNumber, addressValue);
      }
      catch (ValueItemException e)
      {
        Logger.LogError(e);
        errorCounter++;
        sb.AppendLine(e.Message);
      }
    }

    private void WriteDataTypeForChannelInBoard(ushort channelNumber, ValueType dataTypeValue, ref StringBuilder sb,
        ref int errorCounter)
    {
      if (!IsConnected) return;
      try
      {
        ParameterScopeChannelSettings?.WriteChannelDataType(channelNumber, dataTypeValue);
      }
      catch (ValueItemException e)
      {
        errorCounter++;
        sb.AppendLine(e.Message);
        Logger.LogError(e);
      }
    }

    /// <summary>
    /// Returns 0 when disconnected, when the accessor is null, or when a ValueItemException is
    /// counted.
    /// </summary>
    public ushort GetMaximumNumberOfSamplesPerChannel(ref StringBuilder sb, ref int errorCounter)
    {
      ushort maxNumberOfSamples = 0;

      if (IsConnected)
      {
        try
        {
          var val = ParameterScopeInformation?.GetMaximumNumberOfSamplesPerChannel();
          maxNumberOfSamples = val ?? 0;
        }
        catch (ValueItemException e)
        {
          errorCounter++;
          sb.AppendLine(e.Message);
          Logger.LogError(e);
        }
      }

      return maxNumberOfSamples;
    }

    public ushort GetMaximumNumberOfChannels(ref StringBuilder sb, ref int errorCounter)
    {
      ushort maxNumberOfChannels = 0;

      if (IsConnected)
      {
        try
        {
          var val = ParameterScopeInformation?.GetMaximumNumberOfChannels();
          maxNumberOfChannels = val ?? 0;
        }
        catch (ValueItemException e)
        {
          errorCounter++;
          sb.AppendLine(e.Message);
          Logger.LogError(e);
        }
      }

      return maxNumberOfChannels;
    }

    /// <summary>
    /// Returns 0 when disconnected or on a ValueItemException, which is logged but not reported to
    /// the caller; other exceptions propagate.
    /// </summary>
    public ulong GetSampleTimeStamp()
    {
      ulong sampleTimeStamp = 0UL;

      if (IsConnected)
      {
        try
        {
          var val = ParameterScopeInformation?.GetSampleTimeStamp();
          sampleTimeStamp = val ?? 0UL;
        }
        catch (ValueItemException e)
        {
          Logger.LogError(e);
        }
      }
      return sampleTimeStamp;
    }

    public ulong GetTriggerTimeStamp()
    {
      ulong triggerTimeStamp = 0UL;

      if (IsConnected)
      {
        try
        {
          var val = ParameterScopeInformation?.GetTriggerTimeStamp();
          triggerTimeStamp = val ?? 0UL;
        }
        catch (ValueItemException e)
        {
          Logger.LogError(e);
        }
      }
      return triggerTimeStamp;
    }

    /// <summary>
    /// Defaults to false when disconnected or on any failure.
    /// </summary>
    public bool GetTriggerSettingsIsSystemTriggerEnabled()
    {
      bool systemTriggerState = false;
      if (IsConnected)
      {
        try
        {
          systemTriggerState = ParameterScopeTriggerSettings?.IsSystemTriggerEnabled() ?? false;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return systemTriggerState;
    }

    public TriggerModeType GetTriggerSettingsGetBoardTriggerMode()
    {
      // Defaults to Immediately when disconnected, when the accessor is null, or on any failure.
      TriggerModeType triggerModeType = TriggerModeType.Immediately;
      if (IsConnected)
      {
        try
        {
          triggerModeType = ParameterScopeTriggerSettings?.GetBoardTriggerMode() ?? TriggerModeType.Immediately;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return triggerModeType;
    }

    /// <summary>
    /// Returns 0 on any failure; UploadData reads the same value directly instead of through this
    /// method.
    /// </summary>
    public ushort GetNumberOfCollectedSamples()
    {
      ushort numberOfCollectedSamples = 0;

      if (IsConnected)
      {
        try
        {
          numberOfCollectedSamples = ParameterScopeInformation?.GetNumberOfCollectedSamples() ?? 0;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return numberOfCollectedSamples;
    }

    public uint GetScopeChannelDataBufferMaximumLength()
    {
      uint scopeChannelDataBufferLength = 0;

      if (IsConnected)
      {
        try
        {
          scopeChannelDataBufferLength = ParameterScopeInformation?.GetScopeChannelDataBufferMaximumLength() ?? 0;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return scopeChannelDataBufferLength;
    }

    public bool GetScopeInformationIsReady()
    {
      var ready = false;

      if (IsConnected)
      {
        try
        {
          ready = ParameterScopeInformation?.Ready ?? false;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return ready;
    }

    /// <summary>
    /// Returns an empty string when disconnected or on any failure.
    /// </summary>
    public string GetTriggerValue(string triggerDataType, int scopeVariableId)
    {
      var triggerValue = string.Empty;
      if (IsConnected)
      {
        try
        {
          float scaleFactor = GetScaleFactor(scopeVariableId);

          triggerValue = ParameterScopeInformation?.CurrentTriggerValue(triggerDataType, scaleFactor) ?? string.Empty;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return triggerValue;
    }

    /// <summary>
    /// Returns 0 when disconnected or on any failure.
    /// </summary>
    public ushort GetScopeState()
    {
      ushort scopeState = 0;

      if (IsConnected)
      {
        try
        {
          scopeState = ParameterScopeInformation?.GetState() ?? 0;
        }
        catch (Exception e)
        {
          Logger.LogError(e);
        }
      }

      return scopeState;
    }

    /// <summary>
    /// Returns the cached list instance itself, not a copy; a new empty list is returned when no
    /// board is set, no entry exists, or the entry is null.
    /// </summary>
    public IList<IScopeVariableDescription> GetScopeVariables()
    {
      if ( _board != null )
      {
        var targetId = new TargetId((byte)_board.DeviceId, (byte)_board.BoardId);

        if (_scopeVariableDictionary.ContainsKey(targetId))
        { 
          return _scopeVariableDictionary[targetId] ?? new List<IScopeVariableDescription>();
        }
      }
      return new List<IScopeVariableDescription>();
    }

    public IScopeVariableDescription GetScopeVariable(int scopeVariableId)
    {
      // Ids of 0 or below return null without searching, and the first variable with a matching id
      // wins.
      if (scopeVariableId > 0)
      {
        foreach (var scopeVariable in GetScopeVariables())
        {
          if (scopeVariable.Id == scopeVariableId)
          {
            return scopeVariable;
          }
        }
      }
      return null;
    }

    public float GetScaleFactor(int scopeVariableId)
    {
      // Callers get 1.0, meaning values are left unscaled, whenever no variable matches.
      return GetScopeVariable(scopeVariableId)?.ScaleFactor ?? 1.0f;
    }
    #endregion

    #region Dispose

    /// <summary>
    /// Makes repeated Dispose calls no-ops.
    /// </summary>
    private bool _disposed;

    public void Dispose()
    {
      if (!_disposed)
      {
        Dispose(true);
        GC.SuppressFinalize(this);
        _disposed = true;
      }
    }

    private void Dispose(bool calledFromDispose)
    {
      if (calledFromDispose)
      {
        // Clears the cache before unsubscribing from system change events.
        CleanupScopeVariables();

        ReleaseEvents();
      }
    }

    ~ScopeModel()
    {
      // Dispose(false) does nothing, so the finalizer leaves the cache and the event subscription
      // untouched.
      Dispose(false);
    }

    #endregion
  }
}
