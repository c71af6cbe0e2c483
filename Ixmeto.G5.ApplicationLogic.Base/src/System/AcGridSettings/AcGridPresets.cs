using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <inheritdoc cref="IAcGridPresets{T}" />
    public abstract class AcGridPresets<TStandard> : DataExchange, IAcGridPresets<TStandard>
        where TStandard : struct, Enum      
    {
        #region DeviceObjectItems

        /// <summary>
        /// The first preset object item
        /// </summary>
        private IDeviceObjectItem _firstPresetObjectItem;
        /// <summary>
        /// The next preset object item
        /// </summary>
        private IDeviceObjectItem _nextPresetObjectItem;
        /// <summary>
        /// The preset identifier object item
        /// </summary>
        private IDeviceObjectItem _presetIdObjectItem;
        /// <summary>
        /// The nominal value object item
        /// </summary>
        private IDeviceObjectItem _nominalValueObjectItem;
        /// <summary>
        /// The standard object item
        /// </summary>
        private IDeviceObjectItem _standardObjectItem;
        /// <summary>
        /// The available limits object item
        /// </summary>
        private IDeviceObjectItem _availableLimitsObjectItem;
        /// <summary>
        /// The lower limit1 minimum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1MinimumObjectItem;
        /// <summary>
        /// The lower limit1 default object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1DefaultObjectItem;
        /// <summary>
        /// The lower limit1 maximum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1MaximumObjectItem;
        /// <summary>
        /// The lower limit1 delay minimum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1DelayMinimumObjectItem;
        /// <summary>
        /// The lower limit1 delay default object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1DelayDefaultObjectItem;
        /// <summary>
        /// The lower limit1 delay maximum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1DelayMaximumObjectItem;
        /// <summary>
        /// The lower limit1 notification type object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit1NotificationTypeObjectItem;
        /// <summary>
        /// The upper limit1 minimum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1MinimumObjectItem;
        /// <summary>
        /// The upper limit1 default object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1DefaultObjectItem;
        /// <summary>
        /// The upper limit1 maximum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1MaximumObjectItem;
        /// <summary>
        /// The upper limit1 delay minimum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1DelayMinimumObjectItem;
        /// <summary>
        /// The upper limit1 delay default object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1DelayDefaultObjectItem;
        /// <summary>
        /// The upper limit1 delay maximum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1DelayMaximumObjectItem;
        /// <summary>
        /// The upper limit1 notification type object item
        /// </summary>
        private IDeviceObjectItem _upperLimit1NotificationTypeObjectItem;
        /// <summary>
        /// The lower limit2 minimum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2MinimumObjectItem;
        /// <summary>
        /// The lower limit2 default object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2DefaultObjectItem;
        /// <summary>
        /// The lower limit2 maximum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2MaximumObjectItem;
        /// <summary>
        /// The lower limit2 delay minimum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2DelayMinimumObjectItem;
        /// <summary>
        /// The lower limit2 delay default object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2DelayDefaultObjectItem;
        /// <summary>
        /// The lower limit2 delay maximum object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2DelayMaximumObjectItem;
        /// <summary>
        /// The lower limit2 notification type object item
        /// </summary>
        private IDeviceObjectItem _lowerLimit2NotificationTypeObjectItem;
        /// <summary>
        /// The upper limit2 minimum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2MinimumObjectItem;
        /// <summary>
        /// The upper limit2 default object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2DefaultObjectItem;
        /// <summary>
        /// The upper limit2 maximum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2MaximumObjectItem;
        /// <summary>
        /// The upper limit2 delay minimum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2DelayMinimumObjectItem;
        /// <summary>
        /// The upper limit2 delay default object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2DelayDefaultObjectItem;
        /// <summary>
        /// The upper limit2 delay maximum object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2DelayMaximumObjectItem;
        /// <summary>
        /// The upper limit2 notification type object item
        /// </summary>
        private IDeviceObjectItem _upperLimit2NotificationTypeObjectItem;

        #endregion

        /// <inheritdoc />
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Initializes a new instance of the <see cref="AcGridPresets{T}" /> class.
        /// </summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The topcon5 io.</param>
        /// <param name="deviceType">Device type of device the functions object belongs to.</param>
        /// <param name="deviceId">Device id of the device the functions object belongs to.</param>
        /// <param name="boardId">Board id of the device the functions object belongs to.</param>
        private AcGridPresets(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcGridPresets{T}" /> class.
        /// </summary>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The topcon5 io.</param>
        public AcGridPresets(IValueItemHelper valueItemHelper, ITopConIo topConIo)
            : this(valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        /// <inheritdoc />
        public IList<IAcGridTolerance<TStandard>> GetPresets(CancellationToken cancellationToken, byte callerId)
        {
            // The presets are read one at a time through a cursor that the device holds. The first
            // read starts the walk and each later read moves it on, so the order GetFirstPreset,
            // then GetNextPreset, must stay as it is.
            var presets = new List<IAcGridTolerance<TStandard>>();
            var preset = GetFirstPreset(callerId);
            // Cancellation is checked only between presets. A preset already read when
            // cancellation arrives is dropped rather than added, and the presets gathered so far
            // are returned without an exception.
            while (preset != null && !cancellationToken.IsCancellationRequested)
            {
                // Each preset is added only after all its fields have been read. The next cursor
                // read happens after this, so the fields read for this preset belong to the
                // current entry.
                presets.Add(preset);
                preset = GetNextPreset(callerId);
            }

            // The list is empty when the device reports no first preset (id -1) or when
            // cancellation was already requested after the first read.
            return presets;
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // Every field is set back to null so that a partly failed lookup in InitObjectItems
            // leaves no item from an earlier device type or function group behind.
            _firstPresetObjectItem = null;
            _nextPresetObjectItem = null;
            _presetIdObjectItem = null;
            _nominalValueObjectItem = null;
            _standardObjectItem = null;
            _availableLimitsObjectItem = null;
            _lowerLimit1MinimumObjectItem = null;
            _lowerLimit1DefaultObjectItem = null;
            _lowerLimit1MaximumObjectItem = null;
            _lowerLimit1DelayMinimumObjectItem = null;
            _lowerLimit1DelayDefaultObjectItem = null;
            _lowerLimit1DelayMaximumObjectItem = null;
            _lowerLimit1NotificationTypeObjectItem = null;
            _upperLimit1MinimumObjectItem = null;
            _upperLimit1DefaultObjectItem = null;
            _upperLimit1MaximumObjectItem = null;
            _upperLimit1DelayMinimumObjectItem = null;
            _upperLimit1DelayDefaultObjectItem = null;
            _upperLimit1DelayMaximumObjectItem = null;
            _upperLimit1NotificationTypeObjectItem = null;
            _lowerLimit2MinimumObjectItem = null;
            _lowerLimit2DefaultObjectItem = null;
            _lowerLimit2MaximumObjectItem = null;
            _lowerLimit2DelayMinimumObjectItem = null;
            _lowerLimit2DelayDefaultObjectItem = null;
            _lowerLimit2DelayMaximumObjectItem = null;
            _lowerLimit2NotificationTypeObjectItem = null;
            _upperLimit2MinimumObjectItem = null;
            _upperLimit2DefaultObjectItem = null;
            _upperLimit2MaximumObjectItem = null;
            _upperLimit2DelayMinimumObjectItem = null;
            _upperLimit2DelayDefaultObjectItem = null;
            _upperLimit2DelayMaximumObjectItem = null;
            _upperLimit2NotificationTypeObjectItem = null;
        }

        /// <summary>
        /// Initializes all object items
        /// </summary>
        /// <param name="functionsGroup">The function group.</param>
        /// <returns>
        /// False if not all objects types could be found; otherwise true.
        /// </returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // All lookups use DeviceType together with the function group given by the derived
            // class, so the same class serves every group that defines these function objects.
            var repository = DeviceObjectItemRepository.Instance;

            Exception lastException = null;

            try
            {
                // The items are cleared before the lookups so that no item from an earlier call
                // survives when a later lookup throws.
                ResetObjectItems();

                // These two items are the cursor controls. Reading them yields a preset id and
                // selects that preset for the item reads that follow.
                _firstPresetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsFirst);
                _nextPresetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsNext);
                _presetIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsId);
                _nominalValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsNomVal);
                _standardObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsStandard);
                _availableLimitsObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsAvailLimits);
                // Each limit has seven items: the value minimum, default and maximum, the delay
                // minimum, default and maximum, and the notification type. There are two limit
                // sets, each with a lower and an upper limit.
                _lowerLimit1MinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1Min);
                _lowerLimit1DefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1Default);
                _lowerLimit1MaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1Max);
                _lowerLimit1DelayMinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1DelayMin);
                _lowerLimit1DelayDefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1DelayDef);
                _lowerLimit1DelayMaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1DelayMax);
                _lowerLimit1NotificationTypeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim1NotifyType);
                _upperLimit1MinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1Min);
                _upperLimit1DefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1Default);
                _upperLimit1MaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1Max);
                _upperLimit1DelayMinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1DelayMin);
                _upperLimit1DelayDefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1DelayDef);
                _upperLimit1DelayMaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1DelayMax);
                _upperLimit1NotificationTypeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim1NotifyType);
                _lowerLimit2MinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2Min);
                _lowerLimit2DefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2Default);
                _lowerLimit2MaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2Max);
                _lowerLimit2DelayMinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2DelayMin);
                _lowerLimit2DelayDefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2DelayDef);
                _lowerLimit2DelayMaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2DelayMax);
                _lowerLimit2NotificationTypeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsLowerLim2NotifyType);
                _upperLimit2MinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2Min);
                _upperLimit2DefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2Default);
                _upperLimit2MaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2Max);
                _upperLimit2DelayMinimumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2DelayMin);
                _upperLimit2DelayDefaultObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2DelayDef);
                _upperLimit2DelayMaximumObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2DelayMax);
                _upperLimit2NotificationTypeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.AcGridPresetsUpperLim2NotifyType);
            }
            catch (ArgumentException exception)
            {
                // Only ArgumentException and ValueItemException are turned into a false result.
                // Any other exception leaves this method and still leaves the items cleared up to
                // the failing lookup.
                lastException = exception;
            }
            catch (ValueItemException exception)
            {
                lastException = exception;
            }

            if (lastException != null)
            {
                // The items are reset again so the object is either fully set up or holds no items
                // at all, never a mix.
                ResetObjectItems();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Gets the first tolerance preset stored in the device.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The first tolerance preset.
        /// </returns>
        protected IAcGridTolerance<TStandard> GetFirstPreset(byte callerId)
        {
            // -1 is the end marker. It is also the value left in place if the read does not change
            // the variable, in which case the walk stops.
            short presetId = -1;
            ReadValue(_firstPresetObjectItem, ref presetId, callerId);

            // A return value of null ends the loop in GetPresets.
            if (presetId == -1)
            {
                return null;
            }

            // The preset id is used only as a presence check. The tolerance items are read for
            // whichever preset the cursor read has selected.
            return GetTolerance(callerId);
        }

        /// <summary>
        /// Gets the next tolerance preset stored in the device.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The next tolerance preset.
        /// </returns>
        protected IAcGridTolerance<TStandard> GetNextPreset(byte callerId)
        {
            // Works the same way as GetFirstPreset, but on the item that moves the device cursor
            // one entry on. -1 means that no more presets follow.
            short presetId = -1;
            ReadValue(_nextPresetObjectItem, ref presetId, callerId);

            if (presetId == -1)
            {
                return null;
            }

            return GetTolerance(callerId);
        }

        /// <summary>
        /// Gets the tolerance of the current preset.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The tolerance of the current preset.
        /// </returns>
        protected IAcGridTolerance<TStandard> GetTolerance(byte callerId)
        {
            // All reads below refer to the preset last selected by a first or next read. They must
            // run before the cursor moves on again.
            var nominalValue = GetNominalValue(callerId);
            var standard = GetStandard(callerId);
            // The availability value is treated as flags. Both limit sets can be present, or only
            // one of them.
            var availableLimits = GetAvailableLimits(callerId);

            // This stays null when the device does not report Limit1, so consumers have to handle
            // a tolerance without primary limits.
            IAcGridToleranceLimits limits = null;
            // The items of a limit set are read only when its flag is set, which avoids reading
            // limit data the preset does not provide.
            if (availableLimits.HasFlag(LimitAvailability.Limit1))
            {
                var lowerToleranceLimit = GetLowerToleranceLimit1(callerId);
                var upperToleranceLimit = GetUpperToleranceLimit1(callerId);
                limits = new AcGridToleranceLimits(lowerToleranceLimit, upperToleranceLimit);
            }

            // This holds the second limit set. It stays null unless the Limit2 flag is set.
            IAcGridToleranceLimits extra = null;
            if (availableLimits.HasFlag(LimitAvailability.Limit2))
            {
                var lowerToleranceLimit = GetLowerToleranceLimit2(callerId);
                var upperToleranceLimit = GetUpperToleranceLimit2(callerId);
                extra = new AcGridToleranceLimits(lowerToleranceLimit, upperToleranceLimit);
            }
          
            // The nominal value and the standard are always read. Only the two limit sets depend
            // on the availability flags.
            return new AcGridTolerance<TStandard>(nominalValue, standard, limits, extra);
        }

        /// <summary>
        /// Gets the lower tolerance limit1.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The lower limit.
        /// </returns>
        protected IAcGridLimit GetLowerToleranceLimit1(byte callerId)
        {
            // The value limit is built as a range from minimum to maximum with a separate default,
            // for example min 47.5, max 49.8, default 49.0. The order in which minimum and maximum
            // are passed to Range must not be swapped.
            var minimumValue = GetLowerLimit1Minimum(callerId);
            var maximumValue = GetLowerLimit1Maximum(callerId);
            var defaultValue = GetLowerLimit1Default(callerId);
            var valuelimit = new Limit(new Range<float>(minimumValue, maximumValue), defaultValue);

            // The delay limit follows the same pattern as the value limit: a range from minimum to
            // maximum delay, plus a default delay.
            var minimumDelay = GetLowerLimit1DelayMinimum(callerId);
            var maximumDelay = GetLowerLimit1DelayMaximum(callerId);
            var defaultDelay = GetLowerLimit1DelayDefault(callerId);
            var delayLimit = new Limit(new Range<float>(minimumDelay, maximumDelay), defaultDelay);

            // The notification option is read last and falls back to Error when the value is not
            // recognised.
            var notificationOption = GetLowerLimit1NotificationOption(callerId);

            return new AcGridLimit(valuelimit, delayLimit, notificationOption);
        }

        /// <summary>
        /// Gets the upper tolerance limit1.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The upper limit.
        /// </returns>
        protected IAcGridLimit GetUpperToleranceLimit1(byte callerId)
        {
            // This is the same construction as the lower limit 1, but it reads the upper limit 1
            // items.
            var minimumValue = GetUpperLimit1Minimum(callerId);
            var maximumValue = GetUpperLimit1Maximum(callerId);
            var defaultValue = GetUpperLimit1Default(callerId);
            var valueLimit = new Limit(new Range<float>(minimumValue, maximumValue), defaultValue);

            var minimumDelay = GetUpperLimit1DelayMinimum(callerId);
            var maximumDelay = GetUpperLimit1DelayMaximum(callerId);
            var defaultDelay = GetUpperLimit1DelayDefault(callerId);
            var delayLimit = new Limit(new Range<float>(minimumDelay, maximumDelay), defaultDelay);

            var notificationOption = GetUpperLimit1NotificationOption(callerId);
           
            return new AcGridLimit(valueLimit, delayLimit, notificationOption);
        }

        /// <summary>
        /// Gets the lower tolerance limit2.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The lower limit.
        /// </returns>
        protected IAcGridLimit GetLowerToleranceLimit2(byte callerId)
        {
            // This is the same construction as the lower limit 1, but it reads the limit 2 items.
            var minimumValue = GetLowerLimit2Minimum(callerId);
            var maximumValue = GetLowerLimit2Maximum(callerId);
            var defaultValue = GetLowerLimit2Default(callerId);
            var valuelimit = new Limit(new Range<float>(minimumValue, maximumValue), defaultValue);

            var minimumDelay = GetLowerLimit2DelayMinimum(callerId);
            var maximumDelay = GetLowerLimit2DelayMaximum(callerId);
            var defaultDelay = GetLowerLimit2DelayDefault(callerId);
            var delayLimit = new Limit(new Range<float>(minimumDelay, maximumDelay), defaultDelay);

            var notificationOption = GetLowerLimit2NotificationOption(callerId);

            return new AcGridLimit(valuelimit, delayLimit, notificationOption);
        }

        /// <summary>
        /// Gets the upper tolerance limit2.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The upper limit.
        /// </returns>
        protected IAcGridLimit GetUpperToleranceLimit2(byte callerId)
        {
            // This is the same construction as the upper limit 1, but it reads the limit 2 items.
            var minimumValue = GetUpperLimit2Minimum(callerId);
            var maximumValue = GetUpperLimit2Maximum(callerId);
            var defaultValue = GetUpperLimit2Default(callerId);
            var valueLimit = new Limit(new Range<float>(minimumValue, maximumValue), defaultValue);

            var minimumDelay = GetUpperLimit2DelayMinimum(callerId);
            var maximumDelay = GetUpperLimit2DelayMaximum(callerId);
            var defaultDelay = GetUpperLimit2DelayDefault(callerId);
            var delayLimit = new Limit(new Range<float>(minimumDelay, maximumDelay), defaultDelay);

            var notificationOption = GetUpperLimit2NotificationOption(callerId);
            
            return new AcGridLimit(valueLimit, delayLimit, notificationOption);
        }

        /// <summary>
        /// Gets the tolerance preset identifier.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The preset identifier.
        /// </returns>
        private short GetPresetId(byte callerId)
        {
            // 0 is the value left in place when the read does not change the variable.
            short presetId = 0;
            ReadValue(_presetIdObjectItem, ref presetId, callerId);

            return presetId;
        }

        /// <summary>
        /// Gets the nominal value for the frequency tolerance limit in Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// nominal value.
        /// </returns>
        private float GetNominalValue(byte callerId)
        {
            // 0 is the value left in place when the read does not change the variable.
            float nominalValue = 0;
            ReadValue(_nominalValueObjectItem, ref nominalValue, callerId);

            return nominalValue;
        }

        /// <summary>
        /// Gets the standard.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The standard.
        /// </returns>
        private TStandard GetStandard(byte callerId)
        {
            // The variable is seeded with the numeric value of default(TStandard), so an unread
            // value maps back to that same enum member.
            ushort standard = Convert.ToUInt16(default(TStandard));
            ReadValue(_standardObjectItem, ref standard, callerId);

            // A raw value that does not match a TStandard member gives default(TStandard) as the
            // fallback.
            return EnumParser.ParseEnum(standard, default(TStandard));
        }

        /// <summary>
        /// Get available limits.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Available limits.
        /// </returns>
        private LimitAvailability GetAvailableLimits(byte callerId)
        {
            // The seed 1 and the fallback Limit1 both default to the presence of only the first
            // limit set.
            ushort limits = 1;
            ReadValue(_availableLimitsObjectItem, ref limits, callerId);

            // An unrecognised raw value gives Limit1. In that case the second limit set is ignored
            // and the first is read.
            return EnumParser.ParseEnum(limits, LimitAvailability.Limit1);
        }

        /// <summary>
        /// Gets the lower limit1 minimum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetLowerLimit1Minimum(byte callerId)
        {
            // Each limit getter seeds 0. That 0 remains the result when the read does not change
            // the variable.
            float value = 0;
            ReadValue(_lowerLimit1MinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 default Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetLowerLimit1Default(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit1DefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 maximum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetLowerLimit1Maximum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit1MaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 delay minimum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetLowerLimit1DelayMinimum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit1DelayMinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 delay default Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetLowerLimit1DelayDefault(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit1DelayDefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 delay maximum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetLowerLimit1DelayMaximum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit1DelayMaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit1 notification option.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The limit notification option.
        /// </returns>
        private LimitNotificationOption GetLowerLimit1NotificationOption(byte callerId)
        {
            // The seed 1 is the raw value used when the read leaves the variable unchanged. Values
            // that do not parse fall back to Error.
            ushort option = 1;
            ReadValue(_lowerLimit1NotificationTypeObjectItem, ref option, callerId);

            return EnumParser.ParseEnum(option, LimitNotificationOption.Error);
        }

        /// <summary>
        /// Gets the upper limit1 minimum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetUpperLimit1Minimum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1MinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 default Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetUpperLimit1Default(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1DefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 maximum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetUpperLimit1Maximum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1MaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 delay minimum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetUpperLimit1DelayMinimum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1DelayMinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 delay default Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetUpperLimit1DelayDefault(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1DelayDefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 delay maximum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetUpperLimit1DelayMaximum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit1DelayMaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit1 notification option.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The limit notification option.
        /// </returns>
        private LimitNotificationOption GetUpperLimit1NotificationOption(byte callerId)
        {
            // This uses the same seed and fallback as the lower limit 1 notification option.
            ushort option = 1;
            ReadValue(_upperLimit1NotificationTypeObjectItem, ref option, callerId);

            return EnumParser.ParseEnum(option, LimitNotificationOption.Error);
        }

        /// <summary>
        /// Gets the lower limit2 minimum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetLowerLimit2Minimum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2MinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 default Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetLowerLimit2Default(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2DefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 maximum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetLowerLimit2Maximum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2MaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 delay minimum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetLowerLimit2DelayMinimum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2DelayMinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 delay default Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetLowerLimit2DelayDefault(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2DelayDefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 delay maximum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetLowerLimit2DelayMaximum(byte callerId)
        {
            float value = 0;
            ReadValue(_lowerLimit2DelayMaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the lower limit2 notification option.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The limit notification option.
        /// </returns>
        private LimitNotificationOption GetLowerLimit2NotificationOption(byte callerId)
        {
            // This uses the same seed and fallback as the lower limit 1 notification option.
            ushort option = 1;
            ReadValue(_lowerLimit2NotificationTypeObjectItem, ref option, callerId);

            return EnumParser.ParseEnum(option, LimitNotificationOption.Error);
        }


        /// <summary>
        /// Gets the upper limit2 minimum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetUpperLimit2Minimum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2MinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 default Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetUpperLimit2Default(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2DefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 maximum Hz.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetUpperLimit2Maximum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2MaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 delay minimum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The minimum.
        /// </returns>
        private float GetUpperLimit2DelayMinimum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2DelayMinimumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 delay default Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The default value.
        /// </returns>
        private float GetUpperLimit2DelayDefault(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2DelayDefaultObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 delay maximum Sec.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The maximum.
        /// </returns>
        private float GetUpperLimit2DelayMaximum(byte callerId)
        {
            float value = 0;
            ReadValue(_upperLimit2DelayMaximumObjectItem, ref value, callerId);

            return value;
        }

        /// <summary>
        /// Gets the upper limit2 notification option.
        /// </summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// The limit notification option.
        /// </returns>
        private LimitNotificationOption GetUpperLimit2NotificationOption(byte callerId)
        {
            // This uses the same seed and fallback as the lower limit 1 notification option.
            ushort option = 1;
            ReadValue(_upperLimit2NotificationTypeObjectItem, ref option, callerId);

            return EnumParser.ParseEnum(option, LimitNotificationOption.Error);
        }
    }
}
