/*
 * Reads and writes the AC grid general settings of one device: the active, supported and preset AC
 * grid modes and the grid compatibility. Construction resolves four device object items from
 * DeviceObjectItemRepository for the device type. Each enum getter reads a UInt16 through the
 * inherited ReadValue and maps it to an enum, with Legacy as the fallback. The ValueItem getters
 * hand out monitored items for the same objects at a chosen update frequency. Only the preset mode
 * can be written.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings
{
    public class AcGridGeneral : DataMonitoring, IAcGridGeneral, IAcGridGeneralMonitoring
    {
        /// <summary>
        /// Resolved object items; all four are null until InitObjectItems succeeds, and again after
        /// a failed resolution or ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _acGridCompatibilityObjectItem;
        private IDeviceObjectItem _activeAcGridModeObjectItem;
        private IDeviceObjectItem _supportedAcGridModeObjectItem;
        private IDeviceObjectItem _presetAcGridModeObjectItem;

        /// <summary>
        /// Core constructor taking explicit device and board ids; it resolves the object items
        /// right away, and the bool result of InitObjectItems is not checked here.
        /// </summary>
        private AcGridGeneral(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, G5DeviceType deviceType, UInt16 deviceId, UInt16 boardId) : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// A device with no controller board, where GetControllerBoard returns null, falls back to
        /// TopCon5Io.LocalBoardId as the board id.
        /// </summary>
        public AcGridGeneral(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
            ITopConIo topConIo, IDevice device) :
            this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        public AcGridMode GetActiveAcGridMode(byte callerId)
        {
            // Starts at 0, so if ReadValue leaves it untouched, 0 is the value that gets mapped to
            // an enum.
            UInt16 retVal = 0;
            ReadValue(_activeAcGridModeObjectItem, ref retVal, callerId);

            // The raw UInt16 is widened to int and mapped to AcGridMode, with Legacy passed as the
            // fallback value; the other enum getters follow the same pattern.
            return EnumParser.ParseEnum((int) retVal, AcGridMode.Legacy);
        }

        public AcGridMode GetSupportedAcGridMode(byte callerId)
        {
            UInt16 retVal = 0;
            ReadValue( _supportedAcGridModeObjectItem, ref retVal, callerId);

            return EnumParser.ParseEnum((int)retVal, AcGridMode.Legacy);
        }

        /// <summary>
        /// Returns preset agc mode when non active.
        /// </summary>
        public AcGridMode GetPresetAcGridMode(byte callerId)
        {
            UInt16 retVal = 0;
            ReadValue( _presetAcGridModeObjectItem, ref retVal, callerId);

            return EnumParser.ParseEnum((int)retVal, AcGridMode.Legacy);
        }

        public void SetPresetAcGridMode(AcGridMode acGridMode, byte callerId)
        {
            // The enum is cast to its numeric value, so the device receives the same UInt16 that
            // GetPresetAcGridMode later maps back to an AcGridMode.
            WriteValue(_presetAcGridModeObjectItem, (UInt16)acGridMode, callerId);
        }

        public AcGridCompatibility GetAcGridCompatibility(byte callerId)
        {
            UInt16 retVal = 0;
            ReadValue(_acGridCompatibilityObjectItem, ref retVal, callerId);

            return EnumParser.ParseEnum((int) retVal, AcGridCompatibility.Legacy);
        }

        public ValueItem GetActiveAcGridModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
             return GetValueItem(_activeAcGridModeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Shares its name with the AcGridMode getter above but has a different parameter list;
        /// this overload returns the monitored value item, not the parsed mode.
        /// </summary>
        public ValueItem GetSupportedAcGridMode(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_supportedAcGridModeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetPresetAcGridModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_presetAcGridModeObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetAcGridCompatibilityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_acGridCompatibilityObjectItem, updateFrequency, callerId);
        }

        public static AcGridCompatibility ConvertToAcGridCompatibility(UInt16 value)
        {
            // Static helpers for callers that already hold a raw UInt16; they use
            // EnumParser.ToEnum rather than ParseEnum, again with Legacy as the fallback.
            return EnumParser.ToEnum((int)value, AcGridCompatibility.Legacy);
        }

        public static AcGridMode ConvertToAcGridMode(UInt16 value)
        {
            return EnumParser.ToEnum((int)value, AcGridMode.Legacy);
        }

        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.AcGridGeneral;
            
            Exception exceptionOccurred = null;

            try
            {
                // Fields are cleared before the lookups, so a later call to InitObjectItems starts
                // again from all-null fields.
                ResetObjectItems();

                _acGridCompatibilityObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.AcGridGeneralAcGridCompatibility);
                _activeAcGridModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.AcGridGeneralActiveAcGridMode);
                _supportedAcGridModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.AcGridGeneralSupportedAcGridMode);
                _presetAcGridModeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.AcGridGeneralPresetAcGridMode);
            }
            catch (ArgumentException argEx)
            {
                // Only ArgumentException and ValueItemException are caught and turned into a false
                // result; any other exception from a lookup propagates to the caller.
                exceptionOccurred = argEx;
            }
            catch (ValueItemException valueEx)
            {
                exceptionOccurred = valueEx;
            }

            if (exceptionOccurred != null)
            {
                // A lookup that throws midway leaves earlier fields assigned; clearing them here
                // means the instance never keeps a partial set of items.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            _acGridCompatibilityObjectItem = null;
            _activeAcGridModeObjectItem = null;
            _supportedAcGridModeObjectItem = null;
            _presetAcGridModeObjectItem = null;
        }
    }
}
