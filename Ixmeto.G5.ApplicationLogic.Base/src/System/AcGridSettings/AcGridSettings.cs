/*
 * Reads and writes one set of AC grid limit settings on the local device through sixteen device
 * object items: a nominal value, a standard code, which limits are available, two lower/upper
 * limit pairs each with a delay and a notification option, and a validity flag. A concrete
 * subclass picks the functions group by overriding InitObjectItems, which resolves every item from
 * the repository for the device type. The base constructor does not resolve them, so the subclass
 * must call InitObjectItems itself, as AcGridVoltageSettings does, because each accessor passes
 * these fields to ReadValue, WriteValue or GetValueItem. Enum-valued settings travel as 16-bit
 * codes and are mapped with EnumParser.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// TStandard is the enum of standards for the concrete setting kind; its values go to the
    /// device as ushort codes, so members must fit 0..65535 for SetStandard to succeed.
    /// </summary>
    public abstract class AcGridSettings<TStandard> : DataMonitoring, IAcGridSettings<TStandard>, IAcGridSettingsMonitoring
        where TStandard : struct, Enum
    {
        /// <summary>
        /// Items shared by all accessors; a null item means InitObjectItems has not run yet or has
        /// failed.
        /// </summary>
        private IDeviceObjectItem _nominalValueObjectItem;
        private IDeviceObjectItem _standardObjectItem;
        private IDeviceObjectItem _availableLimitsObjectItem;

        /// <summary>
        /// Limit set 1; its lower notification item is bound to ACSource_Type1 and its upper one to
        /// ACSource_Type2.
        /// </summary>
        private IDeviceObjectItem _lowerLimit1ObjectItem;
        private IDeviceObjectItem _lowerLimit1DelayObjectItem;
        private IDeviceObjectItem _lowerLimit1NotificationTypeObjectItem;
        private IDeviceObjectItem _upperLimit1ObjectItem;
        private IDeviceObjectItem _upperLimit1DelayObjectItem;
        private IDeviceObjectItem _upperLimit1NotificationTypeObjectItem;

        /// <summary>
        /// Limit set 2 has the same layout as set 1, bound to the ACSource_*2 items and to
        /// ACSource_Type3 and ACSource_Type4.
        /// </summary>
        private IDeviceObjectItem _lowerLimit2ObjectItem;
        private IDeviceObjectItem _lowerLimit2DelayObjectItem;
        private IDeviceObjectItem _lowerLimit2NotificationTypeObjectItem;
        private IDeviceObjectItem _upperLimit2ObjectItem;
        private IDeviceObjectItem _upperLimit2DelayObjectItem;
        private IDeviceObjectItem _upperLimit2NotificationTypeObjectItem;

        /// <summary>
        /// Bound to ACSource_Fault_Setting and read by AreSettingsValid.
        /// </summary>
        private IDeviceObjectItem _settingsValidObjectItem;

        /// <summary>
        /// Re-declared abstract so each concrete class must choose its functions group, as
        /// AcGridVoltageSettings does by forwarding to the protected
        /// InitObjectItems(EFunctionsGroups) overload.
        /// </summary>
        public abstract override bool InitObjectItems();

        /// <summary>
        /// Binds to the local device and board with the device type reported by topConIo; the
        /// object items stay null here until the subclass calls InitObjectItems.
        /// </summary>
        public AcGridSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        public float GetNominalValue(byte callerId)
        {
            // Seeded with 0 and filled by ReadValue through the ref; the matching setter writes
            // the same item with WriteValue.
            float nominalValue = 0f;
            ReadValue(_nominalValueObjectItem, ref nominalValue, callerId);

            return nominalValue;
        }

        public void SetNominalValue(float nominalValue, byte callerId)
        {
            WriteValue(_nominalValueObjectItem, nominalValue, callerId);
        }

        public TStandard GetStandard(byte callerId)
        {
            // default(TStandard) is the enum's zero value, so Convert.ToUInt16 gives 0 and the
            // local is typed ushort, which makes the standard travel as a 16-bit unsigned code.
            var standard = Convert.ToUInt16(default(TStandard));
            ReadValue(_standardObjectItem, ref standard, callerId);

            // The raw code is mapped back with EnumParser.ParseEnum, which is also handed
            // default(TStandard), the enum's zero value, as its second argument.
            return EnumParser.ParseEnum(standard, default(TStandard));
        }

        public LimitAvailability GetAvailableLimits(byte callerId)
        {
            // Seeded with 1 before the read; the code read is mapped with EnumParser.ParseEnum,
            // which also receives LimitAvailability.Limit1 as its second argument.
            ushort availableLimits = 1;
            ReadValue(_availableLimitsObjectItem, ref availableLimits, callerId);

            return EnumParser.ParseEnum(availableLimits, LimitAvailability.Limit1);
        }

        public void SetStandard(TStandard standard, byte callerId)
        {
            // Convert.ToUInt16 converts the enum's underlying value with overflow checking: a
            // member below 0 or above 65535 throws OverflowException and nothing is written.
            WriteValue(_standardObjectItem, Convert.ToUInt16(standard), callerId);
        }

        public float GetLowerLimit1(byte callerId)
        {
            float limit = 0f;
            ReadValue(_lowerLimit1ObjectItem, ref limit, callerId);

            return limit;
        }

        public void SetLowerLimit1(float limit, byte callerId)
        {
            WriteValue(_lowerLimit1ObjectItem, limit, callerId);
        }

        /// <summary>
        /// Reads the delay item of lower limit 1; SetLowerLimitDelay1 writes the same item.
        /// </summary>
        public float GetLowerLimit1Delay(byte callerId)
        {
            float delay = 0f;
            ReadValue(_lowerLimit1DelayObjectItem, ref delay, callerId);

            return delay;
        }

        public void SetLowerLimitDelay1(float delay, byte callerId)
        {
            WriteValue(_lowerLimit1DelayObjectItem, delay, callerId);
        }

        public LimitNotificationOption GetLowerLimit1NotificationOption(byte callerId)
        {
            // Seeded with 1 and mapped with EnumParser.ParseEnum, which also receives
            // LimitNotificationOption.Error; the other three notification getters follow this
            // pattern on their own items.
            ushort notificationOption = 1;
            ReadValue(_lowerLimit1NotificationTypeObjectItem, ref notificationOption, callerId);

            return EnumParser.ParseEnum(notificationOption, LimitNotificationOption.Error);
        }

        public void SetLowerLimit1NotificationOption(LimitNotificationOption notificationOption, byte callerId)
        {
            // The cast to ushort is unchecked in the default context, so only the low 16 bits of
            // the enum value reach the device.
            WriteValue(_lowerLimit1NotificationTypeObjectItem, (ushort)notificationOption, callerId);
        }

        /// <summary>
        /// Upper limit 1, its delay and its notification option use the same read/write pattern as
        /// lower limit 1 on their own items.
        /// </summary>
        public float GetUpperLimit1(byte callerId)
        {
            float limit = 0f;
            ReadValue(_upperLimit1ObjectItem, ref limit, callerId);

            return limit;
        }

        public void SetUpperLimit1(float limit, byte callerId)
        {
            WriteValue(_upperLimit1ObjectItem, limit, callerId);
        }

        public float GetUpperLimit1Delay(byte callerId)
        {
            float delay = 0f;
            ReadValue(_upperLimit1DelayObjectItem, ref delay, callerId);

            return delay;
        }

        public void SetUpperLimit1Delay1(float delay, byte callerId)
        {
            WriteValue(_upperLimit1DelayObjectItem, delay, callerId);
        }

        public LimitNotificationOption GetUpperLimit1NotificationOption(byte callerId)
        {
            ushort notificationOption = 1;
            ReadValue(_upperLimit1NotificationTypeObjectItem, ref notificationOption, callerId);

            return EnumParser.ParseEnum(notificationOption, LimitNotificationOption.Error);
        }

        public void SetUpperLimit1NotificationOption(LimitNotificationOption notificationOption, byte callerId)
        {
            WriteValue(_upperLimit1NotificationTypeObjectItem, (ushort)notificationOption, callerId);
        }

        /// <summary>
        /// Limit set 2 repeats the set 1 accessors against the set 2 items.
        /// </summary>
        public float GetLowerLimit2(byte callerId)
        {
            float limit = 0f;
            ReadValue(_lowerLimit2ObjectItem, ref limit, callerId);

            return limit;
        }

        public void SetLowerLimit2(float limit, byte callerId)
        {
            WriteValue(_lowerLimit2ObjectItem, limit, callerId);
        }

        public float GetLowerLimit2Delay(byte callerId)
        {
            float delay = 0f;
            ReadValue(_lowerLimit2DelayObjectItem, ref delay, callerId);

            return delay;
        }

        public void SetLowerLimit2Delay1(float delay, byte callerId)
        {
            WriteValue(_lowerLimit2DelayObjectItem, delay, callerId);
        }

        public LimitNotificationOption GetLowerLimit2NotificationOption(byte callerId)
        {
            ushort notificationOption = 1;
            ReadValue(_lowerLimit2NotificationTypeObjectItem, ref notificationOption, callerId);

            return EnumParser.ParseEnum(notificationOption, LimitNotificationOption.Error);
        }

        public void SetLowerLimit2NotificationOption(LimitNotificationOption notificationOption, byte callerId)
        {
            WriteValue(_lowerLimit2NotificationTypeObjectItem, (ushort)notificationOption, callerId);
        }

        public float GetUpperLimit2(byte callerId)
        {
            float limit = 0f;
            ReadValue(_upperLimit2ObjectItem, ref limit, callerId);

            return limit;
        }

        public void SetUpperLimit2(float limit, byte callerId)
        {
            WriteValue(_upperLimit2ObjectItem, limit, callerId);
        }

        public float GetUpperLimit2Delay(byte callerId)
        {
            float delay = 0f;
            ReadValue(_upperLimit2DelayObjectItem, ref delay, callerId);

            return delay;
        }

        public void SetUpperLimit2Delay1(float delay, byte callerId)
        {
            WriteValue(_upperLimit2DelayObjectItem, delay, callerId);
        }

        public LimitNotificationOption GetUpperLimit2NotificationOption(byte callerId)
        {
            ushort notificationOption = 1;
            ReadValue(_upperLimit2NotificationTypeObjectItem, ref notificationOption, callerId);

            return EnumParser.ParseEnum(notificationOption, LimitNotificationOption.Error);
        }

        public void SetUpperLimit2NotificationOption(LimitNotificationOption notificationOption, byte callerId)
        {
            WriteValue(_upperLimit2NotificationTypeObjectItem, (ushort)notificationOption, callerId);
        }

        public bool AreSettingsValid(byte callerId)
        {
            // Seeded with 0 before the read.
            ushort valid = 0;
            ReadValue(_settingsValidObjectItem, ref valid, callerId);

            // Any nonzero code counts as valid: 0 gives false, while 1 or 2 both give true.
            return valid > 0;
        }

        /// <summary>
        /// Each ...ValueItem method hands the same object item its getter reads to the base
        /// GetValueItem with the caller's update frequency, returning a ValueItem rather than a
        /// single value.
        /// </summary>
        public ValueItem GetNominalValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_nominalValueObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStandardValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_standardObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetAvailableLimitsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_availableLimitsObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit1ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit1ObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit1DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit1DelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit1NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit1NotificationTypeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit1ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit1ObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit1DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit1DelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit1NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit1NotificationTypeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit2ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit2ObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit2DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit2DelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLowerLimit2NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_lowerLimit2NotificationTypeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit2ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit2ObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit2DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit2DelayObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetUpperLimit2NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_upperLimit2NotificationTypeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSettingsValidValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_settingsValidObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Clears all sixteen items; InitObjectItems calls this before resolving and again on
        /// failure.
        /// </summary>
        public override void ResetObjectItems()
        {
            _nominalValueObjectItem = null;
            _standardObjectItem = null;
            _availableLimitsObjectItem = null;

            _lowerLimit1ObjectItem = null;
            _lowerLimit1DelayObjectItem = null;
            _lowerLimit1NotificationTypeObjectItem = null;
            _upperLimit1ObjectItem = null;
            _upperLimit1DelayObjectItem = null;
            _upperLimit1NotificationTypeObjectItem = null;

            _lowerLimit2ObjectItem = null;
            _lowerLimit2DelayObjectItem = null;
            _lowerLimit2NotificationTypeObjectItem = null;
            _upperLimit2ObjectItem = null;
            _upperLimit2DelayObjectItem = null;
            _upperLimit2NotificationTypeObjectItem = null;

            _settingsValidObjectItem = null;
        }

        /// <summary>
        /// Resolves all sixteen items for DeviceType within the given group and returns true, or
        /// returns false with every item null when the repository throws ArgumentException or
        /// ValueItemException; other exceptions are not caught here.
        /// </summary>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            Exception exception = null;

            try
            {
                // Reset first so no item from an earlier call, possibly for another group,
                // survives into this one.
                ResetObjectItems();

                _nominalValueObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Nominal_Value);
                _standardObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_ValueStandard);
                _availableLimitsObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_AvailableLimits);

                _lowerLimit1ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Lower_Limit1);
                _lowerLimit1DelayObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Lower_Limit_Delay1);
                // Notification items are numbered across both sets: Type1 lower 1, Type2 upper 1,
                // Type3 lower 2, Type4 upper 2.
                _lowerLimit1NotificationTypeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Type1);
                _upperLimit1ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Upper_Limit1);
                _upperLimit1DelayObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Upper_Limit_Delay1);
                _upperLimit1NotificationTypeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Type2);

                _lowerLimit2ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Lower_Limit2);
                _lowerLimit2DelayObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Lower_Limit_Delay2);
                _lowerLimit2NotificationTypeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Type3);
                _upperLimit2ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Upper_Limit2);
                _upperLimit2DelayObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Upper_Limit_Delay2);
                _upperLimit2NotificationTypeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Type4);

                _settingsValidObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ACSource_Fault_Setting);
            }
            catch (ArgumentException exc)
            {
                // Both caught exception types are only recorded here; the reset and the false
                // result happen once below.
                exception = exc;
            }
            catch (ValueItemException exc)
            {
                exception = exc;
            }

            if (exception != null)
            {
                // failed to initialize objects -> reset objects
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lets subclasses turn a raw 16-bit code, such as one seen through GetStandardValueItem,
        /// into their own standard enum via EnumParser.ToEnum.
        /// </summary>
        protected static TEnum ConvertToAcGridStandard<TEnum>(ushort value) where TEnum : struct, Enum
        {
            return EnumParser.ToEnum<TEnum>(value);
        }

        /// <summary>
        /// Same conversion for codes of the four notification-option items.
        /// </summary>
        public static LimitNotificationOption ConvertToLimitNotificationOption(ushort value)
        {
            return EnumParser.ToEnum<LimitNotificationOption>(value);
        }
    }
}
