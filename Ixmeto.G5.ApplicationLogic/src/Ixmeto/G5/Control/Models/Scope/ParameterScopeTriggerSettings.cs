/*
 * Writes the scope trigger configuration (address, data type, mode, level and delay) to the
 * board's trigger-settings object and toggles the system trigger. It reads back only the trigger
 * mode and the system trigger state. A trigger level arrives as a scaled float: it is divided by
 * the scale factor and converted to the device representation named by a data type string. Convert
 * checks the range, and its OverflowException is rethrown as ArgumentOutOfRangeException.
 * ValidateTriggerValue repeats the same conversions without writing and answers with a bool. The
 * board is set through SetBoard and cleared on disconnect, and writes without a board are silently
 * skipped.
 */
using System;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;
using ValueType = Ixmeto.Common.DeviceControl.Models.Parameters.ValueType;

namespace Ixmeto.G5.Control.Models.Scope
{
    public class ParameterScopeTriggerSettings : IParameterScopeTriggerSettings
   {
      private readonly IScopeConfiguration _scopeConfiguration;
      private readonly ITopConIo _topConIo;

      private bool _disposed = false;
      private IBoard _board;

      public ParameterScopeTriggerSettings(ITopConIo topConIo, IScopeConfiguration scopeConfiguration)
      {
         _scopeConfiguration = scopeConfiguration;
         _topConIo = topConIo ?? throw new ArgumentNullException("topConIo");
         _topConIo.OnConnectionChanged += TopConIo_OnConnectionChanged;
      }

      public byte CallerId { get; set; }

      public void SetBoard(IBoard board)
      {
         _board = board;
      }

      private void TopConIo_OnConnectionChanged(ITopConIo topConIo)
      {
         // Only a disconnect clears the board; a reconnect needs a new SetBoard call.
         if (!topConIo.IsConnected)
         {
            _board = null;
         }
      }

      public void WriteTriggerAddressInBoard(uint addressBaseAndOffset)
      {
         _board?.ScopeTriggerSettings?.SetTriggerAddress(addressBaseAndOffset, 0);
      }

      public void WriteTriggerDataTypeInBoard(ValueType triggerDataType)
      {
          // If the integer has no ScopeDataType counterpart, the data type is not written and no
          // error is raised.
          if (EnumParser.TryParseEnum((int)triggerDataType, out ScopeDataType scopeTriggerDataType))
          {
              _board?.ScopeTriggerSettings?.SetTriggerDataType(scopeTriggerDataType, 0);
          }
      }

      /// <summary>
      /// None is sent to the device as None (trigger off). An unlisted mode throws even when no board
      /// is set.
      /// </summary>
      public void WriteTriggerModeInBoard(TriggerModeType triggerModeType)
      {
         ScopeTriggerMode scopeTriggerMode;
         if (triggerModeType == TriggerModeType.None)
         {
            scopeTriggerMode = ScopeTriggerMode.None;
         }
         else if (triggerModeType == TriggerModeType.BothEdges)
         {
            scopeTriggerMode = ScopeTriggerMode.BothEdges;
         }
         else if (triggerModeType == TriggerModeType.PositiveEdge)
         {
            scopeTriggerMode = ScopeTriggerMode.PositiveEdge;
         }
         else if (triggerModeType == TriggerModeType.NegativeEdge)
         {
            scopeTriggerMode = ScopeTriggerMode.NegativeEdge;
         }
         else if (triggerModeType == TriggerModeType.Immediately)
         {
            scopeTriggerMode = ScopeTriggerMode.Immediately;
         }
         else
         {
            throw new ArgumentOutOfRangeException("triggerModeType");
         }

         _board?.ScopeTriggerSettings?.SetTriggerMode(scopeTriggerMode, 0);
      }

      /// <summary>
      /// Reverses WriteTriggerModeInBoard. Returns None with no board or for a device mode with no
      /// mapping.
      /// </summary>
      public TriggerModeType GetBoardTriggerMode()
      {
          if (_board is not null && _board.ScopeTriggerSettings is not null)
          {
              ScopeTriggerMode scopeTriggerMode = _board.ScopeTriggerSettings.GetTriggerMode(0);
              if (scopeTriggerMode == ScopeTriggerMode.None)
              {
                  return TriggerModeType.None;
              }
              else if (scopeTriggerMode == ScopeTriggerMode.BothEdges)
              {
                  return TriggerModeType.BothEdges;
              }
              else if (scopeTriggerMode == ScopeTriggerMode.PositiveEdge)
              {
                  return TriggerModeType.PositiveEdge;
              }
              else if (scopeTriggerMode == ScopeTriggerMode.NegativeEdge)
              {
                  return TriggerModeType.NegativeEdge;
              }
              else if (scopeTriggerMode == ScopeTriggerMode.Immediately)
              {
                  return TriggerModeType.Immediately;
              }
          }
          return TriggerModeType.None;
      }

      public void WriteTriggerLevelInBoard(float triggerLevelValue, string triggerScopeSignalDataType, float scaleFactor)
      {
         // The caller's value is divided by the scale factor to get the device value; level 10
         // with factor 2 becomes 5. A factor of 0 gives infinity or NaN, which each numeric branch
         // rejects as out of range.
         float newTriggerValue = triggerLevelValue / scaleFactor;
         // An unrecognised type name matches no case, so nothing is written and no error is
         // raised.
         switch (triggerScopeSignalDataType)
         {
            case "VISIBLE_STRING":
               // Strings cannot carry a level, so this throws before the board is touched.
               throw new ArgumentOutOfRangeException($"Error by set level {triggerLevelValue} into a ValueDataType.VisibleStringT vartype");

            case "UINT8":
            case "UINT16":
            case "HEX":
               try
               {
                  // Convert rounds to nearest, ties to even, so 2.5 becomes 2. A value of 65535.5
                  // or more, or below -0.5, throws OverflowException.
                  var controlledValue = Convert.ToUInt16(newTriggerValue);
                  // The cast to int selects the integer overload of SetTriggerLevel.
                  _board?.ScopeTriggerSettings?.SetTriggerLevel((int)controlledValue, CallerId);
               }
               catch
               {
                  // The board call sits inside the try, so any exception it throws is also
                  // reported as this ArgumentOutOfRangeException.
                  throw new ArgumentOutOfRangeException($"Value {newTriggerValue} exceeded the UInt16 value range");
               }
               break;

            case "SINT16":
            case "BOOLEAN":
               try
               {
                  var controlledValue = Convert.ToInt16(newTriggerValue);
                  _board?.ScopeTriggerSettings?.SetTriggerLevel((int)controlledValue, CallerId);
               }
               catch
               {
                  throw new ArgumentOutOfRangeException($"Value {newTriggerValue} exceeded the Int16 value range");
               }
               break;

            case "UINT32":
               try
               {
                  var controlledValue = Convert.ToUInt32(newTriggerValue);
                  _board?.ScopeTriggerSettings?.SetTriggerLevel(controlledValue, CallerId);
               }
               catch
               {
                  throw new ArgumentOutOfRangeException($"Value {newTriggerValue} exceeded the uint value range");
               }
               break;

            case "SINT32":
               try
               {
                  var controlledValue = Convert.ToInt32(newTriggerValue);
                  _board?.ScopeTriggerSettings?.SetTriggerLevel(controlledValue, CallerId);
               }
               catch
               {
                  throw new ArgumentOutOfRangeException($"Value {newTriggerValue} exceeded the Int32 value range");
               }
               break;

            case "IQ24":
               // Scaled into the IQ24 integer form first, so the Int32 range check applies to the
               // scaled integer rather than the real value.
               float newq24TriggerValue = newTriggerValue * ValueDataType.FactorFloatToIq24;
               try
               {
                  var newTriggerLevel = Convert.ToInt32(newq24TriggerValue);
                  _board?.ScopeTriggerSettings?.SetTriggerLevel(newTriggerLevel, CallerId);
               }
               catch
               {
                  throw new ArgumentOutOfRangeException($"Value {newTriggerValue} exceeded the IQ24 value range");
               }
               break;

            case "FLOAT":
            case "BIN":
               // NaN and both infinities fail these comparisons and are rejected; every finite
               // float passes.
               if ((newTriggerValue <= float.MaxValue) &&
                   (newTriggerValue >= float.MinValue)
                  )
               {
                  // FLOAT and BIN both use the float overload of SetTriggerLevel.
                  _board?.ScopeTriggerSettings?.SetTriggerLevel(newTriggerValue, CallerId);
               }
               else
               {
                  throw new ArgumentOutOfRangeException($"Value {triggerLevelValue} exceeded the float value range");
               }
               break;
         }
      }

      public bool ValidateTriggerValue(string triggerDataType, float triggerLevel, float scaleFactor)
      {
         // Starts false, so VISIBLE_STRING and any unrecognised type name report invalid.
         bool validate = false;
         float newTriggerValue = triggerLevel / scaleFactor;
         switch (triggerDataType)
         {
            case "UINT8":
            case "UINT16":
            case "HEX":
               try
               {
                  // Same rounding and range as the write path; only whether the conversion
                  // succeeds matters, and the result is discarded.
                  Convert.ToUInt16(newTriggerValue);
                  validate = true;
               }
               catch
               {
                  validate = false;
               }
               break;

            case "SINT16":
            case "BOOLEAN":
               try
               {
                  Convert.ToInt16(newTriggerValue);
                  validate = true;
               }
               catch
               {
                  validate = false;
               }
               break;

            case "UINT32":
               try
               {
                  Convert.ToUInt32(newTriggerValue);
                  validate = true;
               }
               catch
               {
                  validate = false;
               }
               break;

            case "SINT32":
               try
               {
                  Convert.ToInt32(newTriggerValue);
                  validate = true;
               }
               catch
               {
                  validate = false;
               }
               break;

            case "IQ24":
               // Dividing by the 2^-24 factor multiplies by 16777216, so 1.5 becomes 25165824. A
               // real value of 128 gives 2^31 and fails the Int32 check, while -128 still fits.
               float newq24TriggerValue = newTriggerValue / ValueDataType.FactorIq24ToFloat;
               try
               {
                  Convert.ToInt32(newq24TriggerValue);
                  validate = true;
               }
               catch
               {
                  validate = false;
               }
               break;

            case "FLOAT":
            case "BIN":
               // NaN and the infinities fail these comparisons and report invalid.
               validate = (newTriggerValue <= float.MaxValue) &&
                          (newTriggerValue >= float.MinValue);
               break;
         }
         return validate;
      }

      public void WriteTriggerDelayInBoard(int triggerDelayNumberOfSamples)
      {
         // The sample count is passed through unchanged; no range check is made here.
         _board?.ScopeTriggerSettings?.SetTriggerDelay(triggerDelayNumberOfSamples, 0);
      }

      public bool EnableSystemTrigger()
      {
         // Reports false when there is no board or trigger-settings object.
         return _board?.ScopeTriggerSettings?.EnableSystemTrigger(0) ?? default;
      }

      public bool DisableSystemTrigger()
      {
         return _board?.ScopeTriggerSettings?.DisableSystemTrigger(0) ?? default;
      }

      public bool IsSystemTriggerEnabled()
      {
         return _board?.ScopeTriggerSettings?.IsSystemTriggerEnabled(0) ?? default;
      }

      // This code added to correctly implement the disposable pattern.
      public void Dispose()
      {
         // Further Dispose calls do nothing after the first.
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
            _topConIo.OnConnectionChanged -= TopConIo_OnConnectionChanged;
         }
      }

      ~ParameterScopeTriggerSettings()
      {
         // Passing false leaves the connection event untouched from the finalizer.
         Dispose(false);
      }
   }
}
