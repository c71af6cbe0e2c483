/*
 * Reads and writes the reverse polarity protection settings of the local device: an on/off switch,
 * an installation status and a mixed mode maximum voltage. Construction resolves three device
 * object items from the shared DeviceObjectItemRepository for this device type. Every getter and
 * setter then goes through the inherited ReadValue, WriteValue or GetValueItem with one of those
 * items. If any lookup fails, all three items are set back to null together, so they end up either
 * all resolved or all cleared.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using D_Family = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public sealed class SystemReversePolarityProtection : DataMonitoring, ISystemReversePolarityProtection
    {

        /// <summary>
        /// Constructor
        /// </summary>
        private SystemReversePolarityProtection(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
                          G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Construction goes on whatever InitObjectItems returns; after a failed lookup the
            // three items are left null.
            InitObjectItems();
        }

        /// <summary>
        /// Always targets the local device and board ids of TopCon5Io, with the device type taken
        /// from topConIo, which is read before the base constructor runs.
        /// </summary>
        public SystemReversePolarityProtection(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
          : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        public bool EnableReversePolarityProtection(byte callerId)
        {
            return EnableReversPolarityProtection(true, callerId);
        }


        public bool DisableReversePolarityProtection(byte callerId)
        {
            return EnableReversPolarityProtection(false, callerId);
        }

        public bool IsReversePolarityProtectionEnabled(byte callerId)
        {
            // Starts at 0, so if the read leaves value untouched the switch reports disabled; any
            // nonzero value counts as enabled, e.g. 1 and 2 both give true.
            ushort value = 0;
            ReadValue(_rppEnableObjectItem, ref value, callerId);
            return value > 0;
        }

        public ReversePolarityInstallationStatus GetInstallationStatus(byte callerId)
        {
            // Unknown is both the starting value and the fallback passed to EnumParser.ParseEnum,
            // so a value the read leaves untouched still holds Unknown's number before parsing.
            ushort value = (ushort)ReversePolarityInstallationStatus.Unknown;
            ReadValue(_installationStatusObjectItem, ref value, callerId);
            return EnumParser.ParseEnum(value, ReversePolarityInstallationStatus.Unknown);
        }

        public float GetMixedModeMaximumVoltage(byte callerId)
        {
            float voltage = default(float);
            ReadValue(_mixedModeMaximumVoltageObjectItem, ref voltage, callerId);
            return voltage;
        }

        /// <summary>
        /// Returns true regardless of what WriteValue does; a failure reaches the caller only as an
        /// exception thrown by WriteValue.
        /// </summary>
        public bool SetMixedModeMaximumVoltage(float voltage, byte callerId)
        {
            WriteValue(_mixedModeMaximumVoltageObjectItem, voltage, callerId);
            return true;
        }

        public override bool InitObjectItems()
        {
            var functionsGroup = DeviceObjectItemMapping.EFunctionsGroups.SYSTEM;
            var deviceObjectItemRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

            // Only ArgumentException and ValueItemException from the lookups are caught; any other
            // exception propagates out of InitObjectItems and so out of the constructor.
            Exception exception = null;
            try
            {
                _rppEnableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.REVERSE_POLARITY_PROTECTION_ENABLE);
                _installationStatusObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.REVERSE_POLARITY_PROTECTION_INSTALLATION_STATUS);
                _mixedModeMaximumVoltageObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.REVERSE_POLARITY_PROTECTION_MIXED_MODE_MAXIMUM_VOLTAGE);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // Clears all three items, including any resolved before the failing lookup; e.g.
                // if the status lookup fails, the already resolved enable item is nulled too.
                this.ResetObjectItems();
                return false;
            }
            else
            {
                return true;
            }
        }

        public ValueItem GetReversePolarityProtectionEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_rppEnableObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetInstallationStatusValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_installationStatusObjectItem, updateFrequency, callerId);
        }
        public override void ResetObjectItems()
        {
            _rppEnableObjectItem = null;
            _installationStatusObjectItem = null;
            _mixedModeMaximumVoltageObjectItem = null;
        }
        #region helper

        private bool EnableReversPolarityProtection(bool enable, byte callerId)
        {
            // Writes 1 to enable and 0 to disable, which matches the nonzero test in
            // IsReversePolarityProtectionEnabled.
            ushort value = enable ? (ushort)1 : (ushort)0;
            WriteValue(_rppEnableObjectItem, value, callerId);

            return true;
        }

        #endregion
        #region private members

        /// <summary>
        /// Resolved together by InitObjectItems and cleared together by ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _rppEnableObjectItem = null;
        private IDeviceObjectItem _installationStatusObjectItem = null;
        private IDeviceObjectItem _mixedModeMaximumVoltageObjectItem = null;

        #endregion
    }
}
