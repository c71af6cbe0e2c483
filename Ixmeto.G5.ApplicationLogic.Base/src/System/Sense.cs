/*
 * Exposes the sense settings and readings of the local board as typed calls over device object
 * items. InitObjectItems runs from the constructor. It looks up nine items for the Sense group in
 * the shared DeviceObjectItemRepository and stores them in fields. Every getter, setter and
 * value-item accessor then passes one of those fields, with the caller id, to the inherited
 * ReadValue, WriteValue or GetValueItem. Flags travel as ushort 1 or 0 and other settings as
 * float. ResetObjectItems clears the fields, and InitObjectItems calls it on entry and again when
 * a lookup fails with an ArgumentException or ValueItemException, so no partial set of items is
 * kept.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Implements the sense functionality.
    /// </summary>
    public sealed class Sense : DataMonitoring, ISense, ISenseMonitoring
    {
        /// <summary>
        /// Both constructors end here. The base constructor runs before this body, as C# requires,
        /// so whatever it sets up from the device type, device id and board id is in place before
        /// InitObjectItems reads DeviceType.
        /// </summary>
        private Sense(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The bool result is discarded. After a failed lookup the object is still constructed,
            // with every item field null.
            InitObjectItems();
        }

        /// <summary>
        /// Initialization via board only.
        /// </summary>
        public Sense(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #region Public methods

        /// <see cref="ISense.EnableVoltageSensing"/>
        public bool EnableVoltageSensing(byte callerId)
        {
            // Shares one write path with DisableVoltageSensing: the private overload turns true
            // into the ushort 1 written to the enable item.
            return EnableVoltageSensing(true, callerId);
        }

        /// <see cref="ISense.DisableVoltageSensing"/>
        public bool DisableVoltageSensing(byte callerId)
        {
            // Writes ushort 0 through the same private overload, so enabling and disabling touch
            // the same device object.
            return EnableVoltageSensing(false, callerId);
        }

        /// <see cref="ISense.IsVoltageSensingEnabled"/>
        public bool IsVoltageSensingEnabled(byte callerId)
        {
            // The local starts at zero and is filled through the ref argument. If ReadValue leaves
            // it untouched, the method reports disabled.
            ushort data = 0;
            ReadValue(_enableSensingObjectItem, ref data, callerId);
            // Any non-zero value counts as enabled, so a reading of 2 returns true even though
            // this class itself only writes 1 or 0.
            return data != 0;
        }

        /// <see cref="ISense.GetSenseVoltageAdjustmentMaximum"/>
        public float GetSenseVoltageAdjustmentMaximum(byte callerId)
        {
            // Same read pattern as the flag getters but on a float item; zero is what the caller
            // gets if ReadValue does not assign the ref argument.
            float maximum = 0.0f;
            ReadValue(_senseVoltageAdjustmentMaxObjectItem, ref maximum, callerId);
            return maximum;
        }

        /// <see cref="ISense.SetSenseVoltageAdjustmentMaximum"/>
        public bool SetSenseVoltageAdjustmentMaximum(float maximum, byte callerId)
        {
            WriteValue(_senseVoltageAdjustmentMaxObjectItem, maximum, callerId);
            // True only means WriteValue returned. No status from the device is carried back, and
            // an exception thrown by the write reaches the caller instead. The other setters here
            // follow the same rule.
            return true;
        }

        /// <see cref="ISense.GetSenseVoltageDropCutOffFrequency"/>
        public float GetSenseVoltageDropCutOffFrequency(byte callerId)
        {
            float frequency = 0.0f;
            // The cut-off frequency for the voltage drop and the one for the power drop are
            // separate device objects, each with its own getter, setter and value item.
            ReadValue(_senseVoltageDropCutOffFrequencyObjectItem, ref frequency, callerId);
            return frequency;
        }

        /// <see cref="ISense.SetSenseVoltageDropCutOffFrequency"/>
        public bool SetSenseVoltageDropCutOffFrequency(float frequency, byte callerId)
        {
            WriteValue(_senseVoltageDropCutOffFrequencyObjectItem, frequency, callerId);
            return true;
        }

        /// <see cref="ISense.GetSensePowerDropCutOffFrequency"/>
        public float GetSensePowerDropCutOffFrequency(byte callerId)
        {
            float frequency = 0.0f;
            ReadValue(_sensePowerDropCutOffFrequencyObjectItem, ref frequency, callerId);
            return frequency;
        }

        /// <see cref="ISense.SetSensePowerDropCutOffFrequency"/>
        public bool SetSensePowerDropCutOffFrequency(float frequency, byte callerId)
        {
            WriteValue(_sensePowerDropCutOffFrequencyObjectItem, frequency, callerId);
            return true;
        }

        /// <see cref="ISense.GetFilteredSenseVoltageDrop"/>
        public float GetFilteredSenseVoltageDrop(byte callerId)
        {
            // For the filtered voltage and power drop this class offers only a read and a value
            // item, never a write.
            float filteredVoltageDrop = 0.0f;
            ReadValue(_filteredSenseVoltageDropObjectItem, ref filteredVoltageDrop, callerId);
            return filteredVoltageDrop;
        }

        /// <see cref="ISense.GetFilteredSensePowerDrop"/>
        public float GetFilteredSensePowerDrop(byte callerId)
        {
            float filteredPowerDrop = 0.0f;
            ReadValue(_filteredSensePowerDropObjectItem, ref filteredPowerDrop, callerId);
            return filteredPowerDrop;
        }

        /// <see cref="ISense.EnableSenseVoltageDropObservation"/>
        public bool EnableSenseVoltageDropObservation(byte callerId)
        {
            // Like the voltage sensing pair, enable and disable funnel into one private overload
            // that writes 1 or 0 to the observation enable item.
            return EnableSenseVoltageDropObservation(true, callerId);
        }

        /// <see cref="ISense.DisableSenseVoltageDropObservation"/>
        public bool DisableSenseVoltageDropObservation(byte callerId)
        {
            return EnableSenseVoltageDropObservation(false, callerId);
        }

        /// <see cref="ISense.IsSenseVoltageDropObservationEnabled"/>
        public bool IsSenseVoltageDropObservationEnabled(byte callerId)
        {
            ushort enabled = 0;
            ReadValue(_enableSenseVoltageDropObservationObjectItem, ref enabled, callerId);
            // Non-zero means enabled, the same test IsVoltageSensingEnabled applies.
            return enabled != 0;
        }

        /// <see cref="ISense.GetSenseVoltageDropObservationMaximumLevel"/>
        public float GetSenseVoltageDropObservationMaximumLevel(byte callerId)
        {
            float level = 0.0f;
            // The maximum level and the maximum delay of the observation are separate float items,
            // each read and written on its own.
            ReadValue(_senseVoltageDropObservationLevelMaximumObjectItem, ref level, callerId);
            return level;
        }

        /// <see cref="ISense.SetSenseVoltageDropObservationMaximumLevel"/>
        public bool SetSenseVoltageDropObservationMaximumLevel(float level, byte callerId)
        {
            WriteValue(_senseVoltageDropObservationLevelMaximumObjectItem, level, callerId);
            return true;
        }

        /// <see cref="ISense.GetSenseVoltageDropObservationMaximumDelay"/>
        public float GetSenseVoltageDropObservationMaximumDelay(byte callerId)
        {
            float delay = 0.0f;
            ReadValue(_senseVoltageDropObservationDelayMaximumObjectItem, ref delay, callerId);
            return delay;
        }

        /// <see cref="ISense.SetSenseVoltageDropObservationMaximumDelay"/>
        public bool SetSenseVoltageDropObservationMaximumDelay(float delay, byte callerId)
        {
            WriteValue(_senseVoltageDropObservationDelayMaximumObjectItem, delay, callerId);
            return true;
        }

        /// <see cref="ISense.GetEnableVoltageSensingValueItem"/>
        public ValueItem GetEnableVoltageSensingValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Returns a ValueItem bound to the same device object the flag getter reads. The
            // update frequency and caller id go straight to the inherited GetValueItem, and so do
            // those of the other accessors below.
            return GetValueItem(_enableSensingObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetSenseVoltageAdjustmentMaximumValueItem"/>
        public ValueItem GetSenseVoltageAdjustmentMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageAdjustmentMaxObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetSenseVoltageDropCutOffFrequencyValueItem"/>
        public ValueItem GetSenseVoltageDropCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageDropCutOffFrequencyObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetSensePowerDropCutOffFrequencyValueItem"/>
        public ValueItem GetSensePowerDropCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_sensePowerDropCutOffFrequencyObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetFilteredSenseVoltageDropValueItem"/>
        public ValueItem GetFilteredSenseVoltageDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_filteredSenseVoltageDropObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetFilteredSensePowerDropValueItem"/>
        public ValueItem GetFilteredSensePowerDropValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_filteredSensePowerDropObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetEnableSenseVoltageDropObservationValueItem"/>
        public ValueItem GetEnableSenseVoltageDropObservationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_enableSenseVoltageDropObservationObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetSenseVoltageDropObservationLevelMaximumValueItem"/>
        public ValueItem GetSenseVoltageDropObservationLevelMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageDropObservationLevelMaximumObjectItem, updateFrequency, callerId);
        }

        /// <see cref="ISense.GetSenseVoltageDropObservationDelayMaximumValueItem"/>
        public ValueItem GetSenseVoltageDropObservationDelayMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_senseVoltageDropObservationDelayMaximumObjectItem, updateFrequency, callerId);
        }

        #endregion

        #region Overrides
        /// <inheritdoc cref="DataExchange.InitObjectItems" />
        [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Flags object creation as failed.")]
        public override bool InitObjectItems()
        {
            // Every lookup below pairs this group and the base's DeviceType with one
            // EFunctionObject key.
            const EFunctionsGroups group = EFunctionsGroups.Sense;
            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception initFailed = null;
            try
            {
                // Reset all object items, so they can be set again
                ResetObjectItems();

                // Each lookup can throw. If, say, the fifth fails, the first four fields are
                // already set, which is why the failure branch below resets again.
                _enableSensingObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.enable);
                _senseVoltageAdjustmentMaxObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.senseVoltAdjMax);
                _senseVoltageDropCutOffFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.voltCutOffFreq);
                _sensePowerDropCutOffFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.powCutOffFreq);
                _filteredSenseVoltageDropObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.filtSenVoltDrop);
                _filteredSensePowerDropObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.filtSenPowDrop);
                _enableSenseVoltageDropObservationObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.voltDropObsEnable);
                _senseVoltageDropObservationLevelMaximumObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.voltDropObsLvlMax);
                _senseVoltageDropObservationDelayMaximumObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, group, EFunctionObject.voltDropObsDelayMax);
            }
            catch (Exception e) when (e is ArgumentException || e is ValueItemException)
            {
                // The filter catches only ArgumentException and ValueItemException. Any other
                // exception leaves the method with whatever fields were assigned before it.
                initFailed = e;
            }

            if (initFailed != null)
            {
                // Clears the partial assignments, so after a false return every item field is null
                // rather than a mix of resolved and null handles.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="DataExchange.ResetObjectItems" />
        public override void ResetObjectItems()
        {
            // Nulls all nine handles. InitObjectItems calls this first and again on failure, so a
            // new item field must be added here as well as in the lookup block.
            _enableSensingObjectItem = null;
            _senseVoltageAdjustmentMaxObjectItem = null;
            _senseVoltageDropCutOffFrequencyObjectItem = null;
            _sensePowerDropCutOffFrequencyObjectItem = null;
            _filteredSenseVoltageDropObjectItem = null;
            _filteredSensePowerDropObjectItem = null;
            _enableSenseVoltageDropObservationObjectItem = null;
            _senseVoltageDropObservationLevelMaximumObjectItem = null;
            _senseVoltageDropObservationDelayMaximumObjectItem = null;
        }
        #endregion

        #region Private methods

        private bool EnableVoltageSensing(bool enable, byte callerId)
        {
            // Maps the bool to the ushort the getter tests: 1 for on, 0 for off.
            ushort value = (ushort)(enable ? 1 : 0);
            WriteValue(_enableSensingObjectItem, value, callerId);
            return true;
        }

        private bool EnableSenseVoltageDropObservation(bool enable, byte callerId)
        {
            // Same 1-or-0 encoding as the voltage sensing overload, aimed at the observation
            // enable item instead.
            ushort enabled = (ushort)(enable ? 1 : 0);
            WriteValue(_enableSenseVoltageDropObservationObjectItem, enabled, callerId);
            return true;
        }
        #endregion

        #region Members

        /// <summary>
        /// Handles resolved by InitObjectItems, one per EFunctionObject key of the Sense group.
        /// They are null until the lookups succeed and after any reset, and each public method
        /// hands exactly one of them to the inherited read, write or value-item call.
        /// </summary>
        private IDeviceObjectItem _enableSensingObjectItem;
        private IDeviceObjectItem _senseVoltageAdjustmentMaxObjectItem;
        private IDeviceObjectItem _senseVoltageDropCutOffFrequencyObjectItem;
        private IDeviceObjectItem _sensePowerDropCutOffFrequencyObjectItem;
        private IDeviceObjectItem _filteredSenseVoltageDropObjectItem;
        private IDeviceObjectItem _filteredSensePowerDropObjectItem;
        private IDeviceObjectItem _enableSenseVoltageDropObservationObjectItem;
        private IDeviceObjectItem _senseVoltageDropObservationLevelMaximumObjectItem;
        private IDeviceObjectItem _senseVoltageDropObservationDelayMaximumObjectItem;
        #endregion
    }
}
