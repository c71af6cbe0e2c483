/*
 * Keeps the sequence-level function generator settings in step with five device value items and
 * decides from licences whether the generator may be enabled. Each public setter stores a changed
 * value, writes it to its value item when connected with all items present, then signals
 * completion. Device changes come back through ValueItemChanged and UpdatePropertyValue into the
 * same setters. Allowance is recomputed from the block settings' waveform and sweep flags when
 * enable is set, licences change, the block settings ask, or the system is initialised. Loads from
 * flash or file detach the value item handlers of this object and its block settings, then
 * reattach them in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;
using Ixmeto.G5.FunctionGeneratorWrapper;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Wraps all function generators settings and function generator sequence settings.
    /// </summary>
    public sealed class FuncGenSequenceSettings : FuncGenBaseSettings, ILicensingOptionsObserver, IFuncGenSequenceSettings
    {
        #region fields
        /// <summary>
        /// Device item for the enable flag; stays null until InitValueItemsAndProperties obtains
        /// it, and ValueItemsInitialized checks it together with the other four items.
        /// </summary>
        private ValueItem16Bit _generalEnableValueItem16Bit;

        private ValueItem16Bit _triggerModeValueItem16Bit;

        /// <summary>
        /// Device item behind FuncGenFinishedBehaviour; the enum travels as a 16-bit unsigned
        /// value.
        /// </summary>
        private ValueItem16Bit _terminationBehaviourValueItem16Bit;

        /// <summary>
        /// 32-bit items for the repetition count (unsigned) and the delay between sweeps (float).
        /// </summary>
        private ValueItem32Bit _functionBlockRepetitionsValueItem32Bit;

        private ValueItem32Bit _delayBetweenSweepsValueItem32Bit;


        /// <summary>
        /// Backing value of GeneralEnable; changed only through its setter, which applies the
        /// licence check.
        /// </summary>
        private bool _generalEnable;

        /// <summary>
        /// Last computed allowance; it is forced to false while disconnected and left unchanged for
        /// waveforms the calculation does not handle.
        /// </summary>
        private bool _functionGeneratorIsAllowed;

        /// <summary>
        /// Local copy of the block settings' base function type, refreshed by
        /// FuncGenBlockSettingsChanged.
        /// </summary>
        private FunctionGeneratorWaveformInternal _baseFunctionType;

        private FuncGenTriggerMode _funcGenTriggerMode;

        private FunctionGeneratorSequenceFinishBehaviour _funcGenFinishedBehaviour;

        private uint _functionBlockRepetitions;

        private float _delayBetweenSweeps;
        #endregion fields

        #region actions
        /// <summary>
        /// Delegate function to deserialize function generator settings XML files.
        /// </summary>
        /// <param name="xmlFilePath"></param>
        public delegate void DeserializeFuncGenSettingsXmlHandler(string xmlFilePath);
        #endregion actions

        #region Properties
        /// <summary>
        /// Source of the activated licences; the observer registration made in the constructor is
        /// removed again in ReleaseEvents.
        /// </summary>
        private ILicensingOptionsManager LicensingOptionsManager { get; }

        /// <summary>
        /// Each of these licence checks scans GetAllOnceActivatedLicenses again on every read, so
        /// no result is kept between calls.
        /// </summary>
        private bool TfeLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.Tfe);

        private bool SweepLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.Sweep);

        private bool AapLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.Aap);

        private bool SasLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.SasControl);

        /// <summary>
        /// True only while connected and all five value items exist; setters write to the device
        /// only then, otherwise they only keep the local value.
        /// </summary>
        private bool ValueItemsInitialized => IsConnected && _generalEnableValueItem16Bit != null && _triggerModeValueItem16Bit != null && _terminationBehaviourValueItem16Bit != null
                                              && _functionBlockRepetitionsValueItem32Bit != null && _delayBetweenSweepsValueItem32Bit != null;

        /// <summary>
        /// Settings for the function blocks of the sequence.
        /// </summary>
        public FuncGenBlockSettings FuncGenBlockSettings { get; private set; }

        /// <summary>
        /// Represents if feature requests like base-, shape weighed sweeps, etc are allowed (enabled) depending on
        /// the current settings.
        /// </summary>
        public bool FunctionGeneratorIsAllowed
        {
            get => _functionGeneratorIsAllowed;
            private set
            {
                // Change notification and completion are raised only when the helper reports a
                // changed value; this value has no device item, it is only computed.
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _functionGeneratorIsAllowed, ref value))
                {
                    PropertySetterFinish(nameof(FunctionGeneratorIsAllowed));
                }
            }
        }

        /// <summary>
        /// Helper/feedback value. The one which is currently used for calculation.
        /// </summary>
        public FunctionGeneratorWaveformInternal BaseFunctionType
        {
            get => _baseFunctionType;
            private set
            {
                // Completion is reported for this object's own property name, so listeners of this
                // object learn about waveform changes made in the block settings.
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _baseFunctionType, ref value))
                {
                    PropertySetterFinish(nameof(BaseFunctionType));
                }
            }
        }

        /// <summary>
        /// Enables the function generator.
        /// </summary>
        public bool GeneralEnable
        {
            get => _generalEnable;
            set
            {
                // Allowance is recomputed on every set, even when the value does not change, using
                // the block's current waveform and sweep flags.
                var checkIfFunctionGeneratorIsAllowedToSelect = CheckIfFunctionGeneratorIsAllowedToSelect(FuncGenBlockSettings.BaseFunctionType, FuncGenBlockSettings.FrequencySweepSettings.SweepEnabled, FuncGenBlockSettings.PeakSweepSettings.SweepEnabled);
                FunctionGeneratorIsAllowed = checkIfFunctionGeneratorIsAllowedToSelect.functionGeneratorIsAllowed;

                // Only turning on is blocked; false is always accepted, so the licence and block
                // handlers can force the generator off without a licence exception. Example: Sine
                // with a peak sweep, Tfe licence but no Sweep licence is not allowed, so setting
                // true throws before the stored value changes.
                if (!FunctionGeneratorIsAllowed && value)
                {
                    throw new LicensingException();
                }

                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _generalEnable, ref value))
                {
                    if (ValueItemsInitialized)
                    {
                        // Pushes the value to the device item only when ValueItemsInitialized
                        // holds; otherwise the value stays local until UpdatePropertyValue later
                        // overwrites it from the device.
                        SetAndUpdateValueItemWithoutChangeNotification(_generalEnableValueItem16Bit,
                            value,
                            ValueItemChanged,
                            (float)IoItemUpdateFrequencyT.EManual);
                    }

                    // Raised after the device write, so PropertySetterFinished handlers see the
                    // final state.
                    PropertySetterFinish(nameof(GeneralEnable));
                }
            }
        }

        /// <summary>
        /// Trigger mode settings.
        /// </summary>
        public FuncGenTriggerMode FuncGenTriggerMode
        {
            get => _funcGenTriggerMode;
            set
            {
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _funcGenTriggerMode, ref value))
                {
                    if (ValueItemsInitialized)
                    {
                        // The enum is sent as its ushort value and UpdatePropertyValue casts the
                        // device value back the same way, so the values must fit in 16 bits.
                        SetAndUpdateValueItemWithoutChangeNotification(_triggerModeValueItem16Bit,
                            (ushort)value,
                            ValueItemChanged,
                            (float)IoItemUpdateFrequencyT.EManual);
                    }

                    PropertySetterFinish(nameof(FuncGenTriggerMode));
                }
            }
        }

        /// <summary>
        /// Behaviour of the function generator after the sweep sequence has finished.
        /// </summary>
        public FunctionGeneratorSequenceFinishBehaviour FuncGenFinishedBehaviour
        {
            get => _funcGenFinishedBehaviour;
            set
            {
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _funcGenFinishedBehaviour, ref value))
                {
                    if (ValueItemsInitialized)
                    {
                        SetAndUpdateValueItemWithoutChangeNotification(_terminationBehaviourValueItem16Bit,
                            (ushort)value,
                            ValueItemChanged,
                            (float)IoItemUpdateFrequencyT.EManual);
                    }

                    PropertySetterFinish(nameof(FuncGenFinishedBehaviour));
                }
            }
        }

        /// <summary>
        /// Repetitions of the actual sweep sequence (block repetitions) - function block of <see cref="FuncGenBlockSettings"/>.
        /// </summary>
        public uint FunctionBlockRepetitions
        {
            get => _functionBlockRepetitions;
            set
            {
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _functionBlockRepetitions, ref value))
                {
                    if (ValueItemsInitialized)
                    {
                        // The unsigned count goes to the 32-bit item unchanged and is read back
                        // through UnsignedValue.
                        SetAndUpdateValueItemWithoutChangeNotification(_functionBlockRepetitionsValueItem32Bit,
                            value,
                            ValueItemChanged,
                            (float)IoItemUpdateFrequencyT.EManual);
                    }

                    PropertySetterFinish(nameof(FunctionBlockRepetitions));
                }
            }
        }

        /// <summary>
        /// Delay time between function block repetitions (block repetitions) - function block of <see cref="FuncGenBlockSettings"/>.
        /// </summary>
        public float DelayBetweenSweeps
        {
            get => _delayBetweenSweeps;
            set
            {
                if (this.NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _delayBetweenSweeps, ref value))
                {
                    if (ValueItemsInitialized)
                    {
                        // Written as float to the 32-bit item and read back through FloatValue in
                        // UpdatePropertyValue.
                        SetAndUpdateValueItemWithoutChangeNotification(_delayBetweenSweepsValueItem32Bit,
                            value,
                            ValueItemChanged,
                            (float)IoItemUpdateFrequencyT.EManual);
                    }

                    PropertySetterFinish(nameof(DelayBetweenSweeps));
                }
            }
        }

        #endregion Properties

        #region constructors

        /// <summary>
        /// Constructs all settings objects needed for the function generator.
        /// Always uses On Demand as Update Frequency.
        /// </summary>
        public FuncGenSequenceSettings(ILicensingOptionsManager licensingOptionsManager, ISystem system,
            ISystemConstraints systemConstraints, FuncGenBlockSettings funcGenBlockSettings,
            IoItemUpdateFrequencyT updateFrequency, ReaderWriterLockSlim lockObject, ILogging logger, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator)
            : base("FuncGenSequenceSettings", system, systemConstraints, updateFrequency, lockObject, logger, valueItemUpdateDiscriminator)
        {
            // Block settings are assigned first because BaseFunctionType and the event
            // subscriptions below read them.
            FuncGenBlockSettings = funcGenBlockSettings;
            LicensingOptionsManager = licensingOptionsManager;
            BaseFunctionType = FuncGenBlockSettings.BaseFunctionType;

            // These subscriptions let the block settings report waveform changes here, force the
            // generator off after a disallowed waveform change, and query allowance through
            // CheckIfFunctionGeneratorIsAllowedToSelect; ReleaseEvents removes them on dispose.
            FuncGenBlockSettings.SettingsChanged += FuncGenBlockSettingsChanged;
            FuncGenBlockSettings.PropertySetterFinished += FuncGenBlockPropertySetterFinished;
            FuncGenBlockSettings.CheckIfFunctionGeneratorIsAllowedToSelect += CheckIfFunctionGeneratorIsAllowedToSelect;
            // Licence changes are delivered to UpdateLicensingOptionsInformation.
            LicensingOptionsManager.AttachLicensingOptionsObserver(this);

            // Runs last, so the value items are obtained and read only after all handlers are in
            // place.
            InitValueItemsAndProperties();
        }
        #endregion constructors

        /// <summary>
        /// Reads device values into the properties; a null guid refreshes all five items, any other
        /// guid only the matching one. While the flag is set, any further call returns at once, and
        /// finally clears it even when a setter throws.
        /// </summary>
        private void UpdatePropertyValue(string guid)
        {
            if (IsConnected && !ValueItemUpdateInProgress)
            {
                ValueItemUpdateInProgress = true;

                try
                {
                    if (ValueItemsInitialized)
                    {
                        // Items are read in this fixed order; if the GeneralEnable setter throws a
                        // LicensingException because the device reports enabled while the
                        // generator is not allowed, the later items are not read in this pass.
                        if (guid == null || _generalEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            _generalEnableValueItem16Bit.Update();
                            GeneralEnable = _generalEnableValueItem16Bit.BooleanValue;
                        }

                        if (guid == null || _triggerModeValueItem16Bit.Guid.Equals(guid))
                        {
                            _triggerModeValueItem16Bit.Update();
                            // The raw 16-bit value is cast directly to the enum.
                            FuncGenTriggerMode = (FuncGenTriggerMode)_triggerModeValueItem16Bit.UnsignedValue;
                        }

                        if (guid == null || _terminationBehaviourValueItem16Bit.Guid.Equals(guid))
                        {
                            _terminationBehaviourValueItem16Bit.Update();
                            FuncGenFinishedBehaviour = (FunctionGeneratorSequenceFinishBehaviour)_terminationBehaviourValueItem16Bit.UnsignedValue;
                        }

                        if (guid == null || _functionBlockRepetitionsValueItem32Bit.Guid.Equals(guid))
                        {
                            _functionBlockRepetitionsValueItem32Bit.Update();
                            FunctionBlockRepetitions = _functionBlockRepetitionsValueItem32Bit.UnsignedValue;
                        }

                        if (guid == null || _delayBetweenSweepsValueItem32Bit.Guid.Equals(guid))
                        {
                            _delayBetweenSweepsValueItem32Bit.Update();
                            DelayBetweenSweeps = _delayBetweenSweepsValueItem32Bit.FloatValue;
                        }
                    }
                }
                finally
                {
                    ValueItemUpdateInProgress = false;
                }
            }
        }

        /// <summary>
        /// Gets the value items of the sequence control when the function generator interfaces are available, and
        /// reads their values into the properties.
        /// </summary>
        private void InitValueItemsAndProperties()
        {
            // Value items are only fetched when the function generator interface can be
            // initialised; otherwise the fields keep whatever they held before.
            if (InitializeFunctionGeneratorInterface())
            {
                InitSubscriber();
                // Handlers are detached from the items currently in the fields before these are
                // replaced, and attached to the new ones at the end, so repeated initialisation
                // through InitializeSystem does not stack handlers.
                ReleaseValueItemChangedEvents();
                var monitoring = FunctionGeneratorSequenceControlMonitoring;
                var updateFrequency = FuncGenIoItemUpdateFrequencyT;
                // Each item comes from the sequence control monitoring interface with the shared
                // update frequency and CallerId and is stored into its field by reference.
                InitAndSubscribeValueItem(ref _generalEnableValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnableValueItem);
                InitAndSubscribeValueItem(ref _triggerModeValueItem16Bit, updateFrequency, CallerId, monitoring.GetTriggerModeValueItem);
                InitAndSubscribeValueItem(ref _terminationBehaviourValueItem16Bit, updateFrequency, CallerId, monitoring.GetSequenceFinishBehaviourValueItem);
                InitAndSubscribeValueItem(ref _functionBlockRepetitionsValueItem32Bit, updateFrequency, CallerId, monitoring.GetSweepFunctionRepeatCountValueItem);
                InitAndSubscribeValueItem(ref _delayBetweenSweepsValueItem32Bit, updateFrequency, CallerId, monitoring.GetSweepDelayValueItem);
                // Subscription happens only after all five items are obtained.
                SubscribeValueItems();
                RegisterValueItemChangedEvents();
            }

            // Runs even when the interface is unavailable; it then does nothing unless connected
            // with all items present.
            UpdatePropertyValue(null);
        }

        /// <summary>
        /// Each call attaches one more handler per item, so every caller releases first; calling it
        /// twice without ReleaseValueItemChangedEvents in between would deliver each change twice.
        /// </summary>
        private void RegisterValueItemChangedEvents()
        {
            if (_generalEnableValueItem16Bit != null)
            {
                _generalEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_triggerModeValueItem16Bit != null)
            {
                _triggerModeValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_terminationBehaviourValueItem16Bit != null)
            {
                _terminationBehaviourValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_functionBlockRepetitionsValueItem32Bit != null)
            {
                _functionBlockRepetitionsValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_delayBetweenSweepsValueItem32Bit != null)
            {
                _delayBetweenSweepsValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }
        }

        /// <summary>
        /// Updates the value items of the given property from the device when the update frequency is on demand.
        /// </summary>
        public void UpdateValueOfProperty(string nameOfProperty)
        {
            // Takes the write lock without a timeout, so manual refreshes are serialised with
            // ValueItemChanged.
            using (new WriteGuard(ReaderWriterLockSlim))
            {
                // Manual refreshes are ignored unless the update frequency is EManual, and also
                // while another update is in progress.
                if (FuncGenIoItemUpdateFrequencyT == IoItemUpdateFrequencyT.EManual && !ValueItemUpdateInProgress)
                {
                    foreach (var valueItem in GetValueItemsForProperty(nameOfProperty))
                    {
                        // Each item is refreshed through UpdatePropertyValue, which does nothing
                        // when disconnected.
                        UpdatePropertyValue(valueItem.Guid);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a property name to its value item by exact, case-sensitive comparison; each name
        /// matches at most one item, so the list has zero or one entry and an unknown name gives an
        /// empty list.
        /// </summary>
        private List<ValueItem> GetValueItemsForProperty(string nameOfProperty)
        {
            var valueItemsForProperty = new List<ValueItem>();

            if (nameOfProperty.Equals(nameof(GeneralEnable)))
            {
                valueItemsForProperty.Add(_generalEnableValueItem16Bit);
            }

            if (nameOfProperty.Equals(nameof(FuncGenTriggerMode)))
            {
                valueItemsForProperty.Add(_triggerModeValueItem16Bit);
            }

            if (nameOfProperty.Equals(nameof(FuncGenFinishedBehaviour)))
            {
                valueItemsForProperty.Add(_terminationBehaviourValueItem16Bit);
            }

            if (nameOfProperty.Equals(nameof(FunctionBlockRepetitions)))
            {
                valueItemsForProperty.Add(_functionBlockRepetitionsValueItem32Bit);
            }

            if (nameOfProperty.Equals(nameof(DelayBetweenSweeps)))
            {
                valueItemsForProperty.Add(_delayBetweenSweepsValueItem32Bit);
            }

            return valueItemsForProperty;
        }

        /// <summary>
        /// Recalculates the licensing state and initializes the value items again.
        /// </summary>
        public override void InitializeSystem()
        {
            // Progress is reported as started before the allowance is recalculated and the value
            // items are rebuilt, and as finished afterwards.
            SystemInitializationProgressChange(true);
            CalculateIfFunctionGeneratorIsAllowedToSelect(
                FuncGenBlockSettings.BaseFunctionType,
                FuncGenBlockSettings.FrequencySweepSettings.SweepEnabled,
                FuncGenBlockSettings.PeakSweepSettings.SweepEnabled);

            InitValueItemsAndProperties();
            SystemInitializationProgressChange(false);
        }

        /// <summary>
        /// Copies the current settings of the passed function generator settings into the local ones.
        /// </summary>
        /// <param name="settingsToLoad"></param>
        public override void LoadSettings(IFuncGenSettings settingsToLoad)
        {
            // Only another FuncGenSequenceSettings is copied; any other IFuncGenSettings is
            // ignored without error, and block settings are not copied here.
            if (settingsToLoad is FuncGenSequenceSettings funcGenSeqSettings)
            {
                // GeneralEnable is copied first, so a LicensingException from it leaves the other
                // properties unchanged; each assignment goes through the normal setter and writes
                // to the device when connected.
                GeneralEnable = funcGenSeqSettings.GeneralEnable;
                FuncGenFinishedBehaviour = funcGenSeqSettings.FuncGenFinishedBehaviour;
                DelayBetweenSweeps = funcGenSeqSettings.DelayBetweenSweeps;
                FunctionBlockRepetitions = funcGenSeqSettings.FunctionBlockRepetitions;
                FuncGenTriggerMode = funcGenSeqSettings.FuncGenTriggerMode;
                // IsOfflineMode is copied last, after the device writes above.
                IsOfflineMode = funcGenSeqSettings.IsOfflineMode;
            }
        }

        /// <summary>
        /// Value item is changed, update settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueItemChanged(object sender, EventArgs e)
        {
            // In offline mode device notifications are ignored entirely, so the local values are
            // not overwritten.
            if (!IsOfflineMode)
            {
                try
                {
                    try
                    {
                        // One-shot skip: an event from the item whose guid is stored in
                        // IgnoreUpdateOnceValueItemGuid is dropped and the guid cleared, so the
                        // next event from that item is processed again.
                        if (((ValueItem)sender).Guid.Equals(IgnoreUpdateOnceValueItemGuid))
                        {
                            IgnoreUpdateOnceValueItemGuid = string.Empty;
                        }
                        else
                        {
                            // Waits at most TimeOutTimeInMs for the write lock; a
                            // LicensingException from the enable setter is logged here and not
                            // rethrown.
                            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                            {
                                try
                                {
                                    UpdatePropertyValue(((ValueItem)sender).Guid);
                                }
                                catch (LicensingException licEx)
                                {
                                    Logger.LogError(licEx);
                                }
                            }
                        }
                    }
                    catch (SynchronizationLockException syncLockEx)
                    {
                        // Reached when the timed lock attempt throws; the retry below refreshes
                        // all five items (null guid) rather than only the sender's.
                        Logger.LogError("This exception probably was thrown because a preview calculation needed too long. " +
                                        "This may happen if more than one device is connected.", syncLockEx);
                        //retry with infinity timeout to allow future steps to be performed
                        using (new WriteGuard(ReaderWriterLockSlim, int.MaxValue))
                        {
                            UpdatePropertyValue(null);
                        }
                    }
                }
                catch (ValueItemException valueItemException)
                {
                    // Device access errors from either path end here and are logged with the value
                    // item result.
                    Logger.LogError($"ValueItem result: {valueItemException.Result}", valueItemException);
                }
            }
        }

        /// <summary>
        /// Load sequence data from flash memory.
        /// </summary>
        public bool LoadSequenceFromFlash(uint number, byte callerId)
        {
            // The try/finally makes sure the handlers of this object and the block settings are
            // reattached and completion is signalled even when loading throws.
            try
            {
                // Marks the start of a bulk change under the method's own name; the
                // PropertySetterFinish in finally closes it.
                InvokeSettingsChangedForProperty(nameof(LoadSequenceFromFlash));
                // Handlers are detached so the device changes caused by the load do not run
                // ValueItemChanged per item while the sequence is replaced.
                ReleaseValueItemChangedEvents();
                FuncGenBlockSettings.ReleaseValueItemChangedEvents();

                // Both sweeps are switched off in the block settings before the sequence is
                // loaded.
                FuncGenBlockSettings.FrequencySweepSettings.SweepEnabled = false;
                FuncGenBlockSettings.PeakSweepSettings.SweepEnabled = false;

                // The device load result is returned as is; block and sequence properties are read
                // from the device whatever that result is.
                var seqLoadRes = FunctionGeneratorManagement.LoadSequence(number, callerId);
                FuncGenBlockSettings.LoadFromFlash();

                UpdatePropertyValue(null);

                return seqLoadRes;
            }
            finally
            {
                RegisterValueItemChangedEvents();
                FuncGenBlockSettings.RegisterValueItemChangedEvents();
                PropertySetterFinish(nameof(LoadSequenceFromFlash));
            }
        }

        /// <summary>
        /// Load sequence data from a Ixmeto FuncGen XML file.
        /// </summary>
        /// <param name="filePath">Path to the XML file.</param>
        /// <param name="deserializeFuncGenSettingsXmlHandler">Adjust data for currently active device restrictions.</param>
        public void LoadSequenceFromFile(string filePath, DeserializeFuncGenSettingsXmlHandler deserializeFuncGenSettingsXmlHandler)
        {
            try
            {
                // Same bracket as the flash load; sequence values are read from the device before
                // the handler runs, and the handler receives the file path unchanged.
                InvokeSettingsChangedForProperty(nameof(LoadSequenceFromFile));
                ReleaseValueItemChangedEvents();
                FuncGenBlockSettings.ReleaseValueItemChangedEvents();

                UpdatePropertyValue(null);
                deserializeFuncGenSettingsXmlHandler(filePath);
            }
            finally
            {
                RegisterValueItemChangedEvents();
                FuncGenBlockSettings.RegisterValueItemChangedEvents();
                PropertySetterFinish(nameof(LoadSequenceFromFile));
            }
        }

        /// <summary>
        /// Transfer settings to a data structure for the device control library.
        /// </summary>
        public FuncGenSequenceConfiguration GetFuncGenSequenceConfiguration()
        {
            // Only repetitions, delay and finish behaviour are transferred; enable and trigger
            // mode are not part of this structure.
            return new FuncGenSequenceConfiguration
            {
                BlockRepetitions = FunctionBlockRepetitions,
                DelayBetweenBlockRepetitions = DelayBetweenSweeps,
                SequenceFinishBehaviour = FuncGenFinishedBehaviour,
            };
        }

        /// <summary>
        /// After a connect, when the value items are created and properties are initialized,
        /// the value items need to be updated once, to get the current values of the device.
        /// The updates are automatically handled by the <see cref="ValueItemUpdateDiscriminatorParameter"/>.
        /// </summary>
        public void ActivateValueItemUpdate()
        {
            // Values are read once before subscribing, so the properties hold the device state
            // before automatic updates start.
            UpdatePropertyValue(null);
            SubscribeValueItems();
        }

        /// <summary>
        /// Before a disconnect, the automatic update of value items need to be stopped.
        /// </summary>
        public void DeactivateValueItemUpdate()
        {
            // Only unsubscribes; the value item fields and the ValueItemChanged handlers stay in
            // place.
            UnsubscribeValueItems();
        }

        /// <summary>
        /// Calculates the value of the <see cref="FunctionGeneratorIsAllowed"/> based on the licenses.
        /// </summary>
        private void CalculateIfFunctionGeneratorIsAllowedToSelect(FunctionGeneratorWaveformInternal selectedWaveform, bool frequencySweepEnabled, bool peakSweepEnabled)
        {
            // Disconnected always gives false. The four standard waveforms need Tfe, plus Sweep
            // when either sweep is on; UserDefined needs Tfe, plus Sweep only for a peak sweep, so
            // a frequency sweep alone needs no Sweep licence; ApplicationAreaProgramming needs
            // Aap, plus Sweep for a peak sweep; SolarArraySimulation needs only Sas, whatever the
            // sweeps.
            if (IsConnected)
            {
                switch (selectedWaveform)
                {
                    case FunctionGeneratorWaveformInternal.Sine:
                    case FunctionGeneratorWaveformInternal.RectifiedSine:
                    case FunctionGeneratorWaveformInternal.Rectangle:
                    case FunctionGeneratorWaveformInternal.Triangle:
                        // Both operands are plain bools, so the non-short-circuit or gives the
                        // same result as ||. Example: Triangle, frequency sweep on, peak sweep
                        // off, Tfe present, Sweep absent gives true && false, so not allowed.
                        if (frequencySweepEnabled | peakSweepEnabled)
                        {
                            FunctionGeneratorIsAllowed = TfeLicenseAvailable && SweepLicenseAvailable;
                        }
                        else
                        {
                            FunctionGeneratorIsAllowed = TfeLicenseAvailable;
                        }

                        break;
                    case FunctionGeneratorWaveformInternal.UserDefined:
                        if (peakSweepEnabled)
                        {
                            FunctionGeneratorIsAllowed = TfeLicenseAvailable && SweepLicenseAvailable;
                        }
                        else
                        {
                            FunctionGeneratorIsAllowed = TfeLicenseAvailable;
                        }

                        break;
                    case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                        if (peakSweepEnabled)
                        {
                            FunctionGeneratorIsAllowed = AapLicenseAvailable && SweepLicenseAvailable;
                        }
                        else
                        {
                            FunctionGeneratorIsAllowed = AapLicenseAvailable;
                        }

                        break;
                    case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                        FunctionGeneratorIsAllowed = SasLicenseAvailable;
                        break;
                    // Any other waveform leaves FunctionGeneratorIsAllowed at its previous value.
                    default:
                        break;
                }
            }
            else
            {
                // While disconnected nothing may be enabled and the licence lists are not
                // consulted.
                FunctionGeneratorIsAllowed = false;
            }
        }

        /// <summary>
        /// Handle changes of the function block setting.
        /// </summary>
        private void FuncGenBlockSettingsChanged(object sender, string nameOfProperty)
        {
            // Compares against the literal name BaseFunctionType; other block property changes are
            // ignored here.
            if (nameof(BaseFunctionType).Equals(nameOfProperty))
            {
                BaseFunctionType = FuncGenBlockSettings.BaseFunctionType;
            }
        }

        /// <summary>
        /// Called when a property setter of function generator block setting has finished
        /// and function generator function in block setting is not allowed.
        /// This forces general enable to false to stop the function generator.
        /// </summary>
        private void FuncGenBlockPropertySetterFinished(string nameOfProperty)
        {
            // Uses the allowance as last computed, without recalculating; setting false never
            // throws a licence exception.
            if (nameof(BaseFunctionType).Equals(nameOfProperty) && !FunctionGeneratorIsAllowed)
            {
                GeneralEnable = false;
            }
        }

        /// <summary>
        /// Check if the function generator is allowed to be turned on, depending on the licenses available and the
        /// selected waveform.
        /// </summary>
        private (bool generalEnable, bool functionGeneratorIsAllowed) CheckIfFunctionGeneratorIsAllowedToSelect(
            FunctionGeneratorWaveformInternal selectedWaveform, bool frequencySweepEnabled, bool peakSweepEnabled)
        {
            // Recalculates from the passed waveform and sweep flags rather than the block's stored
            // values, so both the property and the returned second element reflect the arguments.
            CalculateIfFunctionGeneratorIsAllowedToSelect(selectedWaveform, frequencySweepEnabled, peakSweepEnabled);
            return (GeneralEnable, FunctionGeneratorIsAllowed);
        }

        /// <summary>
        /// Counterpart of RegisterValueItemChangedEvents; removing a handler that is not attached
        /// has no effect in C#, so repeated calls change nothing.
        /// </summary>
        private void ReleaseValueItemChangedEvents()
        {
            if (_generalEnableValueItem16Bit != null)
            {
                _generalEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_triggerModeValueItem16Bit != null)
            {
                _triggerModeValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_terminationBehaviourValueItem16Bit != null)
            {
                _terminationBehaviourValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_functionBlockRepetitionsValueItem32Bit != null)
            {
                _functionBlockRepetitionsValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_delayBetweenSweepsValueItem32Bit != null)
            {
                _delayBetweenSweepsValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }
        }

        #region Viewers
        /// <summary>
        /// Identifier added to the notification message that triggers the system-viewer.
        /// </summary>
        public string LicensingOptionsObserverIdentifier { get; set; }
        #endregion Viewers

        #region LicensingOptionsObserver
        /// <summary>
        /// Recalculate the dependent properties <see cref="FunctionGeneratorIsAllowed"/> and check if the value is changed.
        /// </summary>
        public void UpdateLicensingOptionsInformation(List<LicensingData> activatedLicensesList)
        {
            try
            {
                // Recalculates from LicensingOptionsManager and the block's current waveform and
                // sweep flags; if connected and no longer allowed, the generator is switched off,
                // and a ValueItemException from that device write is logged.
                CalculateIfFunctionGeneratorIsAllowedToSelect(
                    FuncGenBlockSettings.BaseFunctionType,
                    FuncGenBlockSettings.FrequencySweepSettings.SweepEnabled,
                    FuncGenBlockSettings.PeakSweepSettings.SweepEnabled);

                if (IsConnected)
                {
                    if (!FunctionGeneratorIsAllowed)
                    {
                        GeneralEnable = false;
                    }
                }
            }
            catch (ValueItemException valueItemException)
            {
                Logger.LogError($"ValueItem result: {valueItemException.Result}", valueItemException);
            }
        }
        #endregion LicensingOptionsObserver

        private void ReleaseEvents()
        {
            // Each block subscription made in the constructor is removed; the licence observer and
            // the value item handlers follow.
            if (FuncGenBlockSettings != null)
            {
                FuncGenBlockSettings.SettingsChanged -= FuncGenBlockSettingsChanged;
            }

            if (FuncGenBlockSettings != null)
            {
                FuncGenBlockSettings.PropertySetterFinished -= FuncGenBlockPropertySetterFinished;
            }

            if (FuncGenBlockSettings != null)
            {
                FuncGenBlockSettings.CheckIfFunctionGeneratorIsAllowedToSelect -= CheckIfFunctionGeneratorIsAllowedToSelect;
            }

            LicensingOptionsManager?.DetachLicensingOptionsObserver(this);

            ReleaseValueItemChangedEvents();
        }

        /// <summary>
        /// Set only after base.Dispose has run.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Disposes the class
        /// </summary>
        /// <param name="calledFromDispose">true: method has been called from dispose, false: method has been called from destructor</param>
        protected override void Dispose(bool calledFromDispose)
        {
            // The flag turns repeated Dispose calls into no-ops; event cleanup runs only on the
            // explicit Dispose path, while base.Dispose runs on both paths.
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseEvents();
                }

                base.Dispose(calledFromDispose);
                _disposed = true;
            }
        }
    }
}
