/*
 * Reads the scope's status and limits from the board's information object. When no board is
 * connected, values with a configured default fall back to configuration and the rest fall back to
 * zero. SetBoard also looks up the device descriptor for the channel data block, which
 * GetScopeChannelDataBufferMaximumLength turns into a byte length. CurrentTriggerValue reads the
 * raw trigger level using CallerId, scales it and formats it as text according to a data type
 * name. A disconnect clears the board but keeps the descriptor, and the connection subscription
 * lasts from construction until Dispose.
 */
using System;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.Control.Models.Scope
{
   public class ParameterScopeInformation : IParameterScopeInformation
   {
       private readonly IScopeConfiguration _scopeConfiguration;

       private bool _disposed;

       private readonly ITopConIo _topConIo = null;

       private IBoard _board = null;

       /// <summary>
       /// Set only by SetBoard with a non-null board, and not cleared on disconnect or by
       /// SetBoard(null), so it keeps the last board's descriptor.
       /// </summary>
       private IDeviceObjectItem DeviceObjectItemChannelDataBlock { get; set; }

       public ParameterScopeInformation(ITopConIo topConIo, IScopeConfiguration scopeConfiguration)
       {
          _scopeConfiguration = scopeConfiguration;
          _topConIo = topConIo ?? throw new ArgumentNullException("topConIo");
          Ready = false;
           _topConIo.OnConnectionChanged += TopConIo_OnConnectionChanged;
      }
      private void TopConIo_OnConnectionChanged(ITopConIo topConIo)
      {
          if (!topConIo.IsConnected)
          {
             _board = null;
          }
      }

      public void SetBoard(IBoard board)
      {
         _board = board;
         if (_board != null)
         {
            // Looked up by the board's device type, so boards of different types can report
            // different data block sizes and element types.
            DeviceObjectItemChannelDataBlock = DeviceObjectItemRepository.Instance.GetDeviceObjectItem(board.G5DeviceType, EFunctionsGroups.ScopeInformation, EFunctionObject.ScopeChannelDataBlock);
         }
      }

      public bool Ready { get; private set; }
      public byte CallerId { get; set; }

       public ushort GetInterfaceVersion()
       {
          // Without a board or its information object, 0 is returned.
          return _board?.ScopeInformation?.GetInterfaceVersion(0) ?? default;
      }

       public uint GetTimeBase()
       {
          // The configured resolution is multiplied by one million and truncated by the cast; for
          // example 0.5 gives 500000.
          return _board?.ScopeInformation?.GetTimeBase(0) ?? (uint)(_scopeConfiguration.ScopeDefaultTimeResolution * 1000 * 1000);
      }

       public ushort GetMaximumNumberOfChannels()
       {
          // With no board the configured channel maximum is reported instead of 0.
          return _board?.ScopeInformation?.GetMaximumNumberOfChannels(0) ?? (ushort)_scopeConfiguration.ScopeMaximalChannels;
      }

       public ushort GetBufferSize()
       {
          return _board?.ScopeInformation?.GetBufferSize(0) ?? default;
      }

       public ushort GetNumberOfCollectedSamples()
       {
          return _board?.ScopeInformation?.GetNumberOfRecordedSamples(0) ?? default;
      }

       public ushort GetState()
       {
          if (_board is null)
          {
             // Returned before any device read, so a missing board reads as state 0.
             return 0;
          }
          ScopeState? scopeStateValue = _board?.ScopeInformation?.GetScopeState(0);
          // The state enum is handed back as its numeric value.
          return (ushort)scopeStateValue.Value;
      }

       public ushort GetMaximumNumberOfSamplesPerChannel()
       {
          // With no board the configured default sample count is used.
          return _board?.ScopeInformation?.GetMaximumNumberOfSamplesPerChannel(0) ?? _scopeConfiguration.ScopeDefaultNumberOfSamples;
      }

       public ushort GetNumberOf16BitWordsPerTransfer()
       {
          return _board?.ScopeInformation?.GetNumberOfWordsPerTransfer(0) ?? default;
       }

      /// <summary>
      /// Turns the descriptor's element count into a byte length by element size. 16-bit and string
      /// types count ×2, 32-bit and IQ24 ×4, the last group ×8, and any other type one byte each.
      /// For example, 100 UInt16 elements give 200.
      /// </summary>
      public uint GetScopeChannelDataBufferMaximumLength()
      {
   
         if (DeviceObjectItemChannelDataBlock is null)
         {
            // Thrown when SetBoard has not yet been given a non-null board.
            throw new ValueItemException("Error by GetScopeChannelDataMaxLength. DeviceObjectItem is null", CommResultT.ProtocolDATAINVALIDT);
         }

         // Kept as ulong so the size multiplication is done in 64 bits before narrowing to uint.
         ulong maximumDataLength = DeviceObjectItemChannelDataBlock.MaximumDataLength;
         switch (DeviceObjectItemChannelDataBlock.DataType)
         {
            default:
               break;
            case DataType.Int16:
            case DataType.UInt16:
            case DataType.Ascii:
               maximumDataLength *= 2u;
               break;
            case DataType.Int32:
            case DataType.UInt32:
            case DataType.IQ24:
               maximumDataLength *= 4u;
               break;
            case DataType.Float:
            case DataType.UInt64:
            case DataType.Int64:
               maximumDataLength *= 8u;
               break;
         }
         return (uint)maximumDataLength;
      }

      public string CurrentTriggerValue(string triggerScopeSignalDataType, float scaleFactor)
      {
         // Holds the information object, not the board; if either is missing the result is an
         // empty string.
         var board = _board?.ScopeInformation;
         if (board is null)
         {
            return string.Empty;
         }

         string returnString = string.Empty;

         // An unrecognised type name, or a failed device read in any case, leaves the result
         // empty.
         switch (triggerScopeSignalDataType)
         {
            case "UINT8":
            case "UINT16":
               // Trigger reads pass CallerId, unlike the other reads here, which pass 0.
               if (board.GetTriggerValue(out uint unsignedTriggerValue, CallerId))
               {
                  // The product is rounded to an integer and masked to 16 bits, so large values
                  // wrap instead of failing; raw 70000 with factor 1 gives 70000 & 0xFFFF = 4464,
                  // and for UINT8 raw 300 gives 300 & 0xFF = 44.
                  ushort newTriggerValue = (ushort)(Convert.ToUInt64(unsignedTriggerValue * scaleFactor) & 0xFFFF);
                  if (triggerScopeSignalDataType == "UINT8")
                      { newTriggerValue = Convert.ToUInt16(newTriggerValue & 0xFF); }
            
                  returnString = newTriggerValue.ToString("D");
               }
               break;

            case "SINT16":
            case "BOOLEAN":
               if (board.GetTriggerValue(out int signedTriggerValue, CallerId))
               {
                  // Convert rounds to nearest, ties to even, and throws OverflowException when the
                  // scaled value falls outside the Int16 range, unlike the masking used for the
                  // unsigned types.
                  short newTriggerValue = Convert.ToInt16(signedTriggerValue * scaleFactor);
                  returnString = newTriggerValue.ToString("D");
               }
               break;
           
            case "UINT32":
               if (board.GetTriggerValue(out uint unsignedLongTriggerValue, CallerId))
               {
                  uint newTriggerValue = Convert.ToUInt32(unsignedLongTriggerValue * scaleFactor);
                  returnString = newTriggerValue.ToString("D");
               }
               break;

            case "SINT32":
               if (board.GetTriggerValue(out int signedLongTriggerValue, CallerId))
               {
                  int newTriggerValue = Convert.ToInt32(signedLongTriggerValue * scaleFactor);
                  returnString = newTriggerValue.ToString("D");
               }
               break;

            case "HEX":
               if (board.GetTriggerValue(out uint hexUnsignedTriggerValue, CallerId))
               {
                  // Printed as four uppercase hex digits, so 255 becomes "0x00FF"; a scaled value
                  // outside the UInt16 range throws OverflowException.
                  ushort newTriggerValue = Convert.ToUInt16(hexUnsignedTriggerValue * scaleFactor);
                  returnString = "0x" + newTriggerValue.ToString("X4");
               }
               break;

            case "VISIBLE_STRING":
               // String signals have no numeric trigger, so a fixed text is returned without
               // reading the device.
               returnString = "noValue";
               break;
           
            case "IQ24":
               if (board.GetTriggerValue(out int q24TriggerValue, CallerId))
               {
                  // The constant is 2^-24 and turns the raw Q24 integer into its real value, so
                  // 16777216 is 1.0. For example, raw 25165824 (1.5) prints as "1.50000e+000".
                  float newTriggerValue = q24TriggerValue * ValueDataType.FactorIq24ToFloat * scaleFactor;
                  returnString = newTriggerValue.ToString("e5");
               }
               break;

            case "FLOAT":
            case "BIN":
               if (board.GetTriggerValue(out float floatTriggerValue, CallerId))
               {
                  // "e5" gives exponential form with five decimals, so 2.5 becomes "2.50000e+000".
                  returnString = (floatTriggerValue * scaleFactor).ToString("e5");
               }
               break;
         }
         return returnString;
      }

      public int GetTriggerEventTime()
      {
          return _board?.ScopeInformation?.GetTriggerEventTime(0) ?? default;
      }

      public ushort GetNumberOfDetectedSampleTriggerDependent()
      {
          return _board?.ScopeInformation?.GetNumberOfTriggerBasedRecordedSamples(0) ?? default;
      }

      public byte[] GetChannelDataBlock(uint blockSize)
      {
          // Returns null, not an empty array, when there is no board.
          return _board?.ScopeInformation?.GetChannelDataBlock(blockSize, 0);
      }

      public ulong GetSampleTimeStamp()
      {
          return _board?.ScopeInformation?.GetSampleTimeStamp(0) ?? default;
      }

      public ulong GetTriggerTimeStamp()
      {
          return _board?.ScopeInformation?.GetTriggerTimeStamp(0) ?? default;
      }

      // This code added to correctly implement the disposable pattern.
      public void Dispose()
      {
        // Further calls after the first do nothing.
        if (!_disposed)
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            _disposed = true;
        }
      }

      private void Dispose(bool calledFromDispose)
      {
         if (calledFromDispose && _topConIo != null)
         {
            _topConIo.OnConnectionChanged -= TopConIo_OnConnectionChanged;
         }
      }

      ~ParameterScopeInformation()
      {
         // The finalizer passes false, so it leaves the connection event untouched.
         Dispose(false);
      }
   }
}
