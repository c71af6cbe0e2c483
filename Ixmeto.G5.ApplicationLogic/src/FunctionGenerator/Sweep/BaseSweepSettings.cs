/*
 * Keeps a local, range-limited copy of a function generator's sweep configuration in step with
 * device value items in both directions. Property setters clamp a value, write it to the matching
 * value item, then update the local field and raise events. Value item change handlers and
 * UpdateValues read device values back through the same setters. SaveSweepSettings validates a
 * complete set of values before writing any of them, and the Calculate and Limit helpers let
 * callers derive consistent times and point counts beforehand. Derived classes create the value
 * items, own the end-behavior value and supply the start and end limits, and all writes share the
 * base class's ReaderWriterLockSlim through WriteGuard.
 */
using Ch.Ixmeto.Common.Extensions;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeepCloneable;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.FunctionGeneratorWrapper;
using System;
using System.Collections.Generic;
using System.Threading;


namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep
{ 
    /// <summary>
    /// Generic over the enum that describes what happens when a sweep ends. Derived classes supply
    /// that enum's default and property, create the value items in InitValueItems, limit and
    /// validate start and end values, and report whether periods-per-point dwell is supported.
    /// </summary>
    public abstract class BaseSweepSettings<SweepEndBehaviorType> : FuncGenBaseSettings, ISweepSettings<SweepEndBehaviorType> where SweepEndBehaviorType : Enum
    {
        private readonly Version _sweepConfigurationSupportedVersion = new(1, 10, 0, 17);
        /// <summary>
        /// Consulted every time SweepEnabled is validated. It is invoked even when false is being
        /// set, because the call comes before the requested flag is tested.
        /// </summary>
        private readonly IsSweepEnablePossibleDelegate _isSweepEnablePossibleDelegate;
        /// <summary>
        /// Defaults used by RestoreToDefault, which applies them through the property setters so
        /// they are clamped like any other value; the two dwell defaults also serve as optional
        /// arguments of SaveSweepSettings.
        /// </summary>
        private const bool SweepEnabledDefault = false;
        private const float StartValueDefault = 1.0F;
        private const float EndValueDefault = 2.0F;
        private const FunctionGeneratorSweepMode SweepModeDefault = FunctionGeneratorSweepMode.Linear;
        private const ushort PointsPerSweepDefault = 2;
        private const float DwellTimePerPointDefault = 0.1F;
        private const ushort DwellPeriodsPerPointDefault = 1;
        private const FunctionGeneratorSweepDwellMode DwellModeDefault = FunctionGeneratorSweepDwellMode.TimePerPoint;
        private const float SweepTimeDefault = 1.0F;
        private const float BlockTimeDefault = 2.0F;

        /// <summary>
        /// Device-side mirrors of the properties, assigned by the derived InitValueItems. Any of
        /// them may be null, and every use in this class checks for that first.
        /// </summary>
        protected ValueItem16Bit _sweepEnabledValueItem16Bit;
        protected ValueItem32Bit _startValueValueItem32Bit;
        protected ValueItem32Bit _endValueValueItem32Bit;
        /// <summary>
        /// Read only through the derived SetSweepEndBehaviorFromValueItem; this class refreshes
        /// this item and attaches its change handler but never reads its value.
        /// </summary>
        protected ValueItem16Bit _sweepEndBehaviorValueItem16Bit;
        protected ValueItem16Bit _sweepModeValueItem16Bit;
        protected ValueItem16Bit _pointsPerSweepValueItem16Bit;
        protected ValueItem32Bit _dwellTimePerPointValueItem32Bit;
        protected ValueItem16Bit _dwellPeriodsPerPointValueItem16Bit;
        protected ValueItem16Bit _dwellModeValueItem16Bit;
        protected ValueItem32Bit _sweepTimeValueItem32Bit;
        protected ValueItem32Bit _blockTimeValueItem32Bit;


        /// <summary>
        /// Last accepted, already limited values. The getters return them without taking the lock.
        /// </summary>
        private bool	sweepEnabled;
        private float	startValue;
        private float 	endValue;
        private FunctionGeneratorSweepMode sweepMode;
        private ushort	pointsPerSweep;
        private float	dwellTimePerPoint;
        private ushort  dwellPeriodsPerPoint;
        private FunctionGeneratorSweepDwellMode dwellMode;
        private float	sweepTime;
        private float	blockTime;

        /// <summary>
        /// Set once Dispose has run, so cleanup happens only once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Raised from inside the setters while the write guard is still held, and only when the
        /// local value actually changed. SweepValueChanged covers both StartValue and EndValue, and
        /// these three events pass null arguments.
        /// </summary>
        public event EventHandler SweepEnabledChanged;
        public event EventHandler SweepValueChanged;
        public event EventHandler SweepTimeChanged;
        /// <summary>
        /// Unlike the other events, carries the new limited block time in ValueChangedEventArgs,
        /// with null as the old value.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> BlockTimeChanged;

        /// <summary>
        /// Taken from the constructor argument; null when no preset was given.
        /// </summary>
        public FunctionGeneratorPhysicalQuantity? PhysicalReferencePresetType { get; set; } = null;

        /// <summary>
        /// gets/sets whether the Sweep of the FunctionGenerator is enabled
        /// </summary>
        public bool SweepEnabled
        {
            get
            {
                return sweepEnabled;
            }

            set
            {
                // Enabling first requires firmware support, otherwise NotSupportedException is
                // thrown, and then the delegate's approval, otherwise ArgumentOutOfRangeException
                // is thrown. Both checks come before any write, so a refused enable leaves the
                // item and the field untouched. Disabling skips the firmware check.
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (value)
                    {
                        CheckIfSweepIsSupportedByFirmware();
                    }

                    ValidateSweepEnabled(value);

                    // The value item is written only when it differs, so a value that was just
                    // read from the item is not sent back. The local field, the event and
                    // PropertySetterFinish follow only on a real change of the local value.
                    if (this._sweepEnabledValueItem16Bit is not null && this._sweepEnabledValueItem16Bit.BooleanValue != value)
                    {
                        this._sweepEnabledValueItem16Bit.BooleanValue = value;
                        this._sweepEnabledValueItem16Bit.UpdateWithoutChangeNotification(SweepEnabledChangedHandler);
                    }
                    if (this.sweepEnabled != value)
                    {
                        this.sweepEnabled = value;
                        this.SweepEnabledChanged?.Invoke(this, null);
                        PropertySetterFinish(nameof(SweepEnabled));
                    }
                }
            }
        }


        /// <summary>
        /// Public read, internal write. Outside this assembly the value changes only through
        /// SaveSweepSettings, RestoreToDefault or device updates.
        /// </summary>
        public float StartValue
        {
            get
            {
                return startValue;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // The derived single-argument LimitValueToConstraints clamps the value, with
                    // no sweep mode given. The clamped number goes to both the item and the field,
                    // so an out-of-range device reading is also corrected on the item.
                    float limitedStartValue = LimitValueToConstraints(value);

                    // Floats are compared with AlmostEquals rather than ==, so a tiny difference
                    // triggers neither a device write nor SweepValueChanged.
                    if (this._startValueValueItem32Bit is not null && !this._startValueValueItem32Bit.FloatValue.AlmostEquals(limitedStartValue))
                    {
                        this._startValueValueItem32Bit.FloatValue = limitedStartValue;
                        this._startValueValueItem32Bit.UpdateWithoutChangeNotification(StartValueChangedHandler);
                    }

                    if (!this.startValue.AlmostEquals(limitedStartValue))
                    {
                        this.startValue = limitedStartValue;
                        SweepValueChanged?.Invoke(this, null);
                        PropertySetterFinish(nameof(StartValue));
                    }
                }
            }
        }

        public float EndValue
        {
            get
            {
                return endValue;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Follows the same flow as StartValue, with its own value item and handler,
                    // and raises the same SweepValueChanged event.
                    float limitedEndValue = LimitValueToConstraints(value);

                    if (this._endValueValueItem32Bit is not null && !this._endValueValueItem32Bit.FloatValue.AlmostEquals(limitedEndValue))
                    {
                        this._endValueValueItem32Bit.FloatValue = limitedEndValue;
                        this._endValueValueItem32Bit.UpdateWithoutChangeNotification(EndValueChangedHandler);
                    }

                    if (!this.endValue.AlmostEquals(limitedEndValue))
                    {
                        this.endValue = limitedEndValue;
                        SweepValueChanged?.Invoke(this, null);
                        PropertySetterFinish(nameof(EndValue));
                    }
                }
            }
        }

        public FunctionGeneratorSweepMode SweepMode
        {
            get
            {
                return sweepMode;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // The enum is stored as its ushort code. No clamping or Enum.IsDefined check
                    // happens here; only ValidateSweepSettings checks the mode, and only for
                    // values passed through SaveSweepSettings. No dedicated event is raised.
                    if (this._sweepModeValueItem16Bit is not null && this._sweepModeValueItem16Bit.UnsignedValue != (ushort)value)
                    {
                        this._sweepModeValueItem16Bit.UnsignedValue = (ushort)value;
                        this._sweepModeValueItem16Bit.UpdateWithoutChangeNotification(SweepModeChangedHandler);
                    }

                    if (this.sweepMode != value)
                    {
                        this.sweepMode = value;
                        PropertySetterFinish(nameof(SweepMode));
                    }
                }
            }
        }

        public ushort PointsPerSweep
        {
            get
            {
                return pointsPerSweep;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Clamped to the system's minimal and maximal points per sweep with the
                    // generic helper. If those limits were 2 and 1000, a request for 1 would be
                    // stored as 2 and also written to the item.
                    ushort limitedPointsPerSweep = LimitValueToConstraints(value, minValue: SystemConstraints.GetSweepMinimalPointsPerSweep(), maxValue: SystemConstraints.GetSweepMaximalPointsPerSweep());

                    if (this._pointsPerSweepValueItem16Bit is not null && this._pointsPerSweepValueItem16Bit.UnsignedValue != limitedPointsPerSweep)
                    {
                        this._pointsPerSweepValueItem16Bit.UnsignedValue = limitedPointsPerSweep;
                        this._pointsPerSweepValueItem16Bit.UpdateWithoutChangeNotification(PointsPerSweepChangedHandler);
                    }

                    if (this.pointsPerSweep != limitedPointsPerSweep)
                    {
                        this.pointsPerSweep = limitedPointsPerSweep;
                        PropertySetterFinish(nameof(PointsPerSweep));
                    }
                }
            }
        }
        
        /// <summary>
        /// gets/sets how many points per decade should be set.
        /// </summary>
        public ushort PointsPerDecade { get; internal set; } = 1;
        
        public float DwellTimePerPoint
        {
            get
            {
                return dwellTimePerPoint;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // The lower bound is the general minimal sweep time, and the upper bound is
                    // the separate dwell-time-per-point maximum.
                    float limitedDwellTimePerPoint = LimitValueToConstraints(value, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalDwellTimePerPoint());

                    if (this._dwellTimePerPointValueItem32Bit is not null && !this._dwellTimePerPointValueItem32Bit.FloatValue.AlmostEquals(limitedDwellTimePerPoint))
                    {
                        this._dwellTimePerPointValueItem32Bit.FloatValue = limitedDwellTimePerPoint;
                        this._dwellTimePerPointValueItem32Bit.UpdateWithoutChangeNotification(DwellTimePerPointChangedHandler);
                    }

                    if (!this.dwellTimePerPoint.AlmostEquals(limitedDwellTimePerPoint))
                    {
                        this.dwellTimePerPoint = limitedDwellTimePerPoint;
                        PropertySetterFinish(nameof(DwellTimePerPoint));
                    }
                }
            }
        }

        public ushort DwellPeriodsPerPoint
        {
            get
            {
                return this.dwellPeriodsPerPoint;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Unlike the other numeric setters, this one stores the value as given,
                    // without clamping; its range is only checked in ValidateSweepSettings.
                    if (this._dwellPeriodsPerPointValueItem16Bit is not null && this._dwellPeriodsPerPointValueItem16Bit.UnsignedValue != value)
                    {
                        this._dwellPeriodsPerPointValueItem16Bit.UnsignedValue = value;
                        this._dwellPeriodsPerPointValueItem16Bit.UpdateWithoutChangeNotification(DwellPeriodsPerPointChangedHandler);
                    }

                    if (this.dwellPeriodsPerPoint != value)
                    {
                        this.dwellPeriodsPerPoint = value;
                        PropertySetterFinish(nameof(DwellPeriodsPerPoint));
                    }
                }
            }
        }

        public FunctionGeneratorSweepDwellMode DwellMode
        {
            get
            {
                return this.dwellMode;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Stored as its ushort code without any check. Only SaveSweepSettings refuses
                    // PeriodsPerPoint when IsDwellPeriodsPerPointSupported is false.
                    if (this._dwellModeValueItem16Bit is not null && this._dwellModeValueItem16Bit.UnsignedValue != (ushort)value)
                    {
                        this._dwellModeValueItem16Bit.UnsignedValue = (ushort)value;
                        this._dwellModeValueItem16Bit.UpdateWithoutChangeNotification(DwellModeChangedHandler);
                    }

                    if (this.dwellMode != value)
                    {
                        this.dwellMode = value;
                        PropertySetterFinish(nameof(DwellMode));
                    }
                }
            }
        }

        public float SweepTime
        {
            get
            {
                return sweepTime;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Bounded by the minimal and the maximal sweep time; a real change raises
                    // SweepTimeChanged.
                    float limitedSweepTime = LimitValueToConstraints(value, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalSweepTime());

                    if (this._sweepTimeValueItem32Bit is not null && !this._sweepTimeValueItem32Bit.FloatValue.AlmostEquals(limitedSweepTime))
                    {
                        this._sweepTimeValueItem32Bit.FloatValue = limitedSweepTime;
                        this._sweepTimeValueItem32Bit.UpdateWithoutChangeNotification(SweepTimeChangedHandler);
                    }

                    if (!this.sweepTime.AlmostEquals(limitedSweepTime))
                    {
                        this.sweepTime = limitedSweepTime;
                        SweepTimeChanged?.Invoke(this, null);
                        PropertySetterFinish(nameof(SweepTime));
                    }
                }
            }
        }

        public float BlockTime
        {
            get
            {
                return this.blockTime;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // Bounded below by the minimal sweep time and above by the maximal block time.
                    float limitedBlockTime = LimitValueToConstraints(value, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalBlockTime());

                    if (this._blockTimeValueItem32Bit is not null && !this._blockTimeValueItem32Bit.FloatValue.AlmostEquals(limitedBlockTime))
                    {
                        this._blockTimeValueItem32Bit.FloatValue = limitedBlockTime;
                        this._blockTimeValueItem32Bit.UpdateWithoutChangeNotification(BlockTimeChangedHandler);
                    }

                    if (!this.blockTime.AlmostEquals(limitedBlockTime))
                    {
                        this.blockTime = limitedBlockTime;
                        // The event carries the clamped value, which may differ from the value
                        // that was requested.
                        BlockTimeChanged?.Invoke(this, new ValueChangedEventArgs(null, limitedBlockTime));
                        PropertySetterFinish(nameof(BlockTime));
                    }
                }
            }
        }

        /// <summary>
        /// Supplied by the derived class; RestoreToDefault writes it through the abstract
        /// SweepEndBehavior setter.
        /// </summary>
        protected abstract SweepEndBehaviorType SweepEndBehaviorDefault { get; }
        public abstract SweepEndBehaviorType SweepEndBehavior { get; internal set; }

        /// <summary>
        /// The constructor stores the enable delegate, applies defaults and then builds and reads
        /// the value items, in that order.
        /// </summary>
        protected BaseSweepSettings(
            string subscriberName,
            ISystem system,
            ISystemConstraints systemConstraints,
            IoItemUpdateFrequencyT updateFrequency,
            ReaderWriterLockSlim lockObject,
            ILogging logger,
            IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator,
            FunctionGeneratorPhysicalQuantity? physicalReferencePresetType,
            IsSweepEnablePossibleDelegate isSweepEnablePossibleDelegate) : base(subscriberName, system, systemConstraints, updateFrequency, lockObject, logger, valueItemUpdateDiscriminator)
        {
            // Must be assigned before RestoreToDefault runs. That call sets SweepEnabled, whose
            // validation invokes this delegate, so a missing delegate is reported here as
            // ArgumentNullException.
            _isSweepEnablePossibleDelegate = isSweepEnablePossibleDelegate ?? throw new ArgumentNullException(nameof(isSweepEnablePossibleDelegate));
            this.PhysicalReferencePresetType = physicalReferencePresetType;
            // Defaults are applied before InitValueItemsAndProperties creates this class's value
            // items. When connected, device values then replace them through UpdateValues.
            RestoreToDefault();
            InitValueItemsAndProperties();
        }

        /// <summary>
        /// Repeats the whole setup, so value items are rebuilt, rewired and refreshed.
        /// </summary>
        public override void InitializeSystem()
        {
            InitValueItemsAndProperties();
        }

        private void InitValueItemsAndProperties()
        {
            // Value items are only rebuilt when the base interface initialisation reports success;
            // otherwise the current items, possibly null, stay in place.
            if (InitializeFunctionGeneratorInterface())
            {
                InitSubscriber();
                // Detaches the handlers from the items the fields still hold before InitValueItems
                // replaces them. Without this step, a second run through InitializeSystem would
                // leave old items calling back, or attach the handlers twice to reused items.
                ReleaseValueItemChangedEvents();
                InitValueItems();
                SubscribeValueItems();
                RegisterValueItemChangedEvents();
            }

            // Runs even when initialisation failed. UpdateValues does nothing while disconnected,
            // and the NotSupportedException for firmware without sweep support is swallowed so
            // that construction and re-initialisation still complete.
            try
            {
                UpdateValues(null);
            }
            catch (NotSupportedException) { }
        }

        protected abstract void InitValueItems();

        protected abstract void SetSweepEndBehaviorFromValueItem();

        /// <summary>
        /// Derived limit for start and end values. The setters pass no sweep mode, while a caller
        /// may limit for a specific mode.
        /// </summary>
        protected abstract float LimitValueToConstraints(float value, FunctionGeneratorSweepMode? sweepModeLimitation = null);

        /// <summary>
        /// Decides whether dwell periods and dwell mode are refreshed from the device, and whether
        /// SaveSweepSettings accepts PeriodsPerPoint.
        /// </summary>
        public abstract bool IsDwellPeriodsPerPointSupported();

        /// <summary>
        /// Pulls device values into the properties. A null guid refreshes every item; otherwise
        /// only the item whose Guid matches is refreshed. Firmware without sweep support throws
        /// NotSupportedException before anything else, and nothing is read while disconnected.
        /// </summary>
        private void UpdateValues(string guid)
        {
            this.CheckIfSweepIsSupportedByFirmware();

            if (this.IsConnected)
            {
                // When a guid is given, guid.Equals(null) is false, so a missing item is skipped.
                // With a null guid, the Set method still runs and handles the missing item itself;
                // for SweepEnabled this forces false.
                if (guid is null || guid.Equals(this._sweepEnabledValueItem16Bit?.Guid))
                {
                    // Each item's UpdateWithoutChangeNotification is called with its own handler
                    // before the matching Set method copies the item's Result and value into the
                    // property.
                    this._sweepEnabledValueItem16Bit?.UpdateWithoutChangeNotification(SweepEnabledChangedHandler);
                    SetSweepEnabledFromValueItem();
                }
                if (guid is null || guid.Equals(this._startValueValueItem32Bit?.Guid))
                {
                    this._startValueValueItem32Bit?.UpdateWithoutChangeNotification(StartValueChangedHandler);
                    SetStartValueFromValueItem();
                }
                if (guid is null || guid.Equals(this._endValueValueItem32Bit?.Guid))
                {
                    this._endValueValueItem32Bit?.UpdateWithoutChangeNotification(EndValueChangedHandler);
                    SetEndValueFromValueItem();
                }
                if (guid is null || guid.Equals(this._sweepEndBehaviorValueItem16Bit?.Guid))
                {
                    this._sweepEndBehaviorValueItem16Bit?.UpdateWithoutChangeNotification(SweepEndBehaviorChangedHandler);
                    SetSweepEndBehaviorFromValueItem();
                }
                if (guid is null || guid.Equals(this._sweepModeValueItem16Bit?.Guid))
                {
                    this._sweepModeValueItem16Bit?.UpdateWithoutChangeNotification(SweepModeChangedHandler);
                    SetSweepModeFromValueItem();
                }
                if (guid is null || guid.Equals(this._pointsPerSweepValueItem16Bit?.Guid))
                {
                    this._pointsPerSweepValueItem16Bit?.UpdateWithoutChangeNotification(PointsPerSweepChangedHandler);
                    SetPointsPerSweepFromValueItem();
                }
                if (guid is null || guid.Equals(this._dwellTimePerPointValueItem32Bit?.Guid))
                {
                    this._dwellTimePerPointValueItem32Bit?.UpdateWithoutChangeNotification(DwellTimePerPointChangedHandler);
                    SetDwellTimePerPointFromValueItem();
                }
                // Dwell periods and dwell mode are touched only when the derived class reports
                // support, so other devices keep their local values.
                if (IsDwellPeriodsPerPointSupported())
                {
                    if (guid is null || guid.Equals(this._dwellPeriodsPerPointValueItem16Bit?.Guid))
                    {
                        this._dwellPeriodsPerPointValueItem16Bit?.UpdateWithoutChangeNotification(DwellPeriodsPerPointChangedHandler);
                        SetDwellPeriodsPerPointFromValueItem();
                    }
                    if (guid is null || guid.Equals(this._dwellModeValueItem16Bit?.Guid))
                    {
                        this._dwellModeValueItem16Bit?.UpdateWithoutChangeNotification(DwellModeChangedHandler);
                        SetDwellModeFromValueItem();
                    }
                }
                if (guid is null || guid.Equals(this._sweepTimeValueItem32Bit?.Guid))
                {
                    this._sweepTimeValueItem32Bit?.UpdateWithoutChangeNotification(SweepTimeChangedHandler);
                    SetSweepTimeFromValueItem();
                }
                if (guid is null || guid.Equals(this._blockTimeValueItem32Bit?.Guid))
                {
                    this._blockTimeValueItem32Bit?.UpdateWithoutChangeNotification(BlockTimeChangedHandler);
                    SetBlockTimeFromValueItem();
                }
            }
        }

        /// <summary>
        /// Refreshes one property by name by running UpdateValues for the Guid of each item mapped
        /// to that name. An unknown name maps to no items and does nothing. A null name fails at
        /// the first Equals call, and NotSupportedException from the firmware check reaches the
        /// caller.
        /// </summary>
        public void UpdateValueOfProperty(string nameOfProperty)
        {
            foreach (var item in GetValueItemsForProperty(nameOfProperty))
            {
                // The list can hold null entries, because most mappings add the field without
                // checking it.
                if(item is not null) UpdateValues(item.Guid);
            }
        }
        
        /// <summary>
        /// In this class each name maps to at most one item; the two dwell entries are added only
        /// when their item exists. Overrides can map further names.
        /// </summary>
        protected virtual List<ValueItem> GetValueItemsForProperty(string nameOfProperty)
        {
            List<ValueItem> list = new();
            
            if (nameOfProperty.Equals(nameof(SweepEnabled)))
                list.Add(this._sweepEnabledValueItem16Bit);
            
            if (nameOfProperty.Equals(nameof(StartValue)))
                list.Add(this._startValueValueItem32Bit);
            
            if (nameOfProperty.Equals(nameof(EndValue)))
                list.Add(this._endValueValueItem32Bit);
            
            if (nameOfProperty.Equals(nameof(SweepMode)))
                list.Add(this._sweepModeValueItem16Bit);
            
            if (nameOfProperty.Equals(nameof(PointsPerSweep)))
                list.Add(this._pointsPerSweepValueItem16Bit);
            
            if (nameOfProperty.Equals(nameof(DwellTimePerPoint)))
                list.Add(this._dwellTimePerPointValueItem32Bit);
            
            if (nameOfProperty.Equals(nameof(DwellPeriodsPerPoint)) && this._dwellPeriodsPerPointValueItem16Bit is not null)
                list.Add(this._dwellPeriodsPerPointValueItem16Bit);
            
            if (nameOfProperty.Equals(nameof(DwellMode)) && this._dwellModeValueItem16Bit is not null)
                list.Add(this._dwellModeValueItem16Bit);
            
            if (nameOfProperty.Equals(nameof(SweepTime)))
                list.Add(this._sweepTimeValueItem32Bit);
            
            if (nameOfProperty.Equals(nameof(BlockTime)))
                list.Add(this._blockTimeValueItem32Bit);
            
            
            return list;
        }

        /// <summary>
        /// Attached to the item's ValueItemChangedEvent by RegisterValueItemChangedEvents and also
        /// handed to UpdateWithoutChangeNotification; it only re-reads the item.
        /// </summary>
        private void SweepEnabledChangedHandler(object sender, EventArgs e)
        {
            SetSweepEnabledFromValueItem();
        }

        /// <summary>
        /// Unlike the other Set methods, a missing item or a Result other than OK forces
        /// SweepEnabled to false instead of keeping the old value.
        /// </summary>
        private void SetSweepEnabledFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._sweepEnabledValueItem16Bit is not null && this._sweepEnabledValueItem16Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    try
                    {
                        // The setter takes the write guard again while this one is held. If the
                        // enable delegate refuses a true value, the ArgumentOutOfRangeException is
                        // swallowed and the flag stays as it was. A NotSupportedException from the
                        // firmware check is not caught here.
                        this.SweepEnabled = this._sweepEnabledValueItem16Bit.BooleanValue;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                
                    }
                }
                else
                {
                    this.SweepEnabled = false;
                }
            }
        }

        private void StartValueChangedHandler(object sender, EventArgs e)
        {
            SetStartValueFromValueItem();
        }

        /// <summary>
        /// Copies the device value only when the item exists and reported CommResultT.OK, so a
        /// failed read leaves StartValue unchanged. If the setter's clamping changes the number,
        /// the corrected value is written back to the item.
        /// </summary>
        private void SetStartValueFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if (this._startValueValueItem32Bit is not null && this._startValueValueItem32Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.StartValue = this._startValueValueItem32Bit.FloatValue;
                }
            }
        }

        private void EndValueChangedHandler(object sender, EventArgs e)
        {
            SetEndValueFromValueItem();
        }

        /// <summary>
        /// Same pattern as SetStartValueFromValueItem: a failed read keeps the old EndValue.
        /// </summary>
        private void SetEndValueFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._endValueValueItem32Bit is not null && this._endValueValueItem32Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.EndValue = this._endValueValueItem32Bit.FloatValue;
                }
            }
        }

        /// <summary>
        /// Protected, so derived classes can hand it to the end-behavior item's updates; its work
        /// is done by SetSweepEndBehaviorFromValueItem.
        /// </summary>
        protected void SweepEndBehaviorChangedHandler(object sender, EventArgs e)
        {
            SetSweepEndBehaviorFromValueItem();
        }

        private void SweepModeChangedHandler(object sender, EventArgs e)
        {
            SetSweepModeFromValueItem();
        }

        /// <summary>
        /// The raw ushort is cast to FunctionGeneratorSweepMode without a definedness check, so an
        /// unknown code from the device is stored as that numeric enum value.
        /// </summary>
        private void SetSweepModeFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if (this._sweepModeValueItem16Bit is not null && this._sweepModeValueItem16Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.SweepMode = (FunctionGeneratorSweepMode)this._sweepModeValueItem16Bit.UnsignedValue;
                }
            }
        }

        private void PointsPerSweepChangedHandler(object sender, EventArgs e)
        {
            SetPointsPerSweepFromValueItem();
        }

        /// <summary>
        /// Goes through the clamping setter, so a point count outside the system limits is
        /// corrected locally and written back to the item.
        /// </summary>
        private void SetPointsPerSweepFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._pointsPerSweepValueItem16Bit is not null && this._pointsPerSweepValueItem16Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.PointsPerSweep = this._pointsPerSweepValueItem16Bit.UnsignedValue;
                }
            }
        }

        private void DwellTimePerPointChangedHandler(object sender, EventArgs e)
        {
            this.SetDwellTimePerPointFromValueItem();
        }

        private void DwellPeriodsPerPointChangedHandler(object sender, EventArgs e)
        {
            this.SetDwellPeriodsPerPointFromValueItem();
        }

        /// <summary>
        /// The value is stored exactly as read, because the DwellPeriodsPerPoint setter does not
        /// clamp.
        /// </summary>
        private void SetDwellPeriodsPerPointFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if (this._dwellPeriodsPerPointValueItem16Bit is not null
                    && this._dwellPeriodsPerPointValueItem16Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.DwellPeriodsPerPoint = this._dwellPeriodsPerPointValueItem16Bit.UnsignedValue;
                }
            }
        }

        private void DwellModeChangedHandler(object sender, EventArgs e)
        {
            this.SetDwellModeFromValueItem();
        }

        /// <summary>
        /// Like the sweep mode, the dwell mode code is cast without a definedness check.
        /// </summary>
        private void SetDwellModeFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if (this._dwellModeValueItem16Bit is not null
                    && this._dwellModeValueItem16Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.DwellMode = (FunctionGeneratorSweepDwellMode)this._dwellModeValueItem16Bit.UnsignedValue;
                }
            }
        }

        /// <summary>
        /// Passes the value through the DwellTimePerPoint setter, which clamps it between the
        /// minimal sweep time and the dwell-time maximum.
        /// </summary>
        private void SetDwellTimePerPointFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._dwellTimePerPointValueItem32Bit is not null && this._dwellTimePerPointValueItem32Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.DwellTimePerPoint = this._dwellTimePerPointValueItem32Bit.FloatValue;
                }
            }
        }

        private void SweepTimeChangedHandler(object sender, EventArgs e)
        {
            SetSweepTimeFromValueItem();
        }

        /// <summary>
        /// A non-OK read keeps the old SweepTime; a changed value raises SweepTimeChanged through
        /// the setter.
        /// </summary>
        private void SetSweepTimeFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._sweepTimeValueItem32Bit is not null && this._sweepTimeValueItem32Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.SweepTime = this._sweepTimeValueItem32Bit.FloatValue;
                }
            }
        }

        private void BlockTimeChangedHandler(object sender, EventArgs e)
        {
            SetBlockTimeFromValueItem();
        }

        /// <summary>
        /// A non-OK read keeps the old BlockTime; a changed value raises BlockTimeChanged with the
        /// clamped number.
        /// </summary>
        private void SetBlockTimeFromValueItem()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                if(this._blockTimeValueItem32Bit is not null && this._blockTimeValueItem32Bit.Result == Ixmeto.Common.DeviceAccess.Communication.CommResultT.OK)
                {
                    this.BlockTime = this._blockTimeValueItem32Bit.FloatValue;
                }
            }
        }

        /// <summary>
        /// Clamps using IComparable.CompareTo, with both bounds inclusive. The minimum is tested
        /// first, so if the minimum exceeds the maximum the minimum is returned. Example: value 5
        /// with limits 2 and 4 is not below 2 but is above 4, so 4 is returned.
        /// </summary>
        protected T LimitValueToConstraints<T>(T value, T minValue, T maxValue) where T : IComparable
        {
            if (value.CompareTo(minValue) < 0)
            {
                return minValue;
            }
            if (value.CompareTo(maxValue) > 0)
            {
                return maxValue;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// True when the DSP firmware is at least the required version, or whenever no device is
        /// connected, so values can be edited offline and only a connected device with older
        /// firmware is refused.
        /// </summary>
        public bool IsSweepSupported => GetControllerBoardFirmwareVersion() >= this._sweepConfigurationSupportedVersion || !this.IsConnected;

        /// <summary>
        /// Guards every sweep write and refresh: SweepEnabled when enabling, SaveSweepSettings and
        /// UpdateValues.
        /// </summary>
        internal void CheckIfSweepIsSupportedByFirmware()
        {
            if (!IsSweepSupported)
                throw new NotSupportedException("The device does not support sweep functionality.");
        }

        /// <summary>
        /// Reads DSP firmware version index 0 from the connected device's controller board. It
        /// returns 0.0 when there is no device or board, or when FirmwareVersions is not an
        /// IControllerBoardFirmwareVersions, and 0.0 always compares below the required version.
        /// </summary>
        protected Version GetControllerBoardFirmwareVersion()
        {
            IDevice device = this.System.GetConnectedDevice();
            IControllerBoard controllerBoard = device?.GetControllerBoard();
            if (controllerBoard is not null)
            {
                IControllerBoardFirmwareVersions boardFirmwareVersions = controllerBoard.FirmwareVersions as IControllerBoardFirmwareVersions;
                if (boardFirmwareVersions is not null)
                    return boardFirmwareVersions.GetDspFirmwareVersion(0);
            }
            return new Version(0, 0);
        }

        /// <summary>
        /// saves all settings at once and validates them all before taking any action
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public void SaveSweepSettings(
            bool sweepEnabled, 
            float startValue, 
            float endValue,
            SweepEndBehaviorType sweepEndBehavior,
            FunctionGeneratorSweepMode sweepMode, 
            ushort pointsPerSweep, 
            float dwellTimePerPoint,
            float sweepTime,
            float blockTime,
            ushort dwellPeriodsPerPoint = DwellPeriodsPerPointDefault,
            FunctionGeneratorSweepDwellMode dwellMode = DwellModeDefault,
            ushort pointsPerDecade = 1)
        {
            // Every check runs before any property is touched: firmware support, then
            // PeriodsPerPoint support, then ValidateSweepSettings. One bad argument therefore
            // throws without leaving a half-applied configuration.
            CheckIfSweepIsSupportedByFirmware();

            if (dwellMode == FunctionGeneratorSweepDwellMode.PeriodsPerPoint && !IsDwellPeriodsPerPointSupported())
                throw new NotSupportedException("The device does not support the dwell mode PeriodsPerPoint.");

            ValidateSweepSettings(
                sweepEnabled, 
                startValue, 
                endValue, 
                sweepEndBehavior, 
                sweepMode, 
                pointsPerSweep,
                dwellTimePerPoint, 
                sweepTime, 
                blockTime,
                dwellPeriodsPerPoint, 
                dwellMode);

            // Called with this method's name before the setters run, and mirrored by
            // PropertySetterFinish with the same name once every value has been written.
            InvokeSettingsChangedForProperty(nameof(SaveSweepSettings));

            
            // Each of the following setters still clamps its value, writes its own value item and
            // raises its own events.
            this.SweepEnabled = sweepEnabled;
            // For the step modes the start and end values are limited while the previous sweep
            // mode is still in effect, and only then is the mode switched. For linear and
            // exponential the mode is set first. Swapping these two orders changes which limits
            // apply when the values are stored.
            if (sweepMode == FunctionGeneratorSweepMode.LinearStep || sweepMode == FunctionGeneratorSweepMode.ExponentialStep)
            {
                this.StartValue = startValue;
                this.EndValue = endValue;
                this.SweepMode = sweepMode;
            }
            else if (sweepMode == FunctionGeneratorSweepMode.Linear || sweepMode == FunctionGeneratorSweepMode.Exponential)
            {
                this.SweepMode = sweepMode;
                this.StartValue = startValue;
                this.EndValue = endValue;
            }

            // A mode other than the four handled above would leave SweepMode, StartValue and
            // EndValue unchanged, while the remaining settings below are still written.
            this.SweepEndBehavior = sweepEndBehavior;
            this.PointsPerSweep = pointsPerSweep;
            // PointsPerDecade is neither validated nor limited; it is stored as passed.
            this.PointsPerDecade = pointsPerDecade;
            this.DwellTimePerPoint = dwellTimePerPoint;
            // The dwell periods and the dwell mode are stored in every dwell mode; callers that
            // omit them get periods 1 and TimePerPoint.
            this.DwellPeriodsPerPoint = dwellPeriodsPerPoint;
            this.DwellMode = dwellMode;
            this.SweepTime = sweepTime;
            this.BlockTime = blockTime;

            PropertySetterFinish(nameof(SaveSweepSettings));
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws ArgumentOutOfRangeException.
        /// Start and end values go to the derived check together with the requested sweep mode. For
        /// points, dwell time, sweep time and block time, the bounds are the ones the setters clamp
        /// to, so validated values pass those setters unchanged.
        /// </summary>
        private void ValidateSweepSettings(
            bool sweepEnabled,
            float startValue,
            float endValue,
            SweepEndBehaviorType sweepEndBehavior,
            FunctionGeneratorSweepMode sweepMode,
            ushort pointsPerSweep,
            float dwellTimePerPoint,
            float sweepTime,
            float blockTime,
            ushort dwellPeriodsPerPoint,
            FunctionGeneratorSweepDwellMode dwellMode)
        {
            ValidateSweepEnabled(sweepEnabled);
            ValidateSweepValueAgainstConstraints(startValue, "startValue", sweepMode);
            ValidateSweepValueAgainstConstraints(endValue, "endValue", sweepMode);
            // Enum.IsDefined rejects numeric codes cast to the enum types that name no member; the
            // setters would otherwise store such codes as they are.
            if (!Enum.IsDefined(typeof(SweepEndBehaviorType), sweepEndBehavior)) throw new ArgumentOutOfRangeException(nameof(sweepEndBehavior), "Invalid enumeration value.");
            if (!Enum.IsDefined(typeof(FunctionGeneratorSweepMode), sweepMode)) throw new ArgumentOutOfRangeException(nameof(sweepMode), "Invalid enumeration value.");
            ValidateValueAgainstConstraints(pointsPerSweep, SystemConstraints.GetSweepMinimalPointsPerSweep(), SystemConstraints.GetSweepMaximalPointsPerSweep(), nameof(pointsPerSweep));
            ValidateValueAgainstConstraints(dwellTimePerPoint, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalDwellTimePerPoint(), nameof(dwellTimePerPoint));
            ValidateValueAgainstConstraints(dwellPeriodsPerPoint, SystemConstraints.GetSweepMinimalDwellPeriodsPerPoint(), SystemConstraints.GetSweepMaximalDwellPeriodsPerPoint(), nameof(dwellPeriodsPerPoint));
            if (!Enum.IsDefined(typeof(FunctionGeneratorSweepDwellMode), dwellMode)) throw new ArgumentOutOfRangeException(nameof(dwellMode), "Invalid enumeration value.");
            ValidateValueAgainstConstraints(sweepTime, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalSweepTime(), nameof(sweepTime));
            ValidateValueAgainstConstraints(blockTime, SystemConstraints.GetSweepMinimalTime(), SystemConstraints.GetSweepMaximalBlockTime(), nameof(blockTime));
        }

        /// <summary>
        /// Only enabling can be refused; the delegate is still invoked for false, but false never
        /// throws.
        /// </summary>
        private void ValidateSweepEnabled(bool sweepEnabled)
        {
            if (!_isSweepEnablePossibleDelegate() && sweepEnabled)
                throw new ArgumentOutOfRangeException(nameof(sweepEnabled), "Enabling of sweep is not possible.");
        }

        protected abstract void ValidateSweepValueAgainstConstraints(float value, string paramName, FunctionGeneratorSweepMode sweepModeLimitation);

        /// <summary>
        /// Uses the same bounds as LimitValueToConstraints but throws instead of clamping. For
        /// example, 0 checked against a range of 2 to 1000 throws with the message "Value is too
        /// low. The valid range is from 2 to 1000."
        /// </summary>
        protected void ValidateValueAgainstConstraints<T>(T value, T minValue, T maxValue, string paramName) where T : IComparable
        {
            if (value.CompareTo(minValue) < 0)
            {
                throw new ArgumentOutOfRangeException(paramName, $"Value is too low. The valid range is from {minValue} to {maxValue}.");
            }
            if (value.CompareTo(maxValue) > 0)
            {
                throw new ArgumentOutOfRangeException(paramName, $"Value is too high. The valid range is from {minValue} to {maxValue}.");
            }
        }

        /// <summary>
        /// calculates the PointsPerSweep depending on the dwellTimePerPoint and the sweepTime
        /// can be used to calculate the pointsPerSweep before calling SaveSweepSettings
        /// </summary>
        /// <param name="dwellTimePerPoint">to calculate with</param>
        /// <param name="sweepTime">is given by end application</param>
        /// <returns>rounded number of points</returns>
        public ushort CalculatePointsPerSweep(float dwellTimePerPoint, float sweepTime)
        {
            // Rounds the ratio of sweep time to dwell time half away from zero. For example, 1.0 s
            // with 0.3 s per point gives 3.33, which becomes 3 points. The cast to ushort has no
            // range check, so the quotient must stay within 0 to 65535.
            return (ushort)Math.Round(sweepTime / dwellTimePerPoint, 0, MidpointRounding.AwayFromZero);
        }
        
        /// <summary>
        /// calculates the sweepTime depending on the dwellMode
        /// can be used to calculate the sweepTime before calling SaveSweepSettings
        /// </summary>
        /// <param name="dwellTimePerPoint">to calculate with</param>
        /// <param name="dwellPeriodsPerPoint">to calculate with</param>
        /// <param name="pointsPerSweep">to calculate with</param>
        /// <returns>the sweep time in seconds </returns>
        public float CalculateSweepTime(FunctionGeneratorSweepDwellMode dwellMode, FunctionGeneratorSweepMode sweepMode, float startValue, float endValue, float dwellTimePerPoint, ushort dwellPeriodsPerPoint, ushort pointsPerSweep)
        {
            // TimePerPoint multiplies, so 0.1 s per point and 2 points give 0.2 s. PeriodsPerPoint
            // delegates to the wrapper, which also receives the start and end values and the sweep
            // mode. Any other dwell mode gives 0.
            float resultTime = dwellMode switch
            {
                FunctionGeneratorSweepDwellMode.TimePerPoint => dwellTimePerPoint * pointsPerSweep,
                FunctionGeneratorSweepDwellMode.PeriodsPerPoint => Ixmeto.G5.FunctionGeneratorWrapper.FunctionGenerator.CalculateFrequencySweepTimeFromPeriods(startValue, endValue, pointsPerSweep, dwellPeriodsPerPoint, sweepMode),
                _ => 0F,
            };

            return resultTime;
        }
        
        /// <summary>
        /// calculates the points per sweep depending on the points per decade and the decade count
        /// </summary>
        /// <param name="pointsPerDecade">the number of points per decade</param>
        /// <param name="decadeCount">the decade count of the sweep</param>
        /// <returns>the number of total sweep points</returns>
        public int CalculatePointsPerSweep(int pointsPerDecade, int decadeCount)
        {
            // Zero decades is treated like one decade. For example, 10 points per decade over 3
            // decades gives 10 * 3 + 1 = 31 points, and over 0 decades gives 11 points. The result
            // is raised to the system minimum of points per sweep.
            var calculatedResult = decadeCount == 0 ? pointsPerDecade + 1 : pointsPerDecade * decadeCount + 1;
            
            return Math.Max((int)SystemConstraints.GetSweepMinimalPointsPerSweep(), calculatedResult); 
        }
        
        /// <summary>
        /// calculates the points per decade depending on the points per sweep and the decade count
        /// </summary>
        /// <param name="pointsPerSweep">the number of total sweep points</param>
        /// <param name="decadeCount">the decade count of the sweep</param>
        /// <returns>the number of points per decade</returns>
        public float CalculatePointsPerDecade(int pointsPerSweep, float decadeCount)
        {
            // Inverse of the integer CalculatePointsPerSweep: 31 points over 3 decades gives (31 -
            // 1) / 3 = 10. The division is done in float, so 30 points give 9.67, which
            // LimitPointsPerDecade can round. Zero decades returns pointsPerSweep - 1, matching
            // the forward calculation.
            if (decadeCount == 0)
                return pointsPerSweep - 1;
            return (pointsPerSweep - 1) / decadeCount;
        }

        /// <summary>
        /// limit the points per decade value to the controller constraints
        /// </summary>
        /// <param name="pointsPerDecade">the desired points per decade value to limit</param>
        /// <returns>the number of points per decade after applying the constraints</returns>
        public int LimitPointsPerDecade(float pointsPerDecade)
        {
            // Rounds half away from zero, so 2.5 becomes 3 and 2.4 becomes 2, then enforces the
            // system minimum of points per decade.
            var rounded = (int)Math.Round(pointsPerDecade, MidpointRounding.AwayFromZero);
            
            return Math.Max((int)SystemConstraints.GetSweepMinimalPointsPerDecade(), rounded);
        } 
        
        /// <summary>
        /// calculate the decade count depending on the start and end value
        /// </summary>
        /// <param name="startValue">the sweep start value</param>
        /// <param name="endValue">the sweep end value</param>
        /// <returns>the decade count</returns>
        public float CalculateDecadeCount(float startValue, float endValue)
        {
            // Returns -1 when either end is zero or the ends differ in sign, since the ratio's
            // logarithm is then not a finite decade count. Otherwise it returns |log10(end /
            // start)| computed in double: 10 to 1000 gives 2, 1000 to 10 also gives 2, -1 to -100
            // gives 2, and 20 to 50 gives about 0.398.
            if (startValue == 0 || endValue == 0)
                return -1;
            if (Math.Sign(startValue) != Math.Sign(endValue))
                return -1;
            return (float)Math.Abs(Math.Log10((double)endValue / startValue));
        }

        /// <summary>
        /// calculates the DwellTimePerPoint that keeps the Sweep within the minimal and maximal sweep time
        /// can be used before calling SaveSweepSettings with a DwellTimePerPoint out of range to calculate a valid fitting value
        /// </summary>
        /// <returns>corrected DwellTimePerPoint or original value</returns>
        public float LimitDwellTimePerPoint(FunctionGeneratorSweepDwellMode dwellMode, FunctionGeneratorSweepMode sweepMode, float startValue, float endValue, float dwellTimePerPoint, ushort dwellPeriodsPerPoint, ushort pointsPerSweep)
        {
            // Only TimePerPoint is handled; any other dwell mode throws NotSupportedException.
            if (dwellMode != FunctionGeneratorSweepDwellMode.TimePerPoint)
            {
                throw new NotSupportedException();
            }
            // Rejected because dividing a limit by zero points would yield an infinite dwell time.
            if (pointsPerSweep == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(pointsPerSweep), "pointsPerSweep must not be 0!");
            }
            float minSweepTime = SystemConstraints.GetSweepMinimalTime();
            float maxSweepTime = SystemConstraints.GetSweepMaximalSweepTime();

            float resultingSweepTime = CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, dwellPeriodsPerPoint, pointsPerSweep);

            float resultingDwellTimePerPoint = dwellTimePerPoint;

            // With sweep time equal to dwell time times points, a time above the maximum scales
            // the dwell time down to max / points. With a 1000 s maximum, 1 s per point over 2000
            // points gives 2000 s, so the dwell time becomes 0.5 s. A time below the minimum
            // scales it up to min / points in the same way.
            if (resultingSweepTime > maxSweepTime)
            {
                resultingDwellTimePerPoint = maxSweepTime / pointsPerSweep;
            }
            else if (resultingSweepTime < minSweepTime)
            {
                resultingDwellTimePerPoint = minSweepTime / pointsPerSweep;
            }

            // The result is not checked against the dwell-time-per-point limits, which
            // SaveSweepSettings still validates.
            return resultingDwellTimePerPoint;
        }

        /// <summary>
        /// calculates the PointsPerSweep to ensure that the sweep runtime will never be more than the maximal sweep time
        /// note: can be used before calling SaveSweepSettings with a pointsPerSweep too big to calculate a valid fitting value
        /// </summary>
        /// <param name="desiredPointsPerSweep">the desired PointsPerSweep</param>
        /// <returns>corrected desiredPointsPerSweep</returns>
        public int LimitPointsPerSweep(int desiredPointsPerSweep, FunctionGeneratorSweepDwellMode dwellMode, FunctionGeneratorSweepMode sweepMode, float startValue, float endValue, float dwellTimePerPoint, ushort dwellPeriodsPerPoint)
        {
            // Only PeriodsPerPoint is handled; any other dwell mode throws NotSupportedException.
            if (dwellMode != FunctionGeneratorSweepDwellMode.PeriodsPerPoint)
            {
                throw new NotSupportedException();
            }
            float maxSweepTime = SystemConstraints.GetSweepMaximalSweepTime();
            ushort minPointsPerSweep = SystemConstraints.GetSweepMinimalPointsPerSweep();

            float resultingSweepTime = CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, dwellPeriodsPerPoint, (ushort)desiredPointsPerSweep);

            int resultingPointsPerSweep = desiredPointsPerSweep;

            // Points are reduced only when exactly one period per point is requested and the sweep
            // is too long. Other period counts, and sweeps that are too short, return the desired
            // count unchanged.
            if (dwellPeriodsPerPoint == 1 && resultingSweepTime > maxSweepTime)
            {
                // Walks down from the desired count to the system minimum and keeps the first
                // count whose sweep time fits. If no count fits, the desired count is returned.
                for (int i = desiredPointsPerSweep; i >= minPointsPerSweep; i--)
                {
                    if (CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, dwellPeriodsPerPoint, (ushort)i) <= maxSweepTime)
                    {
                        resultingPointsPerSweep = i;
                        break;
                    }
                }
            }
            
            return resultingPointsPerSweep;
        }

        /// <summary>
        /// calculates the DwellPeriodsPerPoint to keep the sweep runtime within the minimal and maximal sweep time
        /// note: can be used before calling SaveSweepSettings with a dwellPeriodsPerPoint out of range to calculate a valid fitting value
        /// </summary>
        /// <param name="desiredDwellPeriodsPerPoint">the desired DwellPeriodsPerPoint</param>
        /// <returns>DwellPeriodsPerPoint after applying the limit</returns>
        public int LimitDwellPeriodsPerPoint(int desiredDwellPeriodsPerPoint, FunctionGeneratorSweepDwellMode dwellMode, FunctionGeneratorSweepMode sweepMode, float startValue, float endValue, float dwellTimePerPoint, ushort pointsPerSweep)
        {
            // Only PeriodsPerPoint is handled; any other dwell mode throws NotSupportedException.
            if (dwellMode != FunctionGeneratorSweepDwellMode.PeriodsPerPoint)
            {
                throw new NotSupportedException();
            }
            float minSweepTime = SystemConstraints.GetSweepMinimalTime();
            float maxSweepTime = SystemConstraints.GetSweepMaximalSweepTime();
            ushort minDwellPeriodsPerPoint = SystemConstraints.GetSweepMinimalDwellPeriodsPerPoint();
            ushort maxDwellPeriodsPerPoint = SystemConstraints.GetSweepMaximalDwellPeriodsPerPoint();

            float resultingSweepTime = CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, (ushort)desiredDwellPeriodsPerPoint, pointsPerSweep);

            int resultingDwellPeriodsPerPoint = desiredDwellPeriodsPerPoint;

            // A sweep that is too long walks down from the desired period count towards the system
            // minimum and keeps the first count that fits the maximal sweep time.
            if (resultingSweepTime > maxSweepTime)
            {
                for (int i = desiredDwellPeriodsPerPoint; i >= minDwellPeriodsPerPoint; i--)
                {
                    if (CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, (ushort)i, pointsPerSweep) <= maxSweepTime)
                    {
                        resultingDwellPeriodsPerPoint = i;
                        break;
                    }
                    else
                    {
                        // Reached only when the loop gets down to 1, that is when the system
                        // minimum is at most 1. If no count fits, the result then becomes the
                        // minimum; with a higher minimum, the desired count is kept instead.
                        if (i == 1)
                            resultingDwellPeriodsPerPoint = minDwellPeriodsPerPoint;
                    }
                }
            }
            else if (resultingSweepTime < minSweepTime)
            {
                // A sweep that is too short walks up towards the system maximum and keeps the
                // first count that reaches the minimal sweep time. If none reaches it, the desired
                // count is returned.
                for (int i = desiredDwellPeriodsPerPoint; i <= maxDwellPeriodsPerPoint; i++)
                {
                    if (CalculateSweepTime(dwellMode, sweepMode, startValue, endValue, dwellTimePerPoint, (ushort)i, pointsPerSweep) >= minSweepTime)
                    {
                        resultingDwellPeriodsPerPoint = i;
                        break;
                    }
                }
            }

            return resultingDwellPeriodsPerPoint;
        }

        /// <summary>
        /// Writes every default through its setter, so each value is clamped, pushed to any
        /// existing value item and its change events fire. SweepEnabled comes first and, being
        /// false, needs neither firmware support nor the delegate's approval. PointsPerDecade is
        /// not reset.
        /// </summary>
        public void RestoreToDefault()
        {
            this.SweepEnabled = SweepEnabledDefault;
            this.StartValue = StartValueDefault;
            this.EndValue = EndValueDefault;
            this.SweepEndBehavior = SweepEndBehaviorDefault;
            this.SweepMode = SweepModeDefault;
            this.PointsPerSweep = PointsPerSweepDefault;
            this.DwellTimePerPoint = DwellTimePerPointDefault;
            RestoreDwellModeToDefault();
            this.SweepTime = SweepTimeDefault;
            this.BlockTime = BlockTimeDefault;
        }
        
        /// <summary>
        /// Can be called on its own to reset only the dwell pair, to 1 period per point and
        /// TimePerPoint mode.
        /// </summary>
        public void RestoreDwellModeToDefault()
        {
            this.DwellPeriodsPerPoint = DwellPeriodsPerPointDefault;
            this.DwellMode = DwellModeDefault;
        }

        /// <summary>
        /// Refreshes every property from the device first, ignoring the NotSupportedException
        /// raised for old firmware, and only then subscribes the value items.
        /// </summary>
        internal void ActivateValueItemUpdate()
        {
            try
            {
                UpdateValues(null);
            }
            catch(NotSupportedException){}  
            SubscribeValueItems();
        }

        /// <summary>
        /// Counterpart of ActivateValueItemUpdate; event handlers stay attached and only the
        /// subscription is dropped.
        /// </summary>
        internal void DeactivateValueItemUpdate()
        {
            UnsubscribeValueItems();
        }

        /// <summary>
        /// Attaches the matching handler to each existing item's ValueItemChangedEvent and skips
        /// null items. Calling it twice without ReleaseValueItemChangedEvents would attach the
        /// handlers twice, as with ordinary C# events, which is why InitValueItemsAndProperties
        /// releases first.
        /// </summary>
        protected void RegisterValueItemChangedEvents()
        {
            if (this._sweepEnabledValueItem16Bit is not null)
            {
                this._sweepEnabledValueItem16Bit.ValueItemChangedEvent += SweepEnabledChangedHandler;
            }
            if (this._startValueValueItem32Bit is not null)
            {
                this._startValueValueItem32Bit.ValueItemChangedEvent += StartValueChangedHandler;
            }
            if (this._endValueValueItem32Bit is not null)
            {
                this._endValueValueItem32Bit.ValueItemChangedEvent += EndValueChangedHandler;
            }
            if (this._sweepEndBehaviorValueItem16Bit is not null)
            {
                // The end-behavior handler is attached here as well, although the derived class
                // does the reading.
                this._sweepEndBehaviorValueItem16Bit.ValueItemChangedEvent += SweepEndBehaviorChangedHandler;
            }
            if (this._sweepModeValueItem16Bit is not null)
            {
                this._sweepModeValueItem16Bit.ValueItemChangedEvent += SweepModeChangedHandler;
            }
            if (this._pointsPerSweepValueItem16Bit is not null)
            {
                this._pointsPerSweepValueItem16Bit.ValueItemChangedEvent += PointsPerSweepChangedHandler;
            }
            if (this._dwellTimePerPointValueItem32Bit is not null)
            {
                this._dwellTimePerPointValueItem32Bit.ValueItemChangedEvent += DwellTimePerPointChangedHandler;
            }
            if (this._dwellPeriodsPerPointValueItem16Bit is not null)
            {
                this._dwellPeriodsPerPointValueItem16Bit.ValueItemChangedEvent += DwellPeriodsPerPointChangedHandler;
            }
            if (this._dwellModeValueItem16Bit is not null)
            {
                this._dwellModeValueItem16Bit.ValueItemChangedEvent += DwellModeChangedHandler;
            }
            if (this._sweepTimeValueItem32Bit is not null)
            {
                this._sweepTimeValueItem32Bit.ValueItemChangedEvent += SweepTimeChangedHandler;
            }
            if (this._blockTimeValueItem32Bit is not null)
            {
                this._blockTimeValueItem32Bit.ValueItemChangedEvent += BlockTimeChangedHandler;
            }
        }

        /// <summary>
        /// Mirror of RegisterValueItemChangedEvents for the same fields. An item that was replaced
        /// since registration is not reached, because only the current fields are used.
        /// </summary>
        protected void ReleaseValueItemChangedEvents()
        {
            if (this._sweepEnabledValueItem16Bit is not null)
            {
                this._sweepEnabledValueItem16Bit.ValueItemChangedEvent -= SweepEnabledChangedHandler;
            }
            if (this._startValueValueItem32Bit is not null)
            {
                this._startValueValueItem32Bit.ValueItemChangedEvent -= StartValueChangedHandler;
            }
            if (this._endValueValueItem32Bit is not null)
            {
                this._endValueValueItem32Bit.ValueItemChangedEvent -= EndValueChangedHandler;
            }
            if (this._sweepEndBehaviorValueItem16Bit is not null)
            {
                this._sweepEndBehaviorValueItem16Bit.ValueItemChangedEvent -= SweepEndBehaviorChangedHandler;
            }
            if (this._sweepModeValueItem16Bit is not null)
            {
                this._sweepModeValueItem16Bit.ValueItemChangedEvent -= SweepModeChangedHandler;
            }
            if (this._pointsPerSweepValueItem16Bit is not null)
            {
                this._pointsPerSweepValueItem16Bit.ValueItemChangedEvent -= PointsPerSweepChangedHandler;
            }
            if (this._dwellTimePerPointValueItem32Bit is not null)
            {
                this._dwellTimePerPointValueItem32Bit.ValueItemChangedEvent -= DwellTimePerPointChangedHandler;
            }
            if (this._dwellPeriodsPerPointValueItem16Bit is not null)
            {
                this._dwellPeriodsPerPointValueItem16Bit.ValueItemChangedEvent -= DwellPeriodsPerPointChangedHandler;
            }
            if (this._dwellModeValueItem16Bit is not null)
            {
                this._dwellModeValueItem16Bit.ValueItemChangedEvent -= DwellModeChangedHandler;
            }
            if (this._sweepTimeValueItem32Bit is not null)
            {
                this._sweepTimeValueItem32Bit.ValueItemChangedEvent -= SweepTimeChangedHandler;
            }
            if (this._blockTimeValueItem32Bit is not null)
            {
                this._blockTimeValueItem32Bit.ValueItemChangedEvent -= BlockTimeChangedHandler;
            }
        }

        /// <summary>
        /// Runs only once, guarded by the disposed flag. Handlers are released only on an explicit
        /// Dispose, so the value items stop calling back into this object before the base class
        /// disposes; the flag is set after base.Dispose.
        /// </summary>
        protected override void Dispose(bool calledFromDispose)
        {
            if (!this.disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseValueItemChangedEvents();
                }

                base.Dispose(calledFromDispose);
                this.disposed = true;
            }
        }
    }
}
