/*
 * Gives one device's function generator settings as typed getters, setters and monitoring value
 * items, each bound to a device object item that InitObjectItems looks up in function group 1 for
 * the device type. Getters read a raw number through the base ReadValue and turn it into a float,
 * integer, bool or enum; setters cast back and call WriteValue; monitoring methods pass the same
 * object item to GetValueItem. The user point sequence takes the longest path: counts are read
 * first, then x/y pairs are packed into 8-byte slots and moved in packages sized by each object's
 * MaximumDataLength. All members share the object item fields, so they depend on a successful
 * InitObjectItems, and ResetObjectItems clears them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixmeto.Common.DeepCloneable;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

using FunctionGeneratorPhysicalQuantity = Ixmeto.G5.Common.FunctionGeneratorPhysicalQuantity;
using Waveform = Ixmeto.G5.Common.Waveform;
using SolarArraySimulationModelType = Ixmeto.G5.Common.SolarArraySimulationModelType;
using SolarArrayCellTechnology = Ixmeto.G5.Common.SolarArrayCellTechnology;
using FunctionGeneratorSweepMode = Ixmeto.G5.Common.FunctionGeneratorSweepMode;
using FrequencySweepEndBehavior = Ixmeto.G5.Common.FrequencySweepEndBehavior;
using FunctionGeneratorSweepDwellMode = Ixmeto.G5.Common.FunctionGeneratorSweepDwellMode;
using PeakSweepEndBehavior = Ixmeto.G5.Common.PeakSweepEndBehavior;
using System.Runtime.InteropServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
   /// <summary>
   /// Reads, writes and monitors the function generator settings of one device through its object
   /// directory. Each member maps to a single device object that InitObjectItems resolves.
   /// </summary>
   public sealed class FunctionGeneratorBlockConfiguration : DataMonitoring,
                                                             IFunctionGeneratorBlockConfiguration
   {
      #region Private Fields

      /// <summary>
      /// One sequence point is an x and a y float, which makes 8 bytes.
      /// </summary>
      private const int PointSize = 2 * sizeof(float);
      /// <summary>
      /// Byte size of the solar-array cell technology parameter block on the device.
      /// </summary>
      private const int CellTechnologyParameterSize = 32;

      #region Basic Block

      /// <summary>
      /// Basic-block objects; InitObjectItems fills each from its FunctionGeneratorObject_ entry,
      /// and the getter, setter and value item of one setting all go through the same field.
      /// </summary>
      private IDeviceObjectItem _functionSelectObjectItem;
      private IDeviceObjectItem _basicWaveformObjectItem;
      private IDeviceObjectItem _basicFunctionRepeatCountObjectItem;
      private IDeviceObjectItem _amplitudeObjectItem;
      private IDeviceObjectItem _offsetObjectItem;
      private IDeviceObjectItem _symmetryObjectItem;
      private IDeviceObjectItem _frequencyObjectItem;
      private IDeviceObjectItem _exponentialEnvelopEnableObjectItem;
      private IDeviceObjectItem _exponentialEnvelopeTimeObjectItem;
      private IDeviceObjectItem _rectifyAmplitudeEnableObjectItem;
      private IDeviceObjectItem _rampTimeObjectItem;
      private IDeviceObjectItem _inputFilterCutOffFrequencyObjectItem;
      private IDeviceObjectItem _inputScaleObjectItem;
      private IDeviceObjectItem _inputFunctionObjectItem;
      /// <summary>
      /// Command object that RemoveAllSequencePoints writes the value 1 to.
      /// </summary>
      private IDeviceObjectItem _removeAllPointsObjectItem;
      /// <summary>
      /// Its MaximumDataLength, in bytes, sets how many points one AddSequencePoints write may
      /// carry.
      /// </summary>
      private IDeviceObjectItem _addPointsObjectItem;
      /// <summary>
      /// Point count stored on the device, read at the start of both GetSequencePoints and
      /// AddSequencePoints.
      /// </summary>
      private IDeviceObjectItem _numberOfPointsObjectItem;
      /// <summary>
      /// The first package of a sequence read comes from this object and each later one from
      /// _nextPointsObjectItem; the smaller MaximumDataLength of the two sets the package size.
      /// </summary>
      private IDeviceObjectItem _firstPointsObjectItem;
      private IDeviceObjectItem _nextPointsObjectItem;
      /// <summary>
      /// Device capacity in points, compared in AddSequencePoints with the stored count plus the
      /// new one.
      /// </summary>
      private IDeviceObjectItem _maximumNumberOfPointsObjectItem;
      /// <summary>
      /// Resolved from Basic_EnableFilter and written only as 0 or 1, by the private
      /// EnableInputFilter.
      /// </summary>
      private IDeviceObjectItem _enableInputFilterObjectItem;

      #endregion Basic Block

      #region Solarray Block

      /// <summary>
      /// Solar-array simulation objects, resolved from the FunctionGeneratorObject_SASim_ entries
      /// and read or written as plain floats or 16-bit codes.
      /// </summary>
      private IDeviceObjectItem _sasIrradianceObjectItem;
      private IDeviceObjectItem _sasTemperatureObjectItem;
      private IDeviceObjectItem _sasVoltageMppObjectItem;
      private IDeviceObjectItem _sasCurrentMppObjectItem;
      private IDeviceObjectItem _sasOpenCircuitVoltageObjectItem;
      /// <summary>
      /// Resolved from the SASim_ShortCircuitCurrent entry; the CloseCircuit accessors read and
      /// write this object.
      /// </summary>
      private IDeviceObjectItem _sasCloseCircuitCurrentObjectItem;
      private IDeviceObjectItem _sasSimulationModelObjectItem;
      private IDeviceObjectItem _sasCellTechnologyObjectItem;
      /// <summary>
      /// Carries the cell technology parameters as one raw block of CellTechnologyParameterSize
      /// bytes through ReadData and WriteData instead of as a single value.
      /// </summary>
      private IDeviceObjectItem _sasCellTechnologyParameterObjectItem;
      /// <summary>
      /// Validity flag written as 0 or 1 by SetSasMppValidationFlag.
      /// </summary>
      private IDeviceObjectItem _sasIsMppValidObjectItem;

      #endregion Solarray Block

      #region Ramp Block

      /// <summary>
      /// Bit set of ramps, decoded against the Amplitude and Offset flags by GetActiveRamps.
      /// </summary>
      private IDeviceObjectItem _activeRampsObjectItem;
      /// <summary>
      /// Current values of the four supported ramps, resolved from the
      /// FunctionGeneratorObject_Current entries and picked by GetActualRampObjectItem.
      /// </summary>
      private IDeviceObjectItem _amplitudeRampObjectItem;
      private IDeviceObjectItem _offsetRampObjectItem;
      private IDeviceObjectItem _aapInputScalingRampObjectItem;
      private IDeviceObjectItem _outputTransitionRampObjectItem;
      /// <summary>
      /// Remaining times of the same four ramps, picked by GetRemainingRampTimeObjectItem.
      /// </summary>
      private IDeviceObjectItem _remainingAmplitudeRampTimeObjectItem;
      private IDeviceObjectItem _remainingOffsetRampTimeObjectItem;
      private IDeviceObjectItem _remainingAapInputScalingRampTimeObjectItem;
      private IDeviceObjectItem _remainingOutputTransitionRampTimeObjectItem;

      #endregion Ramp Block

      #region Frequency Sweep

      /// <summary>
      /// Resolved in InitObjectItems itself from the BlockTime entry, while the rest of this region
      /// is filled by InitFrequencySweepObjectItems.
      /// </summary>
      private IDeviceObjectItem _sweepBlockTimeObjectItem;
      /// <summary>
      /// Frequency sweep objects, looked up by InitFrequencySweepObjectItems and cleared by
      /// ResetFrequencySweepObjectItems; start and end come from SweepFrequency0 and
      /// SweepFrequency1.
      /// </summary>
      private IDeviceObjectItem _enableFrequencySweepObjectItem;
      private IDeviceObjectItem _startFrequencyObjectItem;
      private IDeviceObjectItem _endFrequencyObjectItem;
      private IDeviceObjectItem _frequencySweepTimeObjectItem;
      /// <summary>
      /// Resolved from Basic_Steps and moved as a 16-bit value by its accessors.
      /// </summary>
      private IDeviceObjectItem _numberOfFrequencySweepPointsObjectItem;
      private IDeviceObjectItem _frequencySweepPointDwellTimeObjectItem;
      private IDeviceObjectItem _frequencySweepSweepModeObjectItem;
      private IDeviceObjectItem _frequencySweepEndBehaviorObjectItem;
      /// <summary>
      /// Resolved from Basic_FreqFinally; this class only reads and monitors it and offers no
      /// setter.
      /// </summary>
      private IDeviceObjectItem _frequencySweepCalculatedFrequencyObjectItem;
      /// <summary>
      /// Resolved from Basic_Periods and moved as a 16-bit count.
      /// </summary>
      private IDeviceObjectItem _frequencySweepPointDwellPeriodsObjectItem;
      private IDeviceObjectItem _frequencySweepDwellModeObjectItem;

      #endregion Frequency Sweep

      #region Peak Sweep

      /// <summary>
      /// Peak sweep objects, looked up by InitPeakObjectItems and cleared by
      /// ResetPeakSweepObjectItems; start and end come from PeakSweepPeak0 and PeakSweepPeak1.
      /// </summary>
      private IDeviceObjectItem _enablePeakSweepObjectItem;
      private IDeviceObjectItem _startPeakValueObjectItem;
      private IDeviceObjectItem _endPeakValueObjectItem;
      private IDeviceObjectItem _peakSweepTimeObjectItem;
      private IDeviceObjectItem _numberOfPeakSweepPointsObjectItem;
      private IDeviceObjectItem _peakSweepPointDwellTimeObjectItem;
      private IDeviceObjectItem _peakSweepSweepModeObjectItem;
      private IDeviceObjectItem _peakSweepEndBehaviorObjectItem;
      /// <summary>
      /// Resolved from Basic_PeakFinally; read and monitored only, with no setter.
      /// </summary>
      private IDeviceObjectItem _peakSweepCalculatedPeakObjectItem;

      #endregion Peak Sweep

      #endregion Private Fields
      /// <summary>
      /// Raised after the sequence is set or deleted through the notifying methods. Direct calls to
      /// AddSequencePoints or RemoveAllSequencePoints do not raise it.
      /// </summary>
      public event EventHandler<ValueChangedEventArgs> SequencePointsSet;

      #region Constructors

      /// <summary>
      /// Object items are resolved right away, so a new instance is usable at once. If init fails,
      /// the fields stay null.
      /// </summary>
      private FunctionGeneratorBlockConfiguration(ValueItemFactoryBase valueItemFactory,
                                                  IValueItemHelper valueItemHelper,
                                                  ITopConIo topConIo,
                                                  G5DeviceType deviceType,
                                                  UInt16 deviceId,
                                                  UInt16 boardId)
         : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
      {
         // The bool result is not checked, so construction completes even when a lookup fails;
         // since InitObjectItems is public, a caller can run it again later. It reads DeviceType,
         // which the base constructor call above is given, so running it here in the body comes
         // after that call.
         InitObjectItems();
      }

      /// <summary>
      /// Always binds to the local device and board IDs of TopCon5Io, with the device type of the
      /// given connection. The system argument is not used.
      /// </summary>
      public FunctionGeneratorBlockConfiguration(ValueItemFactoryBase valueItemFactory,
                                                 IValueItemHelper valueItemHelper,
                                                 ITopConIo topConIo,
                                                 ISystem system)
         : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
      {
         // empty
      }

      #endregion Constructors

      #region IFunctionGeneratorBlockConfiguration Members

      /// <summary>
      /// Reads the selected function as a 16-bit code starting from 0 and hands it to
      /// EnumParser.ParseEnum with NotSpecified as the second argument; SetSelectedFunction writes
      /// the same 16-bit code, so the pair shares one encoding.
      /// </summary>
      public FunctionGeneratorPhysicalQuantity GetSelectedFunction(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_functionSelectObjectItem, ref value, callerId);

         // Device values that do not match an enum member map to None instead of throwing.
         return EnumParser.ParseEnum<FunctionGeneratorPhysicalQuantity>(value, FunctionGeneratorPhysicalQuantity.NotSpecified);
      }

      /// <summary>
      /// The result is fixed at true, because WriteValue's outcome is not looked at here; every
      /// setter and enable method in this class follows the same pattern.
      /// </summary>
      public bool SetSelectedFunction(FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity, byte callerId)
      {
         WriteValue(_functionSelectObjectItem, (UInt16)functionGeneratorPhysicalQuantity, callerId);
         return true;
      }

      /// <summary>
      /// Same read path as GetSelectedFunction, with Waveform.Undefined as the value passed to
      /// EnumParser.
      /// </summary>
      public Waveform GetBasicWaveform(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_basicWaveformObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<Waveform>(value, Waveform.Undefined);
      }

      /// <summary>
      /// Writes the waveform as its numeric value cast to 16 bits.
      /// </summary>
      public bool SetBasicWaveform(Waveform waveform, byte callerId)
      {
         WriteValue(_basicWaveformObjectItem, (UInt16)waveform, callerId);
         return true;
      }

      /// <summary>
      /// Repeat count is a 32-bit unsigned object; the local starts at 0, so 0 is returned if
      /// ReadValue leaves it unchanged.
      /// </summary>
      public UInt32 GetBasicFunctionRepeatCount(byte callerId)
      {
         UInt32 value = 0;
         ReadValue(_basicFunctionRepeatCountObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Any UInt32 is passed on; no range is checked on this side.
      /// </summary>
      public bool SetBasicFunctionRepeatCount(UInt32 repeats, byte callerId)
      {
         WriteValue(_basicFunctionRepeatCountObjectItem, repeats, callerId);
         return true;
      }

      /// <summary>
      /// Amplitude, offset, symmetry and frequency are plain floats read into a local that starts
      /// at 0.0; no unit or range handling happens in this class.
      /// </summary>
      public float GetAmplitude(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_amplitudeObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Writes the float as given; no limits are checked here.
      /// </summary>
      public bool SetAmplitude(float amplitude, byte callerId)
      {
         WriteValue(_amplitudeObjectItem, amplitude, callerId);
         return true;
      }

      public float GetOffset(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_offsetObjectItem, ref value, callerId);
         return value;
      }

      public bool SetOffset(float offset, byte callerId)
      {
         WriteValue(_offsetObjectItem, offset, callerId);
         return true;
      }

      public float GetSymmetry(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_symmetryObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSymmetry(float symmetry, byte callerId)
      {
         WriteValue(_symmetryObjectItem, symmetry, callerId);
         return true;
      }

      public float GetFrequency(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_frequencyObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequency(float frequency, byte callerId)
      {
         WriteValue(_frequencyObjectItem, frequency, callerId);
         return true;
      }

      /// <summary>
      /// Each public Enable/Disable pair delegates to a private overload taking a bool, so the 1/0
      /// encoding of a flag is written in one place.
      /// </summary>
      public bool EnableExponentialEnvelope(byte callerId)
      {
         return EnableExponentialEnvelope(true, callerId);
      }

      public bool DisableExponentialEnvelope(byte callerId)
      {
         return EnableExponentialEnvelope(false, callerId);
      }

      /// <summary>
      /// Reads, as a 16-bit value, the flag that the private EnableExponentialEnvelope(bool, byte)
      /// writes.
      /// </summary>
      public bool IsExponentialEnvelopeEnabled(byte callerId)
      {
         UInt16 enable = 0;
         ReadValue(_exponentialEnvelopEnableObjectItem, ref enable, callerId);
         // Any nonzero device value counts as enabled, not only 1.
         return enable > 0;
      }

      /// <summary>
      /// Envelope time is a separate float object from the enable flag; setting the time leaves the
      /// flag as it is.
      /// </summary>
      public float GetExponentialEnvelopeTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_exponentialEnvelopeTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetExponentialEnvelopeTime(float time, byte callerId)
      {
         WriteValue(_exponentialEnvelopeTimeObjectItem, time, callerId);
         return true;
      }

      /// <summary>
      /// Delegates with true to the private EnableAmplitudeRectification, which writes 1.
      /// </summary>
      public bool EnableAmplitudeRectification(byte callerId)
      {
         return EnableAmplitudeRectification(true, callerId);
      }

      /// <summary>
      /// Delegates with false, which writes 0.
      /// </summary>
      public bool DisableAmplitudeRectification(byte callerId)
      {
         return EnableAmplitudeRectification(false, callerId);
      }

      /// <summary>
      /// Reads the rectification flag as 16 bits; 2 or any higher value also reports true.
      /// </summary>
      public bool IsAmplitudeRectificationEnabled(byte callerId)
      {
         UInt16 enable = 0;
         ReadValue(_rectifyAmplitudeEnableObjectItem, ref enable, callerId);
         return enable > 0;
      }

      /// <summary>
      /// This is the basic-block ramp time, a different object from the per-ramp remaining times
      /// read by GetRemainingRampTime.
      /// </summary>
      public float GetRampTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_rampTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetRampTime(float rampTime, byte callerId)
      {
         WriteValue(_rampTimeObjectItem, rampTime, callerId);
         return true;
      }

      /// <summary>
      /// Cut-off frequency is stored apart from the filter enable flag; changing one leaves the
      /// other as it is.
      /// </summary>
      public float GetInputFilterCutOffFrequency(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_inputFilterCutOffFrequencyObjectItem, ref value, callerId);
         return value;
      }

      public bool SetInputFilterCutOffFrequency(float frequency, byte callerId)
      {
         WriteValue(_inputFilterCutOffFrequencyObjectItem, frequency, callerId);
         return true;
      }

      /// <summary>
      /// Input scale is a float passed straight through in both directions.
      /// </summary>
      public float GetInputScale(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_inputScaleObjectItem, ref value, callerId);
         return value;
      }

      public bool SetInputScale(float scale, byte callerId)
      {
         WriteValue(_inputScaleObjectItem, scale, callerId);
         return true;
      }

      /// <summary>
      /// Uses the same enum type and NotSpecified fallback as GetSelectedFunction, but reads its
      /// own object.
      /// </summary>
      public FunctionGeneratorPhysicalQuantity GetInputFunction(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_inputFunctionObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<FunctionGeneratorPhysicalQuantity>(value, FunctionGeneratorPhysicalQuantity.NotSpecified);
      }

      /// <summary>
      /// Cast to 16 bits like SetSelectedFunction, with no defined-value check.
      /// </summary>
      public bool SetInputFunction(FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity, byte callerId)
      {
         WriteValue(_inputFunctionObjectItem, (UInt16)functionGeneratorPhysicalQuantity, callerId);
         return true;
      }

      /// <summary>
      /// Each call makes a fresh device read, so GetSequencePoints and AddSequencePoints see the
      /// count at the moment they run.
      /// </summary>
      public UInt32 GetNumberOfSequencePoints(byte callerId)
      {
         UInt32 value = 0;
         ReadValue(_numberOfPointsObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Reads the whole user point sequence from the device as (x, y) pairs, in the order the
      /// device returns them, by paging through the first-points and next-points objects.
      /// </summary>
      public IList<Tuple<float, float>> GetSequencePoints(byte callerId)
      {
         // A new list per call, owned by the caller.
         List<Tuple<float, float>> list = new List<Tuple<float, float>>();

         // If the device reports zero points, the result is an empty list and no point object is
         // read.
         UInt32 numbersOfPoints = GetNumberOfSequencePoints(callerId);
         if (0 == numbersOfPoints)
         {
            return list;
         }

         // A read is split into packages no larger than either the first-points or the next-points
         // object can carry, so every package fits whichever object reads it. The object's
         // MaximumDataLength is in bytes and each point takes PointSize (8) bytes; for example,
         // 100 and 64 bytes give 12 and 8 points, and 8 is used.
         Int32 firstPointsPackageSize = (Int32)_firstPointsObjectItem.MaximumDataLength / PointSize;
         Int32 nextPointsPackageSize = (Int32)_nextPointsObjectItem.MaximumDataLength / PointSize;
         Int32 packageSize = Math.Min(firstPointsPackageSize, nextPointsPackageSize);

         // The point count is rounded up, so a partial last package is still read. For example, 20
         // points with a package size of 8 give 3 packages of 8, 8 and 4 points.
         Int32 numberOfPackages = (Int32)Math.Ceiling((float)numbersOfPoints / packageSize);
         // The Min below subtracts an Int32 from a UInt32, which C# evaluates as long, so the
         // expression cannot wrap below zero.
         for (Int32 i = 0; i < numberOfPackages; ++i)
         {
            // The last package is shortened to the points still left. i * packageSize never passes
            // numbersOfPoints, because i stays below the rounded-up package count.
            var numberOfPointsInPackage = (UInt32)Math.Min(numbersOfPoints - i * packageSize, packageSize);

            // The device serves points in order. The first package comes from the first-points
            // object and every later one from the next-points object, so the packages must be read
            // in sequence and the first one read exactly once.
            if (0 == i)
            {
               // For the 20-point example with package size 8, this first call asks for 8 points.
               list.AddRange(GetFirstPoints(numberOfPointsInPackage, callerId));
            }
            else
            {
               // In the same example, the next two calls ask for 8 and then 4 points.
               list.AddRange(GetNextPoints(numberOfPointsInPackage, callerId));
            }
         }

         // Each GetPoints call adds exactly the requested number of tuples or an exception leaves
         // the method, so on return the list holds as many entries as the count read at the start.
         return list;
      }

      /// <summary>
      /// Returns true only if x strictly increases from each point to the next. A repeated or
      /// falling x makes the result false. An empty list returns true.
      /// </summary>
      public static bool ValidateDataPoints(IList<Tuple<float, float>> points)
      {
         // Static and independent of the device, so a sequence can be checked before
         // AddSequencePoints, which does not run this check itself.
         bool result = true;
         // Starting at negative infinity lets any finite first x pass the check.
         float lastX = float.NegativeInfinity;

         // Example: x values 0, 1, 2 pass; 0, 1, 1 and 0, 2, 1 both fail at the third point.
         foreach (var point in points)
         {
            // Equal x values fail just as falling ones do, so two points can never share a time or
            // x position.
            if (point.Item1 == lastX || point.Item1 < lastX )
            {
               result = false;
               // Stops at the first bad pair; later points are not examined.
               break;
            }

            lastX = point.Item1;
         }

         return result;
      }
      /// <summary>
      /// Replaces the sequence on the device: it clears every stored point first, then adds the new
      /// ones. Without the clear, the new points would be appended to the old ones and also counted
      /// against the capacity. Subscribers hear of the change even when adding fails, and they get
      /// the requested points, not what the device actually holds.
      /// </summary>
      public bool SetSequencePointsWithNotification(IList<Tuple<float, float>> points, byte callerId)
      {
         // The clear's result is not used; only the add decides what this method returns.
         this.RemoveAllSequencePoints(callerId);
         // If the add is rejected for capacity, the device is left with no points, since the clear
         // above has already been sent.
         bool isSet = this.AddSequencePoints(points, callerId);

         // The handler is copied to a local first so that a subscriber leaving between the null
         // check and the call cannot cause a null invocation.
         var handler = this.SequencePointsSet;
         if (handler == null)
             return isSet;

         // ValueChangedEventArgs gets null as its first argument and the caller's list as the
         // second.
         handler(this, new ValueChangedEventArgs(null, points));
         return isSet;
      }

      /// <summary>
      /// Clears the sequence on the device and notifies subscribers with an empty list, so they see
      /// the same shape as after a set.
      /// </summary>
      public bool DeleteSequencePointsWithNotification(byte callerId)
      {
         // The result comes from RemoveAllSequencePoints, which returns true in every case.
         bool result = this.RemoveAllSequencePoints(callerId);

         var handler = this.SequencePointsSet;
         // The empty list is built before the null check, so it exists even when no handler is
         // attached.
         IList<Tuple<float, float>> points = new List<Tuple<float, float>>();
         if (handler == null)
             return result;

         // Same argument shape as in SetSequencePointsWithNotification: null first, then the empty
         // list.
         handler(this, new ValueChangedEventArgs(null, points));
         return result;
      }

      /// <summary>
      /// Appends points after those already stored on the device. Returns false without writing
      /// anything when the stored count plus the new count would go over the device maximum. For
      /// example, a maximum of 100 with 90 stored points rejects 11 new ones. Passing null throws.
      /// </summary>
      public bool AddSequencePoints(IList<Tuple<float, float>> points, byte callerId)
      {
         if (null == points)
         {
            throw new ArgumentNullException(nameof(points));
         }

         // Both counts are read on every call, even for an empty list; an empty list then sends
         // nothing and returns true, unless the stored count already exceeds the maximum.
         UInt32 maximumNumbersOfPoints = GetMaximumNumberOfPoints(callerId);
         // The sum in the check below is a UInt32 plus an Int32, which C# computes as long, so a
         // large count cannot wrap around.
         UInt32 numbersOfPoints = GetNumberOfSequencePoints(callerId);

         // Both counts are read from the device before any write, so a rejected call leaves the
         // stored sequence as it was.
         if (maximumNumbersOfPoints < numbersOfPoints + points.Count)
         {
            // At the boundary, a maximum of 100 with 90 stored points accepts exactly 10 new ones,
            // because 100 < 100 is false.
            return false;
         }

         // The number of points per write is set by the byte capacity of the add-points object
         // divided by 8 bytes per point. For example, 256 bytes give 32 points, and 70 points are
         // sent as 32, 32 and 6.
         Int32 packageSize = (Int32)_addPointsObjectItem.MaximumDataLength / PointSize;

         // Rounded up so a short final package is still sent; 70 points at 32 per package give
         // 2.1875, which becomes 3.
         Int32 numberOfPackages = (Int32)Math.Ceiling((float)points.Count / packageSize);
         for (Int32 i = 0; i < numberOfPackages; ++i)
         {
            // Convert the point pairs to a byte array
            var count = Math.Min(points.Count - i * packageSize, packageSize);
            // Each point is packed as 4 bytes of x followed by 4 bytes of y, both in the machine
            // byte order of BitConverter. GetPoints unpacks them in the same layout.
            var data = new byte[count * PointSize];
            // j counts points inside the current package; pointIndex below is the matching
            // position in the caller's list.
            for (Int32 j = 0; j < count; ++j)
            {
               // In the 70-point example, package 1 with j = 0 gives point 32, and the last
               // package covers points 64 to 69.
               var pointIndex = i * packageSize + j;
               // BitConverter.GetBytes of a float returns 4 bytes, which is PointSize / 2.
               var xArray = BitConverter.GetBytes(points[pointIndex].Item1);
               var yArray = BitConverter.GetBytes(points[pointIndex].Item2);

               // Point j occupies bytes 8j to 8j + 7 of the package; j = 5 starts at byte 40.
               var packageIndex = PointSize * j;
               // The y value starts half a point in, at byte 4 of each 8-byte slot.
               var packageYIndex = packageIndex + PointSize / 2;
               // One loop copies both halves: for j = 5, x goes to bytes 40 to 43 and y to bytes
               // 44 to 47.
               for (Int32 k = 0; k < PointSize / 2; ++k)
               {
                  data[packageIndex + k] = xArray[k];
                  data[packageYIndex + k] = yArray[k];
               }
            }

            // Each package is written as a separate add, so the device receives them in order. If
            // a later write fails, the packages already sent stay stored.
            WriteData(_addPointsObjectItem, data, callerId);
         }

         // True means every package was handed to WriteData; the outcome of each write is not
         // inspected here.
         return true;
      }

      /// <summary>
      /// Clears the whole sequence at once; no method in this class removes single points.
      /// </summary>
      public bool RemoveAllSequencePoints(byte callerId)
      {
         // Writing 1 to the remove-all object is the command that clears the stored sequence.
         UInt16 command = (UInt16)1;

         WriteValue(_removeAllPointsObjectItem, command, callerId);
         return true;
      }

      /// <summary>
      /// Device capacity in points, read as a 32-bit unsigned value.
      /// </summary>
      public UInt32 GetMaximumNumberOfPoints(byte callerId)
      {
         UInt32 value = 0;
         ReadValue(_maximumNumberOfPointsObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Enable and disable go through the private EnableInputFilter, which writes 1 or 0.
      /// </summary>
      public bool EnableInputFilter(byte callerId)
      {
         return EnableInputFilter(true, callerId);
      }

      public bool DisableInputFilter(byte callerId)
      {
         return EnableInputFilter(false, callerId);
      }

      /// <summary>
      /// Counterpart of the private EnableInputFilter; reads the flag as 16 bits and reports any
      /// value above 0 as on.
      /// </summary>
      public bool IsInputFilterEnabled(byte callerId)
      {
         UInt16 enable = 0;
         ReadValue(_enableInputFilterObjectItem, ref enable, callerId);
         return enable > 0;
      }

      /// <summary>
      /// Solar-array values are plain floats passed straight through; no unit conversion or range
      /// check happens in this class.
      /// </summary>
      public float GetSasIrradiance(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasIrradianceObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasIrradiance(float irradiance, byte callerId)
      {
         WriteValue(_sasIrradianceObjectItem, irradiance, callerId);
         return true;
      }

      public float GetSasTemperature(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasTemperatureObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasTemperature(float temperature, byte callerId)
      {
         WriteValue(_sasTemperatureObjectItem, temperature, callerId);
         return true;
      }

      /// <summary>
      /// MPP voltage and current are separate objects from the MPP validity flag; setting them
      /// leaves that flag as it is.
      /// </summary>
      public float GetSasVoltageMpp(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasVoltageMppObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasVoltageMpp(float mpp, byte callerId)
      {
         WriteValue(_sasVoltageMppObjectItem, mpp, callerId);
         return true;
      }

      public float GetSasCurrentMpp(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasCurrentMppObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasCurrentMpp(float mpp, byte callerId)
      {
         WriteValue(_sasCurrentMppObjectItem, mpp, callerId);
         return true;
      }

      /// <summary>
      /// Open-circuit voltage is read and written as a float like the other solar-array values.
      /// </summary>
      public float GetSasOpenCircuitVoltage(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasOpenCircuitVoltageObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasOpenCircuitVoltage(float voltage, byte callerId)
      {
         WriteValue(_sasOpenCircuitVoltageObjectItem, voltage, callerId);
         return true;
      }

      /// <summary>
      /// Reads the object looked up under SASim_ShortCircuitCurrent.
      /// </summary>
      public float GetSasCloseCircuitCurrent(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sasCloseCircuitCurrentObjectItem, ref value, callerId);
         return value;
      }

      public bool SetSasCloseCircuitCurrent(float current, byte callerId)
      {
         WriteValue(_sasCloseCircuitCurrentObjectItem, current, callerId);
         return true;
      }

      /// <summary>
      /// Reads the model as a 16-bit code and passes SolarArraySimulationModelType.None to
      /// EnumParser as the second argument.
      /// </summary>
      public SolarArraySimulationModelType GetSasSimulationModel(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_sasSimulationModelObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<SolarArraySimulationModelType>(value, SolarArraySimulationModelType.None);
      }

      /// <summary>
      /// Written as its 16-bit code with no defined-value check, unlike the sweep-mode setters.
      /// </summary>
      public bool SetSasSimulationModel(SolarArraySimulationModelType modelType, byte callerId)
      {
         WriteValue(_sasSimulationModelObjectItem, (UInt16)modelType, callerId);
         return true;
      }

      public SolarArrayCellTechnology GetSasCellTechnology(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_sasCellTechnologyObjectItem, ref value, callerId);

         // Unknown device values fall back to Csi.
         return EnumParser.ParseEnum<SolarArrayCellTechnology>(value, SolarArrayCellTechnology.Csi);
      }

      /// <summary>
      /// The technology enum is written as a 16-bit code with no defined-value check.
      /// </summary>
      public bool SetSasCellTechnology(SolarArrayCellTechnology technology, byte callerId)
      {
         WriteValue(_sasCellTechnologyObjectItem, (UInt16)technology, callerId);
         return true;
      }

      /// <summary>
      /// The length given to ReadData is the marshalled struct size, which equals
      /// CellTechnologyParameterSize whenever the read happens.
      /// </summary>
      public ISolarArrayTechnologyParameter GetSasCellTechnologyParameter(byte callerId)
      {
         // The parameter block is read only if the marshalled size of
         // SolarArrayTechnologyParameterData is exactly 32 bytes. If the struct layout and the
         // device block size disagree, the result is null and no read is made.
         Int32 maximumLength = Marshal.SizeOf(typeof(SolarArrayTechnologyParameterData));
         if (maximumLength == CellTechnologyParameterSize)
         {
            // The bytes from ReadData go straight into the SolarArrayTechnologyParameter
            // constructor, which decides how they are interpreted.
            return new SolarArrayTechnologyParameter(ReadData(_sasCellTechnologyParameterObjectItem, (UInt32)maximumLength, callerId));
         }

         // Callers must handle a null result, which comes only from the size mismatch above.
         return null;
      }

      /// <summary>
      /// The data must be exactly 32 bytes. Any other length throws before anything is written to
      /// the device.
      /// </summary>
      public bool SetSasCellTechnologyParameter(ISolarArrayTechnologyParameter parameter, byte callerId)
      {
         // ParameterData is read once into a local, so the size check and the write use the same
         // array.
         byte[] parameterData = parameter.ParameterData;
         if (parameterData.Length != CellTechnologyParameterSize)
         {
            throw new ArgumentException($"Incompatible parameter data. Data size must be {CellTechnologyParameterSize}.", nameof(parameter));
         }

         // Raw write of the 32 bytes, the counterpart of the ReadData call in
         // GetSasCellTechnologyParameter.
         WriteData(_sasCellTechnologyParameterObjectItem, parameterData, callerId);
         return true;
      }

      /// <summary>
      /// Reads the MPP validity flag as a 16-bit value.
      /// </summary>
      public bool GetSasMppValidationFlag(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_sasIsMppValidObjectItem, ref value, callerId);
         // Any nonzero value reads as valid. Writes always send 0 or 1.
         return value != 0;
      }

      public bool SetSasMppValidationFlag(bool isValid, byte callerId)
      {
         // true maps to 1 and false to 0.
         UInt16 value = (UInt16)(isValid ? 1 : 0);
         WriteValue(_sasIsMppValidObjectItem, value, callerId);
         return true;
      }

      /// <summary>
      /// Only the Amplitude and Offset flags count here. If the device reports any other bit, the
      /// whole value is treated as None rather than as a partial mask.
      /// </summary>
      public FunctionGeneratorRamp GetActiveRamps(byte callerId)
      {
         // Read as 16 bits before the mask check.
         UInt16 value = 0;
         ReadValue(_activeRampsObjectItem, ref value, callerId);

         // The mask is a compile-time constant built from the two flags this method accepts.
         const UInt16 mask = (UInt16)(FunctionGeneratorRamp.Amplitude | FunctionGeneratorRamp.Offset);
         // value & mask differs from value exactly when some bit outside the two flags is set.
         if ((value & mask) != value) // Check that no other bits are set.
         {
            return FunctionGeneratorRamp.None;
         }

         // Zero, either flag alone, or both together pass the check and are cast back as they are.
         return (FunctionGeneratorRamp)value;
      }

      /// <summary>
      /// Only Amplitude, Offset, AapInputScale and OutputTransition map to a device object. Any
      /// other value, including a combination of flags, throws NotSupportedException.
      /// </summary>
      public float GetActualRampValue(FunctionGeneratorRamp ramp, byte callerId = 0)
      {
         // callerId defaults to 0 here, the value of ObjectDirectoryUtilities.ObjectIdNotUsed;
         // most other methods in this class require it.
         var objectItem = GetActualRampObjectItem(ramp);
         if (objectItem == null)
         {
            // Thrown before any device access, with no message or parameter name attached.
            throw new NotSupportedException();
         }

         float value = 0.0f;
         // All four current-value objects are read as floats.
         ReadValue(objectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Uses the same ramp mapping as GetActualRampValue, so an unmapped ramp throws
      /// NotSupportedException.
      /// </summary>
      public float GetRemainingRampTime(FunctionGeneratorRamp ramp, byte callerId)
      {
         // Picks the remaining-time object for the ramp; the device is read only after the mapping
         // succeeds.
         var objectItem = GetRemainingRampTimeObjectItem(ramp);
         if (objectItem == null)
         {
            throw new NotSupportedException();
         }

         float value = 0.0f;
         // Remaining times are read as floats.
         ReadValue(objectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Read as a float from the object looked up under the BlockTime entry.
      /// </summary>
      public float GetSweepBlockTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_sweepBlockTimeObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Writes the block time as given.
      /// </summary>
      public bool SetSweepBlockTime(float blockTime, byte callerId)
      {
         WriteValue(_sweepBlockTimeObjectItem, blockTime, callerId);
         return true;
      }

      #region IFunctionGeneratorBlockConfigurationMonitoring Members

      /// <summary>
      /// These wrappers pass the stored object item and the update frequency to the base
      /// GetValueItem; the field is read at call time, so a call before a successful
      /// InitObjectItems passes null.
      /// </summary>
      public ValueItem GetBasicWaveformValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_basicWaveformObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFunctionSelectValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_functionSelectObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetBasicFunctionRepeatCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_basicFunctionRepeatCountObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetAmplitudeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_amplitudeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_offsetObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSymmetryValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_symmetryObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencyObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetEnableExponentialEnvelopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_exponentialEnvelopEnableObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetEnableExponentialEnvelopeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_exponentialEnvelopeTimeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetEnableAmplitudeRectificationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_rectifyAmplitudeEnableObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetRampTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_rampTimeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetInputFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_inputFilterCutOffFrequencyObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetInputScaleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_inputScaleObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetInputFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_inputFunctionObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Value item over the remove-all command object that RemoveAllSequencePoints writes 1 to.
      /// </summary>
      public ValueItem GetRemoveAllPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_removeAllPointsObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Value item over the add-points object, whose content is the packed 8-byte point slots
      /// written by AddSequencePoints.
      /// </summary>
      public ValueItem GetAddPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_addPointsObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetNumberOfPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_numberOfPointsObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Value items over the two paging objects used by GetSequencePoints.
      /// </summary>
      public ValueItem GetFirstPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_firstPointsObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetNextPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_nextPointsObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetMaximumNumberOfPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_maximumNumberOfPointsObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetEnableInputFilterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_enableInputFilterObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasIrradianceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasIrradianceObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasTemperatureObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasVoltageMppValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasVoltageMppObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasCurrentMppValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasCurrentMppObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasOpenCircuitVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasOpenCircuitVoltageObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasCloseCircuitCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasCloseCircuitCurrentObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasSimulationModelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasSimulationModelObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasTechnologyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasCellTechnologyObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Value item over the raw 32-byte technology parameter block.
      /// </summary>
      public ValueItem GetSasTechnologyParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasCellTechnologyParameterObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetSasMppValidationFlagValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sasIsMppValidObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// The only monitoring method in this class with a default callerId.
      /// </summary>
      public ValueItem GetActiveRampsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
      {
         return GetValueItem(_activeRampsObjectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Uses the same mapping as GetActualRampValue, so the supported ramps and the exception
      /// match it.
      /// </summary>
      public ValueItem GetActualRampValueValueItem(FunctionGeneratorRamp ramp, IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         var objectItem = GetActualRampObjectItem(ramp);
         if (objectItem == null)
         {
            throw new NotSupportedException();
         }

         return GetValueItem(objectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Uses the remaining-time mapping, with the same four ramps and the same
      /// NotSupportedException.
      /// </summary>
      public ValueItem GetRemainingRampTimeValueItem(FunctionGeneratorRamp ramp, IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         var objectItem = GetRemainingRampTimeObjectItem(ramp);
         if (objectItem == null)
         {
            throw new NotSupportedException();
         }

         return GetValueItem(objectItem, updateFrequency, callerId);
      }

      /// <summary>
      /// Value item over the block time object.
      /// </summary>
      public ValueItem GetSweepBlockTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_sweepBlockTimeObjectItem, updateFrequency, callerId);
      }

      #endregion IFunctionGeneratorBlockConfigurationMonitoring Members

      #endregion IFunctionGeneratorBlockConfiguration Members

      #region TopConDeviceObjectItem Members

      /// <summary>
      /// Looks up every object this block uses in function group 1 for the device type. If any
      /// lookup throws ArgumentException or ValueItemException, all fields are reset to null and
      /// the method returns false, so no partial set of objects is kept. Other exceptions pass
      /// through to the caller.
      /// </summary>
      public override bool InitObjectItems()
      {
         // Every lookup uses function group 1 together with the DeviceType given through the
         // constructor.
         EFunctionsGroups functionGroup = EFunctionsGroups.FunctionGroup1;
         // All lookups go through the one shared repository instance.
         DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;

         // Holds the caught exception only to decide on the rollback; it is not rethrown or
         // logged.
         Exception exc = null;

         // Lookups run in a fixed order; if one throws, the fields assigned before it keep their
         // new values until ResetObjectItems below clears them.
         try
         {
            // basic block
            _basicWaveformObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_Waveform);

            _functionSelectObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SelectedFunction);

            _basicFunctionRepeatCountObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_RepeatCount);

            _amplitudeObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_Amplitude);

            _offsetObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_Offset);

            _symmetryObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_Symmetry);

            _frequencyObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_Frequency);

            _exponentialEnvelopEnableObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_ExpEnvelopEnable);

            _exponentialEnvelopeTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_ExpEnvelopTime);

            _rectifyAmplitudeEnableObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_RectifyAmpEnable);

            _rampTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_RampTime);

            _inputFilterCutOffFrequencyObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_InputFilterFreq);

            _inputScaleObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_InputScale);

            _inputFunctionObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_InputFunction);

            // Sequence objects used by the point read and write paths.
            _removeAllPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_RemoveAllPoints);

            _addPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_AddPoints);

            _numberOfPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_NumberOfPoints);

            _firstPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_FirstPoints);

            _nextPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_NextPoints);

            _maximumNumberOfPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Sequence_MaximumNumberOfPoints);

            _enableInputFilterObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_Basic_EnableFilter);

            // Solar-array simulation lookups; the short-circuit entry feeds the CloseCircuit
            // field.
            _sasIrradianceObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_Irradiance);

            _sasTemperatureObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_Temperature);

            _sasVoltageMppObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_MppVoltage);

            _sasCurrentMppObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_MppCurrent);

            _sasOpenCircuitVoltageObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_OpenCircuitVoltage);

            _sasCloseCircuitCurrentObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_ShortCircuitCurrent);

            _sasSimulationModelObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_SimulationModel);

            _sasCellTechnologyObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_CellTechnology);

            _sasCellTechnologyParameterObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_CellTechnologyParameter);

            _sasIsMppValidObjectItem = objectItemRepository.GetDeviceObjectItem(
               DeviceType, functionGroup,
               EFunctionObject.FunctionGeneratorObject_SASim_IsMppValid);

            // Ramp lookups: one active-ramp bit set, four current values and four remaining times.
            _activeRampsObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                              EFunctionObject.FunctionGeneratorObject_ActiveRamps);

            _amplitudeRampObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                EFunctionObject.FunctionGeneratorObject_CurrentAmplitude);

            _offsetRampObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                             EFunctionObject.FunctionGeneratorObject_CurrentOffset);

            _aapInputScalingRampObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                      EFunctionObject.FunctionGeneratorObject_CurrentAapInputScaling);

            _outputTransitionRampObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                       EFunctionObject.FunctionGeneratorObject_CurrentOutputTransition);

            _remainingAmplitudeRampTimeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                             EFunctionObject.FunctionGeneratorObject_RemainingTimeAmplRamp);

            _remainingOffsetRampTimeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                          EFunctionObject.FunctionGeneratorObject_RemainingTimeOffsetRamp);

            _remainingAapInputScalingRampTimeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                                   EFunctionObject.FunctionGeneratorObject_RemainingTimeAapInputScalingRamp);

            _remainingOutputTransitionRampTimeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                                    EFunctionObject.FunctionGeneratorObject_RemainingTimeOutputTransitionRamp);

            // The block time lookup is the last one made directly here before the sweep helpers
            // run.
            _sweepBlockTimeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup,
                                                                                 EFunctionObject.FunctionGeneratorObject_BlockTime);

            // The sweep objects are looked up inside the same try, so a failure there also rolls
            // back the basic, solar-array and ramp objects.
            InitFrequencySweepObjectItems(objectItemRepository);

            InitPeakObjectItems(objectItemRepository);
         }
         catch (ArgumentException exception1)
         {
            // These two exception types are the lookup failures this method turns into a false
            // result; each one only records that the rollback is needed.
            exc = exception1;
         }
         catch (ValueItemException exception1)
         {
            exc = exception1;
         }

         if (exc != null)
         {
            // ResetObjectItems clears every field, including those the failed lookup never
            // reached, so the instance ends all null rather than mixed.
            ResetObjectItems();
            return false;
         }

         // True only when every lookup, in both helper methods too, returned without exception.
         return true;
      }

      /// <summary>
      /// Clears every object reference, including the sweep ones, so after a failed init no stale
      /// object from an earlier device stays in use.
      /// </summary>
      public override void ResetObjectItems()
      {
         // Nulls the basic, sequence, solar-array, ramp and block-time fields directly; the sweep
         // fields are left to the two helpers below.
         _basicWaveformObjectItem = null;
         _functionSelectObjectItem = null;
         _basicFunctionRepeatCountObjectItem = null;
         _amplitudeObjectItem = null;
         _offsetObjectItem = null;
         _symmetryObjectItem = null;
         _frequencyObjectItem = null;
         _exponentialEnvelopEnableObjectItem = null;
         _exponentialEnvelopeTimeObjectItem = null;
         _rectifyAmplitudeEnableObjectItem = null;
         _rampTimeObjectItem = null;
         _inputFilterCutOffFrequencyObjectItem = null;
         _inputScaleObjectItem = null;
         _inputFunctionObjectItem = null;
         _removeAllPointsObjectItem = null;
         _addPointsObjectItem = null;
         _numberOfPointsObjectItem = null;
         _firstPointsObjectItem = null;
         _nextPointsObjectItem = null;
         _maximumNumberOfPointsObjectItem = null;
         _enableInputFilterObjectItem = null;
         _sasIrradianceObjectItem = null;
         _sasTemperatureObjectItem = null;
         _sasVoltageMppObjectItem = null;
         _sasCurrentMppObjectItem = null;
         _sasOpenCircuitVoltageObjectItem = null;
         _sasCloseCircuitCurrentObjectItem = null;
         _sasSimulationModelObjectItem = null;
         _sasCellTechnologyObjectItem = null;
         _sasCellTechnologyParameterObjectItem = null;
         _activeRampsObjectItem = null;
         _amplitudeRampObjectItem = null;
         _offsetRampObjectItem = null;
         _aapInputScalingRampObjectItem = null;
         _outputTransitionRampObjectItem = null;
         _remainingAmplitudeRampTimeObjectItem = null;
         _remainingOffsetRampTimeObjectItem = null;
         _remainingAapInputScalingRampTimeObjectItem = null;
         _remainingOutputTransitionRampTimeObjectItem = null;
         _sasIsMppValidObjectItem = null;
         _sweepBlockTimeObjectItem = null;

         // Each sweep group is cleared by the helper that sits next to its init method, so a field
         // added there must be added to both.
         ResetFrequencySweepObjectItems();
         ResetPeakSweepObjectItems();
      }
#endregion TopConDeviceObjectItem Members

      #region Private Methods

      /// <summary>
      /// The device encodes enabled as 1 and disabled as 0.
      /// </summary>
      private bool EnableExponentialEnvelope(bool enable, byte callerId)
      {
         // The readers accept any nonzero value, but this writer only stores 0 or 1.
         UInt16 value = (UInt16)(enable ? 1 : 0);
         WriteValue(_exponentialEnvelopEnableObjectItem, value, callerId);
         return true;
      }

      /// <summary>
      /// Same 1/0 encoding for the rectification flag.
      /// </summary>
      private bool EnableAmplitudeRectification(bool enable, byte callerId)
      {
         UInt16 value = (UInt16)(enable ? 1 : 0);
         WriteValue(_rectifyAmplitudeEnableObjectItem, value, callerId);
         return true;
      }

      /// <summary>
      /// Both paging helpers share GetPoints and differ only in the object they read.
      /// </summary>
      private IList<Tuple<float, float>> GetFirstPoints(UInt32 numberOfPoints, byte callerId)
      {
         return GetPoints(_firstPointsObjectItem, numberOfPoints, callerId);
      }

      private IList<Tuple<float, float>> GetNextPoints(UInt32 numberOfPoints, byte callerId)
      {
         return GetPoints(_nextPointsObjectItem, numberOfPoints, callerId);
      }

      /// <summary>
      /// Reads numberOfPoints 8-byte pairs from the given object and unpacks them in the same
      /// x-then-y layout that AddSequencePoints writes.
      /// </summary>
      private IList<Tuple<float, float>> GetPoints(IDeviceObjectItem objectItem, UInt32 numberOfPoints, byte callerId)
      {
         // A new list per package; GetSequencePoints appends it to its own result.
         List<Tuple<float, float>> list = new List<Tuple<float, float>>();

         // The requested length is points times 8, for example 8 points give 64 bytes.
         UInt32 dataLength = (UInt32)(numberOfPoints * PointSize);
         // ReadData is asked for exactly the package length; the loop below needs at least that
         // many bytes or BitConverter throws.
         var data = ReadData(objectItem, dataLength, callerId);
         // An Int32 compared with a UInt32 is widened to long, so the bound is exact for any
         // count.
         for (Int32 i = 0; i < numberOfPoints; ++i)
         {
            // Point i starts at byte 8i and its y at 8i + 4; for i = 2 those are bytes 16 and 20.
            var arrayIndex = PointSize * i;
            var arrayYIndex = arrayIndex + PointSize / 2;

            // BitConverter.ToSingle uses machine byte order, matching BitConverter.GetBytes on the
            // packing side in AddSequencePoints.
            var x = BitConverter.ToSingle(data, arrayIndex);
            var y = BitConverter.ToSingle(data, arrayYIndex);

            list.Add(new Tuple<float, float>(x, y));
         }

         return list;
      }

      /// <summary>
      /// Writes 1 or 0 to the input filter enable object.
      /// </summary>
      private bool EnableInputFilter(bool enable, byte callerId)
      {
         UInt16 value = (UInt16)(enable ? 1 : 0);
         WriteValue(_enableInputFilterObjectItem, value, callerId);
         return true;
      }

      /// <summary>
      /// Returns null for any ramp value that is not exactly one of the four handled members.
      /// Callers turn null into NotSupportedException.
      /// </summary>
      private IDeviceObjectItem GetActualRampObjectItem(FunctionGeneratorRamp ramp)
      {
         // Starts null so any value not matched by a case returns null.
         IDeviceObjectItem objectItem = null;
         switch (ramp)
         {
            case FunctionGeneratorRamp.Amplitude: objectItem = _amplitudeRampObjectItem; break;
            case FunctionGeneratorRamp.Offset: objectItem = _offsetRampObjectItem; break;
            case FunctionGeneratorRamp.AapInputScale: objectItem = _aapInputScalingRampObjectItem; break;
            case FunctionGeneratorRamp.OutputTransition: objectItem = _outputTransitionRampObjectItem; break;
         }

         return objectItem;
      }

      private IDeviceObjectItem GetRemainingRampTimeObjectItem(FunctionGeneratorRamp ramp)
      {
         // Same four cases as GetActualRampObjectItem; adding a ramp means adding it to both
         // switches and to InitObjectItems and ResetObjectItems.
         IDeviceObjectItem objectItem = null;
         switch (ramp)
         {
            case FunctionGeneratorRamp.Amplitude: objectItem = _remainingAmplitudeRampTimeObjectItem; break;
            case FunctionGeneratorRamp.Offset: objectItem = _remainingOffsetRampTimeObjectItem; break;
            case FunctionGeneratorRamp.AapInputScale: objectItem = _remainingAapInputScalingRampTimeObjectItem; break;
            case FunctionGeneratorRamp.OutputTransition: objectItem = _remainingOutputTransitionRampTimeObjectItem; break;
         }

         return objectItem;
      }
      #endregion Private Methods

      #region Frequency Sweep

      #region Interface IFunctionGeneratorBlockConfiguration

      /// <summary>
      /// Public pair over the private EnableFrequencySweep, which writes 1 or 0.
      /// </summary>
      public bool EnableFrequencySweep(byte callerId)
      {
         return EnableFrequencySweep(true, callerId);
      }

      public bool DisableFrequencySweep(byte callerId)
      {
         return EnableFrequencySweep(false, callerId);
      }

      /// <summary>
      /// Reads the sweep enable flag as 16 bits; any value above 0 reports true.
      /// </summary>
      public bool IsFrequencySweepEnabled(byte callerId)
      {
         UInt16 enable = 0;
         ReadValue(_enableFrequencySweepObjectItem, ref enable, callerId);
         return enable > 0;
      }

      /// <summary>
      /// Start and end frequencies are plain floats; no ordering between them is enforced here.
      /// </summary>
      public float GetFrequencySweepStartValue(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_startFrequencyObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequencySweepStartValue(float frequency, byte callerId)
      {
         WriteValue(_startFrequencyObjectItem, frequency, callerId);
         return true;
      }

      public float GetFrequencySweepEndValue(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_endFrequencyObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequencySweepEndValue(float frequency, byte callerId)
      {
         WriteValue(_endFrequencyObjectItem, frequency, callerId);
         return true;
      }

      /// <summary>
      /// Sweep time is a float duration passed through without checks.
      /// </summary>
      public float GetFrequencySweepTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_frequencySweepTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequencySweepTime(float duration, byte callerId)
      {
         WriteValue(_frequencySweepTimeObjectItem, duration, callerId);
         return true;
      }

      /// <summary>
      /// The sweep point count is 16-bit, unlike the 32-bit count of the user sequence.
      /// </summary>
      public UInt16 GetNumberOfFrequencySweepPoints(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_numberOfFrequencySweepPointsObjectItem, ref value, callerId);
         return value;
      }

      public bool SetNumberOfFrequencySweepPoints(UInt16 steps, byte callerId)
      {
         WriteValue(_numberOfFrequencySweepPointsObjectItem, steps, callerId);
         return true;
      }

      /// <summary>
      /// Dwell time per sweep point as a float, separate from the 16-bit dwell periods object.
      /// </summary>
      public float GetFrequencySweepPointDwellTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_frequencySweepPointDwellTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequencySweepPointDwellTime(float dwellTime, byte callerId)
      {
         WriteValue(_frequencySweepPointDwellTimeObjectItem, dwellTime, callerId);
         return true;
      }

      /// <summary>
      /// Reads the mode as a 16-bit code and passes FunctionGeneratorSweepMode.Undefined to
      /// EnumParser as the second argument.
      /// </summary>
      public FunctionGeneratorSweepMode GetFrequencySweepSweepMode(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_frequencySweepSweepModeObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<FunctionGeneratorSweepMode>(value, FunctionGeneratorSweepMode.Undefined);
      }

      public bool SetFrequencySweepSweepMode(FunctionGeneratorSweepMode sweepMode, byte callerId)
      {
         // Values outside the enum are rejected before they reach the device. The setters for the
         // selected function and the waveform do not check this.
         if (!Enum.IsDefined(typeof(FunctionGeneratorSweepMode), sweepMode))
         {
            throw new ArgumentException("Invalid enumeration value.", nameof(sweepMode));
         }

         // Reached only for defined members; the write is the member's numeric value cast to 16
         // bits.
         WriteValue(_frequencySweepSweepModeObjectItem, (UInt16)sweepMode, callerId);
         return true;
      }

      public FrequencySweepEndBehavior GetFrequencySweepEndBehavior(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_frequencySweepEndBehaviorObjectItem, ref value, callerId);

         // Unknown device values fall back to Stay.
         return EnumParser.ParseEnum<FrequencySweepEndBehavior>(value, FrequencySweepEndBehavior.Stay);
      }

      public bool SetFrequencySweepEndBehavior(FrequencySweepEndBehavior endBehavior, byte callerId)
      {
         // Undefined end-behavior values throw instead of being written.
         if (!Enum.IsDefined(typeof(FrequencySweepEndBehavior), endBehavior))
         {
            throw new ArgumentException("Invalid enumeration value.", nameof(endBehavior));
         }

         WriteValue(_frequencySweepEndBehaviorObjectItem, (UInt16)endBehavior, callerId);
         return true;
      }

      /// <summary>
      /// Only read and monitored; no setter exists for it.
      /// </summary>
      public float GetFrequencySweepCalculatedFrequency(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_frequencySweepCalculatedFrequencyObjectItem, ref value, callerId);
         return value;
      }

      /// <summary>
      /// Dwell periods are read as a 16-bit count.
      /// </summary>
      public UInt16 GetFrequencySweepPointDwellPeriods(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_frequencySweepPointDwellPeriodsObjectItem, ref value, callerId);
         return value;
      }

      public bool SetFrequencySweepPointDwellPeriods(UInt16 dwellPeriods, byte callerId)
      {
         WriteValue(_frequencySweepPointDwellPeriodsObjectItem, dwellPeriods, callerId);
         return true;
      }

      /// <summary>
      /// Reads the dwell mode with FunctionGeneratorSweepDwellMode.Undefined as the value passed to
      /// EnumParser.
      /// </summary>
      public FunctionGeneratorSweepDwellMode GetFrequencySweepDwellMode(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_frequencySweepDwellModeObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<FunctionGeneratorSweepDwellMode>(value, FunctionGeneratorSweepDwellMode.Undefined);
      }

      public bool SetFrequencySweepDwellMode(FunctionGeneratorSweepDwellMode sweepDwellMode, byte callerId)
      {
         // Undefined dwell-mode values throw instead of being written.
         if (!Enum.IsDefined(typeof(FunctionGeneratorSweepDwellMode), sweepDwellMode))
         {
            throw new ArgumentException("Invalid enumeration value.", nameof(sweepDwellMode));
         }

         // Written as a 16-bit code once the member is known to be defined.
         WriteValue(_frequencySweepDwellModeObjectItem, (UInt16)sweepDwellMode, callerId);
         return true;
      }

      #endregion Interface IFunctionGeneratorBlockConfiguration

      #region Interface IFunctionGeneratorBlockConfigurationMonitoring

      /// <summary>
      /// Frequency sweep value items follow the same wrapper pattern as the basic block, reading
      /// each field at call time.
      /// </summary>
      public ValueItem GetEnableFrequencySweepValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_enableFrequencySweepObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepStartValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_startFrequencyObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepEndValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_endFrequencyObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepTimeObjectItem, updateFrequency, callerId);
      }
      
      public ValueItem GetNumberOfFrequencySweepPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_numberOfFrequencySweepPointsObjectItem, updateFrequency, callerId);
      }
      public ValueItem GetFrequencySweepPointDwellTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepPointDwellTimeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepSweepModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepSweepModeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepEndBehaviorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepEndBehaviorObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepCalculatedFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepCalculatedFrequencyObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepPointDwellPeriodsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepPointDwellPeriodsObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetFrequencySweepDwellModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_frequencySweepDwellModeObjectItem, updateFrequency, callerId);
      }
      #endregion Interface IFunctionGeneratorBlockConfigurationMonitoring

      /// <summary>
      /// Uses the same function group as InitObjectItems. A lookup failure propagates there to be
      /// rolled back.
      /// </summary>
      private void InitFrequencySweepObjectItems(DeviceObjectItemRepository objectItemRepository)
      {
         // A local copy of the group, the same value InitObjectItems uses; changing one without
         // the other would split the lookups across groups.
         EFunctionsGroups functionGroup = EFunctionsGroups.FunctionGroup1;

         // Frequency sweep
         _enableFrequencySweepObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_EnableSweep);

         _startFrequencyObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepFrequency0);

         _endFrequencyObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepFrequency1);

         _frequencySweepTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepTime);

         _numberOfFrequencySweepPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_Steps);

         _frequencySweepPointDwellTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepStepDwellTime);

         _frequencySweepSweepModeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepMode);

         _frequencySweepEndBehaviorObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepEndBehavior);

         _frequencySweepCalculatedFrequencyObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_FreqFinally);

         _frequencySweepPointDwellPeriodsObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_Periods);

         _frequencySweepDwellModeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_SweepDwellMode);
      }

      /// <summary>
      /// Called only from ResetObjectItems in this class; it nulls the same fields
      /// InitFrequencySweepObjectItems sets.
      /// </summary>
      private void ResetFrequencySweepObjectItems()
      {
         _enableFrequencySweepObjectItem = null;
         _startFrequencyObjectItem = null;
         _endFrequencyObjectItem = null;
         _frequencySweepTimeObjectItem = null;
         _numberOfFrequencySweepPointsObjectItem = null;
         _frequencySweepPointDwellTimeObjectItem = null;
         _frequencySweepSweepModeObjectItem = null;
         _frequencySweepEndBehaviorObjectItem = null;
         _frequencySweepCalculatedFrequencyObjectItem = null;
         _frequencySweepPointDwellPeriodsObjectItem = null;
         _frequencySweepDwellModeObjectItem = null;
      }

      /// <summary>
      /// Writes 1 to enable the frequency sweep and 0 to disable it.
      /// </summary>
      private bool EnableFrequencySweep(bool enable, byte callerId)
      {
         // 1 enables and 0 disables; IsFrequencySweepEnabled reads it back.
         UInt16 value = (UInt16)(enable ? 1 : 0);
         WriteValue(_enableFrequencySweepObjectItem, value, callerId);
         return true;
      }

      #endregion Frequency Sweep

      #region Peak Sweep

      #region Interface IFunctionGeneratorBlockConfiguration

      /// <summary>
      /// Public pair over the private EnablePeakSweep.
      /// </summary>
      public bool EnablePeakSweep(byte callerId)
      {
         return EnablePeakSweep(true, callerId);
      }

      public bool DisablePeakSweep(byte callerId)
      {
         return EnablePeakSweep(false, callerId);
      }

      /// <summary>
      /// Reads the peak sweep flag as 16 bits; any value above 0 reports true.
      /// </summary>
      public bool IsPeakSweepEnabled(byte callerId)
      {
         UInt16 enable = 0;
         ReadValue(_enablePeakSweepObjectItem, ref enable, callerId);
         return enable > 0;
      }

      /// <summary>
      /// Start and end peak values are plain floats; no ordering between them is enforced here.
      /// </summary>
      public float GetPeakSweepStartValue(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_startPeakValueObjectItem, ref value, callerId);
         return value;
      }

      public bool SetPeakSweepStartValue(float peakValue, byte callerId)
      {
         WriteValue(_startPeakValueObjectItem, peakValue, callerId);
         return true;
      }

      public float GetPeakSweepEndValue(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_endPeakValueObjectItem, ref value, callerId);
         return value;
      }

      public bool SetPeakSweepEndValue(float peakValue, byte callerId)
      {
         WriteValue(_endPeakValueObjectItem, peakValue, callerId);
         return true;
      }

      public float GetPeakSweepTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_peakSweepTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetPeakSweepTime(float duration, byte callerId)
      {
         WriteValue(_peakSweepTimeObjectItem, duration, callerId);
         return true;
      }

      /// <summary>
      /// Peak sweep point count as a 16-bit value, stored apart from the frequency sweep count.
      /// </summary>
      public UInt16 GetNumberOfPeakSweepPoints(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_numberOfPeakSweepPointsObjectItem, ref value, callerId);
         return value;
      }

      public bool SetNumberOfPeakSweepPoints(UInt16 steps, byte callerId)
      {
         WriteValue(_numberOfPeakSweepPointsObjectItem, steps, callerId);
         return true;
      }

      public float GetPeakSweepPointDwellTime(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_peakSweepPointDwellTimeObjectItem, ref value, callerId);
         return value;
      }

      public bool SetPeakSweepPointDwellTime(float dwellTime, byte callerId)
      {
         WriteValue(_peakSweepPointDwellTimeObjectItem, dwellTime, callerId);
         return true;
      }

      /// <summary>
      /// Shares the FunctionGeneratorSweepMode enum with the frequency sweep but reads its own
      /// object.
      /// </summary>
      public FunctionGeneratorSweepMode GetPeakSweepSweepMode(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_peakSweepSweepModeObjectItem, ref value, callerId);

         return EnumParser.ParseEnum<FunctionGeneratorSweepMode>(value, FunctionGeneratorSweepMode.Undefined);
      }

      /// <summary>
      /// Same defined-value check as SetFrequencySweepSweepMode, applied to the peak sweep object.
      /// </summary>
      public bool SetPeakSweepSweepMode(FunctionGeneratorSweepMode sweepMode, byte callerId)
      {
         // Undefined sweep-mode values throw instead of being written.
         if (!Enum.IsDefined(typeof(FunctionGeneratorSweepMode), sweepMode))
         {
            throw new ArgumentException("Invalid enumeration value.", nameof(sweepMode));
         }

         WriteValue(_peakSweepSweepModeObjectItem, (UInt16)sweepMode, callerId);
         return true;
      }

      /// <summary>
      /// Uses PeakSweepEndBehavior, a separate enum from the frequency sweep's end behavior.
      /// </summary>
      public PeakSweepEndBehavior GetPeakSweepEndBehavior(byte callerId)
      {
         UInt16 value = 0;
         ReadValue(_peakSweepEndBehaviorObjectItem, ref value, callerId);

         // Unknown device values fall back to Stay.
         return EnumParser.ParseEnum<PeakSweepEndBehavior>(value, PeakSweepEndBehavior.Stay);
      }

      public bool SetPeakSweepEndBehavior(PeakSweepEndBehavior endBehavior, byte callerId)
      {
         // Undefined end-behavior values throw instead of being written.
         if (!Enum.IsDefined(typeof(PeakSweepEndBehavior), endBehavior))
         {
            throw new ArgumentException("Invalid enumeration value.", nameof(endBehavior));
         }

         WriteValue(_peakSweepEndBehaviorObjectItem, (UInt16)endBehavior, callerId);
         return true;
      }

      /// <summary>
      /// Only read and monitored; no setter exists for it.
      /// </summary>
      public float GetPeakSweepCalculatedPeak(byte callerId)
      {
         float value = 0.0f;
         ReadValue(_peakSweepCalculatedPeakObjectItem, ref value, callerId);
         return value;
      }

      #endregion Interface IFunctionGeneratorBlockConfiguration

      #region Interface IFunctionGeneratorBlockConfigurationMonitoring

      /// <summary>
      /// Peak sweep value items follow the same wrapper pattern, reading each field at call time.
      /// </summary>
      public ValueItem GetEnablePeakSweepValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_enablePeakSweepObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepStartValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_startPeakValueObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepEndValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_endPeakValueObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_peakSweepTimeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetNumberOfPeakSweepPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_numberOfPeakSweepPointsObjectItem, updateFrequency, callerId);
      }
      public ValueItem GetPeakSweepPointDwellTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_peakSweepPointDwellTimeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepSweepModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_peakSweepSweepModeObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepEndBehaviorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_peakSweepEndBehaviorObjectItem, updateFrequency, callerId);
      }

      public ValueItem GetPeakSweepCalculatedPeakValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
      {
         return GetValueItem(_peakSweepCalculatedPeakObjectItem, updateFrequency, callerId);
      }

      #endregion Interface IFunctionGeneratorBlockConfigurationMonitoring

      /// <summary>
      /// Uses the same function group as InitObjectItems. A lookup failure propagates there to be
      /// rolled back.
      /// </summary>
      private void InitPeakObjectItems(DeviceObjectItemRepository objectItemRepository)
      {
         // Same function group as InitObjectItems and InitFrequencySweepObjectItems.
         EFunctionsGroups functionGroup = EFunctionsGroups.FunctionGroup1;

         // Peak sweep
         _enablePeakSweepObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_EnablePeakSweep);

         _startPeakValueObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepPeak0);

         _endPeakValueObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepPeak1);

         _peakSweepTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepTime);

         _numberOfPeakSweepPointsObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSteps);

         _peakSweepPointDwellTimeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepStepDwellTime);

         _peakSweepSweepModeObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepMode);

         _peakSweepEndBehaviorObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakSweepEndBehavior);

         _peakSweepCalculatedPeakObjectItem = objectItemRepository.GetDeviceObjectItem(
            DeviceType, functionGroup,
            EFunctionObject.FunctionGeneratorObject_Basic_PeakFinally);
      }

      /// <summary>
      /// Called only from ResetObjectItems in this class; it nulls the same fields
      /// InitPeakObjectItems sets.
      /// </summary>
      private void ResetPeakSweepObjectItems()
      {
         _enablePeakSweepObjectItem = null;
         _startPeakValueObjectItem = null;
         _endPeakValueObjectItem = null;
         _peakSweepTimeObjectItem = null;
         _numberOfPeakSweepPointsObjectItem = null;
         _peakSweepPointDwellTimeObjectItem = null;
         _peakSweepSweepModeObjectItem = null;
         _peakSweepEndBehaviorObjectItem = null;
         _peakSweepCalculatedPeakObjectItem = null;
      }

      /// <summary>
      /// Writes 1 to enable the peak sweep and 0 to disable it.
      /// </summary>
      private bool EnablePeakSweep(bool enable, byte callerId)
      {
         // 1 enables and 0 disables; IsPeakSweepEnabled reads it back.
         UInt16 value = (UInt16)(enable ? 1 : 0);
         WriteValue(_enablePeakSweepObjectItem, value, callerId);
         return true;
      }

      #endregion Peak Sweep
   }
}
