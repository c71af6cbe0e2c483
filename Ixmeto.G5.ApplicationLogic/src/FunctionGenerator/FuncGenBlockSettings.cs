/*
 * Keeps the settings of one function generator block in step with a connected device, in both
 * directions. Each public setter takes the shared write lock and, where enabled, clamps the value
 * through a curve object chosen by the current waveform. It then stores the value, writes it to
 * the matching device value item unless offline, and finishes with a change notification. Device
 * changes come back through value item events and explicit update calls into UpdatePropertyValue,
 * which reassigns the same properties while ValueItemUpdateInProgress keeps them from writing
 * back. Peak value, scale value and the data points are derived from one another, and licences
 * together with the two sweep settings decide which waveforms are offered and whether the
 * generator may stay enabled. InitValueItemsAndProperties must have found the device interface
 * before any value item is read or written; until then the setters only store values locally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ch.Ixmeto.Common.Extensions;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeepCloneable;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;
using Ixmeto.G5.FunctionGeneratorWrapper;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    public sealed partial class FuncGenBlockSettings : FuncGenBaseSettings, ILicensingOptionsObserver
    {
        #region private fields

        /// <summary>
        /// Set once in the constructor. When true, the setters for peak, offset, frequency,
        /// symmetry and the AAP values clamp their input through the curve from
        /// GenerateFuncGenCurve; when false, every value is stored as given.
        /// </summary>
        private readonly bool _doLimitValuesToConstraints;

        /// <summary>
        /// Milliseconds added to the lock timeout of the waveform, quantity and value item paths.
        /// InitializeSystem raises it to 9000 for the whole initialization and its finally block
        /// puts it back to 0.
        /// </summary>
        private int _additionalTimeOutTime;

        /// <summary>
        /// True only inside LoadFromFlash. While set, the licence check never throws,
        /// BaseFunctionTypeInternal keeps the device points, and
        /// SetPeakValueAccordingToMaxValueInDataPoints does nothing.
        /// </summary>
        private bool _loadFromFlashInProgress;
        /// <summary>
        /// True while ReadDataPointItemsFromDevice refills the points, so UpdateValueOfProperty
        /// does not start a second point read for DataPoints at the same time.
        /// </summary>
        private bool _dataPointsUpdateInProgress;
        private bool _enableManualScaling;
        /// <summary>
        /// Set at the end of Dispose so events are released and the sweep settings are disposed at
        /// most once.
        /// </summary>
        private bool _disposed;

        #region valueItems

        /// <summary>
        /// Enable item of the sequence control; it mirrors FunctionGeneratorIsEnabled in both
        /// directions.
        /// </summary>
        private ValueItem16Bit _generalEnableValueItem16Bit;
        /// <summary>
        /// Function select item of the block. Only SetFunctionSelect reads and writes it, and it is
        /// not hooked to ValueItemChanged.
        /// </summary>
        private ValueItem16Bit _physicalReferencePresetValueItem16Bit;
        /// <summary>
        /// Holds the device waveform as the ushort of a Waveform value. The device has no separate
        /// rectified sine; that case is Sine plus the rectify item.
        /// </summary>
        private ValueItem16Bit _baseFunctionValueItem16Bit;
        private ValueItem32Bit _baseFunctionRepetitionsValueItem32Bit;
        private ValueItem16Bit _exponentialEnvelopeEnableValueItem16Bit;
        private ValueItem32Bit _exponentialEnvelopeTimeConstantValueItem32Bit;
        private ValueItem16Bit _rectifyAmplitudeEnableValueItem16Bit;
        private ValueItem32Bit _rampTimeValueItem32Bit;
        private ValueItem16Bit _functionEnableValueItem16Bit;
        private bool _aapInputFilterEnable;
        private FunctionGeneratorPhysicalQuantity _aapInputType;
        /// <summary>
        /// AAP input scale is kept in percent, so the default 100 means a factor of 1 on the
        /// device.
        /// </summary>
        private float _aapInputScale = 100f;
        /// <summary>
        /// Cut-off frequency default; AapInputFilterCutOffFrequency sends it to the device without
        /// any unit conversion.
        /// </summary>
        private float _aapInputFilterCutOffFrequency = 1000.0f;
        private bool _sweepLicenseAvailable;

        #endregion

        #region values of valueItems

        /// <summary>
        /// Peak shown to the user. For point-based waveforms it equals _scaleValue times the
        /// largest absolute data point; for the fixed waveforms the two are equal.
        /// </summary>
        private float _peakValue = 1.0f;
        /// <summary>
        /// Amplitude actually written to the device through _amplitudeValueItem32Bit.
        /// </summary>
        private float _scaleValue = 1.0f;
        private ValueItem32Bit _amplitudeValueItem32Bit;
        private ValueItem32Bit _offsetValueItem32Bit;

        private float _frequency = 50;
        private ValueItem32Bit _frequencyValueItem32Bit;

        /// <summary>
        /// Symmetry in percent; the device stores a fraction, so the default 50 is 0.5 on the
        /// device.
        /// </summary>
        private float _symmetry = 50;
        private ValueItem32Bit _symmetryValueItem32Bit;
        
        /// <summary>
        /// Read into FuncGenMaximumNumberOfPoints whenever connected; offline the limit comes from
        /// SystemConstraints instead.
        /// </summary>
        private ValueItem32Bit _funcGenMaximumNumberOfPointsValueItem32Bit;

        private ValueItem16Bit _aapInputFilterEnableValueItem16Bit;
        private ValueItem16Bit _aapInputTypeValueItem16Bit;
        private ValueItem32Bit _aapInputScaleValueItem32Bit;
        private ValueItem32Bit _aapInputFilterCutOffFrequencyValueItem32Bit;
        /// <summary>
        /// Backing field of PhysicalReferencePresetType; it is also handed to the peak sweep
        /// settings after each set.
        /// </summary>
        private FunctionGeneratorPhysicalQuantity _physicalReferencePresetType;
        /// <summary>
        /// Public waveform selection. The setter copies it into _baseFunctionTypeInternal, either
        /// directly during a device read or through the internal setter with its side effects.
        /// </summary>
        private FunctionGeneratorWaveformInternal _baseFunctionType;
        /// <summary>
        /// Waveform actually applied; its setter deletes or reads points, rescales and writes the
        /// waveform item. It normally equals _baseFunctionType once a set has finished.
        /// </summary>
        private FunctionGeneratorWaveformInternal _baseFunctionTypeInternal;
        private uint _baseFunctionRepetitions;
        private float _offset;
        private bool _exponentialEnvelopeEnable;
        private bool _rectifyAmplitudeEnable;
        /// <summary>
        /// Default time constant of 1.0; negative values are clamped to 0 by the setter.
        /// </summary>
        private float _exponentialEnvelopeTimeConstant = 1.0f;
        private float _rampTime;
        private bool _functionGeneratorIsEnabled;

        /// <summary>
        /// Reentrancy flag of the PhysicalReferencePresetType setter; other members read it to skip
        /// scaling and point side effects while the quantity changes.
        /// </summary>
        private bool _physicalReferencePresetTypeChanging;
        #endregion

        #endregion

        #region public properties

        #region publicProperties

        /// <summary>
        /// Source of the licence checks below; assigned in the constructor before
        /// InitValueItemsAndProperties, because a device read can already reach licence code.
        /// </summary>
        private ILicensingOptionsManager LicensingOptionsManager { get; }
        /// <summary>
        /// Handler contract: allowSelection says whether the waveform may be selected at all, and
        /// allowSweep whether it may be combined with the given sweep flags.
        /// </summary>
        internal delegate (bool allowSelection, bool allowSweep) CheckIfFunctionGeneratorIsAllowedToSelectHandler(FunctionGeneratorWaveformInternal selectedWaveform, bool frequencySweepEnabled, bool peakSweepEnabled);
        /// <summary>
        /// Raised by InvokeCheckIfFunctionGeneratorIsAllowedToSelect and
        /// UpdateLicensingOptionsInformation. With no subscriber, both skip their licence reaction.
        /// </summary>
        internal event CheckIfFunctionGeneratorIsAllowedToSelectHandler CheckIfFunctionGeneratorIsAllowedToSelect;

        #region license options / activated licenses

        /// <summary>
        /// Searches every licence ever activated, not only the current ones. When connected and
        /// enabled, Sine, RectifiedSine, Triangle, Rectangle and UserDefined are offered only with
        /// this licence.
        /// </summary>
        private bool TfeLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.Tfe);

        /// <summary>
        /// When connected and enabled, ApplicationAreaProgramming is offered only with this licence
        /// and with both sweeps off.
        /// </summary>
        private bool AapLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.Aap);

        /// <summary>
        /// When connected and enabled, SolarArraySimulation is offered only with this licence and
        /// with both sweeps off.
        /// </summary>
        private bool SasControlLicenseAvailable => LicensingOptionsManager.GetAllOnceActivatedLicenses.Any(license => license.LicenseOption == LicenseOption.SasControl);

        #endregion

        /// <summary>
        /// Created once in the constructor with the initial quantity. The quantity is kept in sync
        /// from the PhysicalReferencePresetType setter; the sweep calls IsPeakSweepEnablePossible
        /// to ask about the current waveform.
        /// </summary>
        public PeakSweepSettings PeakSweepSettings
        {
            get;
        }

        /// <summary>
        /// Created once in the constructor; the sweep calls IsFrequencySweepEnablePossible to learn
        /// whether the current waveform allows it.
        /// </summary>
        public FrequencySweepSettings FrequencySweepSettings
        {
            get;
        }

        /// <summary>
        /// True only when the sweep is enabled and the waveform is a fixed one. UserDefined, AAP
        /// and SAS all exclude it, which matches IsFrequencySweepEnablePossible.
        /// </summary>
        public bool FrequencySweepApplied => BaseFunctionType != FunctionGeneratorWaveformInternal.UserDefined &&
                                             BaseFunctionType != FunctionGeneratorWaveformInternal.ApplicationAreaProgramming &&
                                             BaseFunctionType != FunctionGeneratorWaveformInternal.SolarArraySimulation &&
                                             FrequencySweepSettings.SweepEnabled;

        /// <summary>
        /// Like FrequencySweepApplied, but UserDefined curves still allow a peak sweep; only AAP
        /// and SAS exclude it.
        /// </summary>
        public bool PeakSweepApplied => BaseFunctionType != FunctionGeneratorWaveformInternal.ApplicationAreaProgramming &&
                                        BaseFunctionType != FunctionGeneratorWaveformInternal.SolarArraySimulation && PeakSweepSettings.SweepEnabled;

        /// <summary>
        /// Besides the setter, the waveform setters add or remove SolarArraySimulation in this list
        /// in place and then raise the notification themselves.
        /// </summary>
        private List<FunctionGeneratorWaveformInternal> _availableFunctionGeneratorWaveforms;

        /// <summary>
        /// Usually replaced as a whole by UpdateAvailableFunctionGeneratorWaveforms; the list comes
        /// out ordered by enum value.
        /// </summary>
        public List<FunctionGeneratorWaveformInternal> AvailableFunctionGeneratorWaveforms
        {
            get { return _availableFunctionGeneratorWaveforms; }
            set { NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _availableFunctionGeneratorWaveforms, ref value); }
        }

        /// <summary>
        /// Written from device reads, licence checks and UpdateAvailableFunctionGeneratorWaveforms,
        /// never from outside except through reflection in LoadSettings.
        /// </summary>
        public bool FunctionGeneratorIsEnabled
        {
            get { return _functionGeneratorIsEnabled; }
            private set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _functionGeneratorIsEnabled, ref value))
                    {
                        if (!IsOfflineMode)
                        {
                            // Offline the state changes only locally; the enable item keeps its
                            // device value.
                            SetAndUpdateValueItemWithoutChangeNotification(_generalEnableValueItem16Bit, value, ValueItemChanged);
                        }
                        PropertySetterFinish(nameof(FunctionGeneratorIsEnabled));
                        // A null list leaves SweepLicenseAvailable as it is. The call
                        // reinitializes the value items and recomputes the waveform list, which
                        // can set this property to false again; that nested set stops as soon as
                        // the value no longer changes.
                        UpdateLicensingOptionsInformation(null);
                    }
                }
            }
        }

        /// <summary>
        /// Read from SystemConstraints on every access; nothing is cached.
        /// </summary>
        public float FuncGenCycleTimeInSeconds => SystemConstraints.GetFuncGenCycleTimeInSeconds();

        /// <summary>
        /// Offline this is set from SystemConstraints in UpdatePropertyValue, and connected it is
        /// set from the device item.
        /// </summary>
        public uint FuncGenMaximumNumberOfPoints 
        {
            get; 
            private set;
        }

        /// <summary>
        /// True only when all 18 value items exist, which requires that InitValueItemsAndProperties
        /// found the device interface. Several setters write to the device only when this holds.
        /// </summary>
        private bool ValueItemsInitialized => _physicalReferencePresetValueItem16Bit != null
                                              && _baseFunctionValueItem16Bit != null
                                              && _baseFunctionRepetitionsValueItem32Bit != null
                                              && _exponentialEnvelopeEnableValueItem16Bit != null
                                              && _exponentialEnvelopeTimeConstantValueItem32Bit != null
                                              && _rectifyAmplitudeEnableValueItem16Bit != null
                                              && _rampTimeValueItem32Bit != null
                                              && _offsetValueItem32Bit != null
                                              && _amplitudeValueItem32Bit != null
                                              && _frequencyValueItem32Bit != null
                                              && _symmetryValueItem32Bit != null
                                              && _funcGenMaximumNumberOfPointsValueItem32Bit != null
                                              && _aapInputFilterEnableValueItem16Bit != null
                                              && _aapInputTypeValueItem16Bit != null
                                              && _aapInputScaleValueItem32Bit != null
                                              && _aapInputFilterCutOffFrequencyValueItem32Bit != null
                                              && _functionEnableValueItem16Bit != null
                                              && _generalEnableValueItem16Bit != null;

        /// <summary>
        /// Changing the quantity sends it to the sequence control when connected. SetFunctionSelect
        /// may then force a full reread, the AAP input type is adjusted offline, and the peak sweep
        /// always gets the final value.
        /// </summary>
        public FunctionGeneratorPhysicalQuantity PhysicalReferencePresetType
        {
            get
            {
                return _physicalReferencePresetType;
            }
            set
            {
                // The extended timeout is used because a quantity change can run a complete forced
                // device reread while the lock is held.
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
                {
                    // Reentrancy guard: setters called below (SetFunctionSelect,
                    // UpdatePropertyValue) can assign this property again; the flag makes those
                    // nested assignments no-ops and suppresses scaling and data point side effects
                    // in BaseFunctionTypeInternal while the quantity changes.
                    if (!_physicalReferencePresetTypeChanging)
                    {
                        try
                        {
                            _physicalReferencePresetTypeChanging = true;
                            if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _physicalReferencePresetType, ref value))
                            {
                                if (!IsConnected)
                                {
                                    // While disconnected there is no device curve to keep, so
                                    // switching the physical quantity discards the local data
                                    // points.
                                    DataPoints.Clear();
                                }
                                // Inside a device read the value already came from the sequence
                                // control, so it is not sent back.
                                if (IsConnected && ValueItemsInitialized && !IsOfflineMode && !ValueItemUpdateInProgress)
                                {
                                    FunctionGeneratorSequenceControl.SetPhysicalQuantity(value);
                                }
                                PropertySetterFinish(nameof(PhysicalReferencePresetType));
                            }
                            // This runs even when the stored value did not change, so a device
                            // function select that differs from the stored quantity is still
                            // corrected and the values reread.
                            SetFunctionSelect(value);
                            // Offline only; keeps the AAP input quantity different from the output
                            // quantity that was just chosen.
                            UpdateAapInputType();
                        }
                        finally
                        {
                            _physicalReferencePresetTypeChanging = false;
                            // Runs in finally so the peak sweep always follows the stored
                            // quantity, even when the device write above throws.
                            PeakSweepSettings.PhysicalReferencePresetType = PhysicalReferencePresetType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public waveform selection. Each change runs the licence check, may add SAS to the offer
        /// list and passes the value on to BaseFunctionTypeInternal.
        /// </summary>
        public FunctionGeneratorWaveformInternal BaseFunctionType
        {
            get
            {
                return _baseFunctionType;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _baseFunctionType, ref value))
                    {
                        // Throws LicensingException under the conditions in the method below. The
                        // exception leaves this setter before the internal waveform and
                        // PropertySetterFinish are reached.
                        InvokeCheckIfFunctionGeneratorIsAllowedToSelect();
                        // SolarArraySimulation is hidden from the available list unless it is the
                        // current waveform, so it is added here when a device or load selects it.
                        if (value == FunctionGeneratorWaveformInternal.SolarArraySimulation && 
                            AvailableFunctionGeneratorWaveforms != null && 
                            !AvailableFunctionGeneratorWaveforms.Contains(FunctionGeneratorWaveformInternal.SolarArraySimulation))
                        {
                            AvailableFunctionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.SolarArraySimulation);
                            InvokeSettingsChangedForProperty(nameof(AvailableFunctionGeneratorWaveforms));
                        }
                        // Offline the AAP input type is corrected again, since a waveform change
                        // can go along with a quantity change when settings are loaded.
                        UpdateAapInputType();

                        // During a device read the backing field is set directly so the internal
                        // setter does not write the waveform back to the device or delete its data
                        // points.
                        if (ValueItemUpdateInProgress)
                        {
                            _baseFunctionTypeInternal = BaseFunctionType;
                        }
                        else
                        {
                            BaseFunctionTypeInternal = BaseFunctionType;
                        }
                        // Notification for BaseFunctionType comes after the internal waveform and
                        // all of its side effects have run.
                        PropertySetterFinish(nameof(BaseFunctionType));
                    }
                }
            }
        }
        /// <summary>
        /// Passes the current waveform and both sweep flags to the external handler. Example:
        /// connected, no flash load, and the handler returns (true, false) means it throws; (false,
        /// false) or (true, true) does not.
        /// </summary>
        private void InvokeCheckIfFunctionGeneratorIsAllowedToSelect()
        {
            if (CheckIfFunctionGeneratorIsAllowedToSelect != null)
            {
                var checkIfFunctionGeneratorIsAllowedToSelect =
                    CheckIfFunctionGeneratorIsAllowedToSelect(BaseFunctionType, FrequencySweepSettings.SweepEnabled, PeakSweepSettings.SweepEnabled);
                var allowSelection = checkIfFunctionGeneratorIsAllowedToSelect.allowSelection;
                var allowSweep = checkIfFunctionGeneratorIsAllowedToSelect.allowSweep;
                // Throws only when connected, the selection itself is allowed, the sweep
                // combination is not, and no flash load is running; callers such as
                // UpdatePropertyValue catch this and disable the generator.
                if (IsConnected && allowSelection && (!_loadFromFlashInProgress) && (!allowSweep))
                {
                    throw new LicensingException();
                }
            }
        }

        /// <summary>
        /// Applies a waveform. It decides manual scaling, deletes or reads the device points,
        /// recomputes peak and scale, writes the device waveform item and sets the rectify flag.
        /// </summary>
        public FunctionGeneratorWaveformInternal BaseFunctionTypeInternal
        {
            get
            {
                return _baseFunctionTypeInternal;
            }
            internal set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
                {
                    FunctionGeneratorWaveformInternal oldSelectedFunction = BaseFunctionTypeInternal;
                    // The old value is captured first because leaving SolarArraySimulation removes
                    // it from the available list and leaving any point-based waveform clears the
                    // device points.
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _baseFunctionTypeInternal, ref value))
                    {
                        // SAS is offered only while it is the current waveform, so leaving it
                        // takes it out of the list.
                        if (oldSelectedFunction == FunctionGeneratorWaveformInternal.SolarArraySimulation)
                        {
                            AvailableFunctionGeneratorWaveforms.Remove(FunctionGeneratorWaveformInternal.SolarArraySimulation);
                            InvokeSettingsChangedForProperty(nameof(AvailableFunctionGeneratorWaveforms));
                        }
                        // During a quantity change, manual scaling is left as it was;
                        // SetFunctionSelect later derives it from the reread values.
                        if (!_physicalReferencePresetTypeChanging)
                        {
                            // None and any other unlisted value leave EnableManualScaling
                            // unchanged.
                            switch (value)
                            {
                                case FunctionGeneratorWaveformInternal.Sine:
                                case FunctionGeneratorWaveformInternal.RectifiedSine:
                                case FunctionGeneratorWaveformInternal.Rectangle:
                                case FunctionGeneratorWaveformInternal.Triangle:
                                    EnableManualScaling = true;
                                    break;
                                case FunctionGeneratorWaveformInternal.UserDefined:
                                case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                                case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                                    EnableManualScaling = false;
                                    break;
                            }
                        }
                        
                        // Points are kept during a flash load or quantity change because those
                        // paths restore the device state rather than switch curves.
                        if (!_loadFromFlashInProgress && !_physicalReferencePresetTypeChanging)
                        {
                            // Example: UserDefined to Sine deletes the points, UserDefined to AAP
                            // deletes them as well, and Sine to UserDefined deletes nothing.
                            if (oldSelectedFunction == FunctionGeneratorWaveformInternal.UserDefined && value != FunctionGeneratorWaveformInternal.UserDefined ||
                                oldSelectedFunction == FunctionGeneratorWaveformInternal.ApplicationAreaProgramming && value != FunctionGeneratorWaveformInternal.ApplicationAreaProgramming ||
                                oldSelectedFunction == FunctionGeneratorWaveformInternal.SolarArraySimulation && value != FunctionGeneratorWaveformInternal.SolarArraySimulation)
                            {
                                DeleteAllDataPointItemsOnDevice();
                            }
                        }
                        // UserDefined and AAP load their curve from the device right away; SAS is
                        // not read here.
                        if (value == FunctionGeneratorWaveformInternal.UserDefined || value == FunctionGeneratorWaveformInternal.ApplicationAreaProgramming)
                        {
                            ReadDataPointItemsFromDevice();
                        }
                        if (!_physicalReferencePresetTypeChanging)
                        {
                            // PeakValue becomes ScaleValue times the largest absolute point; its
                            // setter then recomputes ScaleValue for the new waveform.
                            SetPeakValueAccordingToMaxValueInDataPoints();
                            if (IsConnected && ValueItemsInitialized && !IsOfflineMode)
                            {
                                // RectifiedSine is written as Sine; the rectify flag set below
                                // tells the device the difference.
                                Waveform internalWaveForm = ConvertInternalWaveformToWaveform(value);
                                SetAndUpdateValueItemWithoutChangeNotification(_baseFunctionValueItem16Bit, (ushort)internalWaveForm, ValueItemChanged);
                            }
                        }

                        // RectifiedSine is a Sine with the rectify flag set on the device; during
                        // a device read the flag comes from its own value item instead.
                        if (!ValueItemUpdateInProgress)
                        {
                            RectifyAmplitudeEnable = (value == FunctionGeneratorWaveformInternal.RectifiedSine);
                        }
                        // Notification comes last, after the waveform item and the rectify flag
                        // are updated.
                        PropertySetterFinish(nameof(BaseFunctionTypeInternal));
                    }
                }
            }
        }

        /// <summary>
        /// True for the fixed waveforms. For point-based ones it is true only when an AAP scale,
        /// offset or amplitude differs from its neutral value, as
        /// SetEnableManualScalingAccordingToValues shows.
        /// </summary>
        public bool EnableManualScaling
        {
            get { return _enableManualScaling; }

            set
            {
                if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _enableManualScaling, ref value))
                {
                    // Turning manual scaling off resets the point-based curves to their raw
                    // points: scale 1, peak from the largest absolute point, AAP scale 100 %,
                    // offset 0.
                    if (value == false)
                    {
                        // For the fixed waveforms only the AAP scale and offset below are reset;
                        // peak and scale stay as they are.
                        switch (BaseFunctionType)
                        {
                            case FunctionGeneratorWaveformInternal.UserDefined:
                            case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                            case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                                ScaleValue = 1.0f;
                                SetPeakValueAccordingToMaxValueInDataPoints();
                                break;
                        }
                        AapInputScale = 100.0f;
                        Offset = 0.0f;
                    }
                    else
                    {
                        if (!_physicalReferencePresetTypeChanging)
                        {
                            // Self-assignment re-runs the PeakValue setter so the peak is clamped
                            // again and ScaleValue recomputed for the current waveform.
                            PeakValue = PeakValue;
                        }
                    }

                    // Notification comes after the resets, so listeners see the neutral values
                    // already in place.
                    PropertySetterFinish(nameof(EnableManualScaling));
                }
            }
        }

        /// <summary>
        /// Whole-number count with no clamping; offline it is only stored locally.
        /// </summary>
        public uint BaseFunctionRepetitions
        {
            get
            {
                return _baseFunctionRepetitions;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _baseFunctionRepetitions, ref value))
                    {
                        if (!IsOfflineMode)
                        {
                            SetAndUpdateValueItemWithoutChangeNotification(_baseFunctionRepetitionsValueItem32Bit, value, ValueItemChanged);
                        }

                        PropertySetterFinish(nameof(BaseFunctionRepetitions));
                    }
                }
            }
        }

        /// <summary>
        /// Clamps through the current curve and stores the peak, then recomputes ScaleValue, which
        /// goes to the device as amplitude. Example without points: Sine with peak 3 gives scale 3.
        /// </summary>
        public float PeakValue
        {
            get
            {
                return _peakValue;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // The limit depends on the current waveform, so a curve object is built for
                    // each set; with limiting off the value passes through.
                    double limitAmplitudeAndOffsetToConstraints = _doLimitValuesToConstraints ? GenerateFuncGenCurve().LimitAmplitudeAndOffsetToConstraints(value) : (double)value;
                    // True when clamping altered the input. Example: a limit of 10 and an input of
                    // 12 stores 10 and sets this flag.
                    var valueWasChanged = !limitAmplitudeAndOffsetToConstraints.AlmostEquals(value);
                    value = (float)(limitAmplitudeAndOffsetToConstraints);

                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _peakValue, ref value))
                    {
                        // A value that was clamped but still differs from the stored one is
                        // announced by the normal setter path; only a clamp that leaves the stored
                        // value unchanged needs the extra notification below so the UI drops the
                        // rejected input.
                        valueWasChanged = false;

                        // Fixed waveforms and any unlisted waveform keep this factor of 1, so
                        // ScaleValue equals the peak.
                        float newScale = 1.0f;
                        switch (BaseFunctionType)
                        {
                            case FunctionGeneratorWaveformInternal.Sine:
                            case FunctionGeneratorWaveformInternal.Triangle:
                            case FunctionGeneratorWaveformInternal.Rectangle:
                            case FunctionGeneratorWaveformInternal.RectifiedSine:
                                newScale = 1.0f;
                                break;
                            case FunctionGeneratorWaveformInternal.UserDefined:
                            case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                            case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                                // ScaleValue is the device amplitude, i.e. peak divided by the
                                // largest absolute point. Example: points up to 0.5 and peak 2
                                // give scale 2 / 0.5 = 4. No points or a maximum near zero give
                                // scale = peak.
                                var dataPointMax = DataPoints.Count == 0 ? 1.0f : DataPoints.Max(x => Math.Abs(x.Item2));
                                newScale = dataPointMax.AlmostEquals(0, Delta) ? 1 : 1/dataPointMax;
                                break;
                        }
                        // The ScaleValue setter does the device write, and only when connected and
                        // initialized.
                        ScaleValue = newScale * value;

                        PropertySetterFinish(nameof(PeakValue));
                    }

                    // Still true only when the value was clamped back to the value already stored,
                    // so no other notification was raised.
                    if (valueWasChanged)
                    {
                        InvokeSettingsChangedForProperty(nameof(PeakValue));
                    }
                }
            }
        }

        /// <summary>
        /// Device amplitude. It is set only from inside this class: from PeakValue, from device
        /// reads, and from scale recalculations when points change.
        /// </summary>
        public float ScaleValue
        {
            get
            {
                return _scaleValue;
            }
            private set
            {
                // Nothing is written when the value is unchanged, so repeated peak recalculations
                // with the same result cost no device access.
                if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _scaleValue, ref value))
                {
                    if (IsConnected && ValueItemsInitialized && !IsOfflineMode)
                    {
                        SetAndUpdateValueItemWithoutChangeNotification(_amplitudeValueItem32Bit, value, ValueItemChanged);
                    }

                    PropertySetterFinish(nameof(ScaleValue));
                }
            }
        }

        /// <summary>
        /// Uses the same amplitude-and-offset limit as PeakValue. A SynchronizationLockException
        /// inside is logged and swallowed, so the caller gets no error and the value stays
        /// unchanged.
        /// </summary>
        public float Offset
        {
            get 
            { 
                return _offset; 
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        double limitAmplitudeAndOffsetToConstraints = _doLimitValuesToConstraints ? GenerateFuncGenCurve().LimitAmplitudeAndOffsetToConstraints(value) : (double)value;
                        var valueWasChanged = !limitAmplitudeAndOffsetToConstraints.AlmostEquals(value);
                        value = (float)(limitAmplitudeAndOffsetToConstraints);

                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _offset, ref value))
                        {
                            valueWasChanged = false;
                            // Offline the offset is stored and still announced, unlike Frequency
                            // and Symmetry, which are silent offline.
                            if (!IsOfflineMode)
                            {
                                SetAndUpdateValueItemWithoutChangeNotification(_offsetValueItem32Bit, value, ValueItemChanged);
                            }
                            PropertySetterFinish(nameof(Offset));
                        }
                        if (valueWasChanged)
                        {
                            InvokeSettingsChangedForProperty(nameof(Offset));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }
        /// <summary>
        /// Clamped only when the current curve is a FuncGenFrequencyBasedCurve; any other curve
        /// leaves the input as given.
        /// </summary>
        public float Frequency
        {
            get 
            { 
                return _frequency;
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        // When limiting is on, the null-coalescing keeps the raw value for curves
                        // that have no frequency limit.
                        double limitToConstraints = _doLimitValuesToConstraints ? (GenerateFuncGenCurve() as FuncGenFrequencyBasedCurve)?.LimitFrequencyToConstraints(value) ?? value : value;
                        var valueWasChanged = !limitToConstraints.AlmostEquals(value);
                        value = (float)(limitToConstraints);

                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _frequency, ref value))
                        {
                            // Offline the value is stored but not announced; valueWasChanged stays
                            // set, so a clamped value still raises one notification.
                            if (!IsOfflineMode)
                            {
                                valueWasChanged = false;
                                if (!IsOfflineMode && ValueItemsInitialized)
                                {
                                    SetAndUpdateValueItemWithoutChangeNotification(_frequencyValueItem32Bit, value, ValueItemChanged);
                                }

                                // Offline no PropertySetterFinish runs; only the clamp
                                // notification below can tell listeners about the change.
                                PropertySetterFinish(nameof(Frequency));
                            }
                        }
                        if (valueWasChanged)
                        {
                            InvokeSettingsChangedForProperty(nameof(Frequency));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Held in percent. Clamped only when the current curve is a FuncGenSymmetryCurve; other
        /// curves keep the input.
        /// </summary>
        public float Symmetry
        {
            get 
            { 
                return _symmetry; 
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        // Same pattern as Frequency: a curve without a symmetry limit passes the
                        // value through unchanged.
                        double limitToConstraints = _doLimitValuesToConstraints ? (GenerateFuncGenCurve() as FuncGenSymmetryCurve)?.LimitSymmetryToConstraints(value) ?? value : value;
                        var valueWasChanged = !limitToConstraints.AlmostEquals(value);
                        value = (float)limitToConstraints;

                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _symmetry, ref value))
                        {
                            if (!IsOfflineMode)
                            {
                                valueWasChanged = false;
                                if (!IsOfflineMode)
                                {
                                    // Symmetry is held in percent here; the extra argument
                                    // presumably scales it for the device, which stores a
                                    // fraction, matching the *100 on read and /100 on export (50 %
                                    // is 0.5).
                                    SetAndUpdateValueItemWithoutChangeNotification(_symmetryValueItem32Bit, value, ValueItemChanged, 100.0f);
                                }

                                PropertySetterFinish(nameof(Symmetry));
                            }
                        }
                        // Offline a changed value raises no notification unless clamping altered
                        // it; in that case this single notification is raised.
                        if (valueWasChanged)
                        {
                            InvokeSettingsChangedForProperty(nameof(Symmetry));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }



        /// <summary>
        /// Offline the comparison call still stores the new value, but the device write and the
        /// notification are both skipped.
        /// </summary>
        public bool AapInputFilterEnable
        {
            get
            {
                return _aapInputFilterEnable;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _aapInputFilterEnable, ref value) && !IsOfflineMode)
                    {
                        if (!IsOfflineMode)
                        {
                            SetAndUpdateValueItemWithoutChangeNotification(_aapInputFilterEnableValueItem16Bit, value, ValueItemChanged);
                        }
                        PropertySetterFinish(nameof(AapInputFilterEnable));
                    }
                }
            }
        }

        /// <summary>
        /// Written to the device as the ushort of the enum; UpdatePropertyValue casts it back the
        /// same way.
        /// </summary>
        public FunctionGeneratorPhysicalQuantity AapInputType
        {
            get
            {
                return _aapInputType;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _aapInputType, ref value))
                    {
                        if (!IsOfflineMode)
                        {
                            SetAndUpdateValueItemWithoutChangeNotification(_aapInputTypeValueItem16Bit, (ushort)value, ValueItemChanged);
                        }
                        PropertySetterFinish(nameof(AapInputType));
                    }
                }
            }
        }

        /// <summary>
        /// Percent value, clamped only by a FuncGenAapCurve, which GenerateFuncGenCurve returns for
        /// both AAP and SAS.
        /// </summary>
        public float AapInputScale
        {
            get
            {
                return _aapInputScale;
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        double limitToConstraints = _doLimitValuesToConstraints ? (GenerateFuncGenCurve() as FuncGenAapCurve)?.LimitAapInputScaleToConstraints(value) ?? value : value;
                        var valueWasChanged = !limitToConstraints.AlmostEquals(value);
                        value = (float)limitToConstraints;

                        // Example: input 50 is stored as 50 and sent so the device ends up at 0.5,
                        // matching the read-back at 1444.
                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _aapInputScale, ref value))
                        {
                            if (!IsOfflineMode)
                            {
                                valueWasChanged = false;
                                if (!IsOfflineMode)
                                {
                                    // AapInputScale is held in percent like Symmetry; the device
                                    // value is multiplied by 100 on read and divided by 100 on
                                    // export.
                                    SetAndUpdateValueItemWithoutChangeNotification(_aapInputScaleValueItem32Bit, value, ValueItemChanged, 100.0f);
                                }

                                PropertySetterFinish(nameof(AapInputScale));
                            }
                        }
                        // As with Frequency, an offline change is silent unless clamping altered
                        // the input.
                        if (valueWasChanged)
                        {
                            InvokeSettingsChangedForProperty(nameof(AapInputScale));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Sent unconverted, and clamped only when the current curve is a FuncGenAapCurve.
        /// </summary>
        public float AapInputFilterCutOffFrequency
        {
            get
            {
                return _aapInputFilterCutOffFrequency;
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        double limitToConstraints = _doLimitValuesToConstraints ? (GenerateFuncGenCurve() as FuncGenAapCurve)?.LimitAapInputFilterCutOffFrequencyToConstraints(value) ?? value : value;
                        var valueWasChanged = !limitToConstraints.AlmostEquals(value);
                        value = (float)limitToConstraints;

                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _aapInputFilterCutOffFrequency, ref value))
                        {
                            if (!IsOfflineMode)
                            {
                                valueWasChanged = false;
                                if (!IsOfflineMode)
                                {
                                    SetAndUpdateValueItemWithoutChangeNotification(_aapInputFilterCutOffFrequencyValueItem32Bit, value, ValueItemChanged);
                                }

                                PropertySetterFinish(nameof(AapInputFilterCutOffFrequency));
                            }
                        }
                        if (valueWasChanged)
                        {
                            InvokeSettingsChangedForProperty(nameof(AapInputFilterCutOffFrequency));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Set only from UpdateLicensingOptionsInformation when it gets a list; it keeps its last
        /// value when called with null.
        /// </summary>
        public bool SweepLicenseAvailable
        {
            get
            {
                return _sweepLicenseAvailable;
            }
            private set
            {
                // Only a real change raises a notification, so repeated licence updates with the
                // same result stay quiet.
                if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _sweepLicenseAvailable, ref value))
                {
                    PropertySetterFinish(nameof(SweepLicenseAvailable));
                }
            }
        }

        /// <summary>
        /// Plain flag written to the envelope enable item; offline it is only stored.
        /// </summary>
        public bool ExponentialEnvelopeEnable
        {
            get 
            { 
                return _exponentialEnvelopeEnable;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _exponentialEnvelopeEnable, ref value))
                    {
                        if (!IsOfflineMode)
                        {
                            // Device write happens only when the value changed and the mode is
                            // online.
                            SetAndUpdateValueItemWithoutChangeNotification(_exponentialEnvelopeEnableValueItem16Bit, value, ValueItemChanged);
                        }
                        PropertySetterFinish(nameof(ExponentialEnvelopeEnable));
                    }
                }
            }
        }

        /// <summary>
        /// Example: -2 is stored and sent as 0, and 0.5 goes through unchanged.
        /// </summary>
        public float ExponentialEnvelopeTimeConstant
        {
            get
            {
                return _exponentialEnvelopeTimeConstant;
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        // Negative time constants are clamped to 0 before storing and sending.
                        value = value < 0 ? 0 : value;
                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _exponentialEnvelopeTimeConstant, ref value))
                        {
                            if (!IsOfflineMode)
                            {
                                SetAndUpdateValueItemWithoutChangeNotification(_exponentialEnvelopeTimeConstantValueItem32Bit, value, ValueItemChanged);
                            }
                            PropertySetterFinish(nameof(ExponentialEnvelopeTimeConstant));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Mirrors the rectify item and keeps it consistent with the waveform: Sine with true
        /// becomes RectifiedSine, and RectifiedSine with false becomes Sine.
        /// </summary>
        public bool RectifyAmplitudeEnable
        {
            get 
            { 
                return _rectifyAmplitudeEnable; 
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _rectifyAmplitudeEnable, ref value))
                    {
                        if (!IsOfflineMode)
                        {
                            SetAndUpdateValueItemWithoutChangeNotification(_rectifyAmplitudeEnableValueItem16Bit, value, ValueItemChanged);
                        }
                        PropertySetterFinish(nameof(RectifyAmplitudeEnable));
                    }

                    // Rectify flag and waveform are kept consistent in both directions; setting
                    // BaseFunctionType re-enters this setter through BaseFunctionTypeInternal,
                    // which stops once the value no longer changes.
                    if (value && BaseFunctionType == FunctionGeneratorWaveformInternal.Sine)
                    {
                        // This nested set goes back through BaseFunctionTypeInternal, which
                        // assigns this property again with the same value; that inner set changes
                        // nothing, so it stops there.
                        BaseFunctionType = FunctionGeneratorWaveformInternal.RectifiedSine;
                    }

                    if (!value && BaseFunctionType == FunctionGeneratorWaveformInternal.RectifiedSine)
                    {
                        BaseFunctionType = FunctionGeneratorWaveformInternal.Sine;
                    }
                }
            }
        }

        /// <summary>
        /// Seconds are not converted; negative input is clamped before storing, as noted below.
        /// </summary>
        public float RampTime
        {
            get
            {
                return _rampTime;
            }
            set
            {
                try
                {
                    using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                    {
                        // Negative ramp times are clamped to 0.
                        value = value < 0 ? 0 : value;
                        if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _rampTime, ref value))
                        {
                            if (!IsOfflineMode)
                            {
                                // Offline the ramp time is stored only locally.
                                SetAndUpdateValueItemWithoutChangeNotification(_rampTimeValueItem32Bit, value, ValueItemChanged);
                            }
                            PropertySetterFinish(nameof(RampTime));
                        }
                    }
                }
                catch (SynchronizationLockException exception)
                {
                    Logger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Always non-null after construction. Most paths refill this same instance with its change
        /// handler detached; SequencePointsSetHandler and the DataPoints setter replace the
        /// instance.
        /// </summary>
        private ObservableCollection<Tuple<float, float>> _dataPoints;

        /// <summary>
        /// Replacing the collection validates the x order, moves the change handler to the new
        /// collection, rescales and pushes the points to the device.
        /// </summary>
        public ObservableCollection<Tuple<float, float>> DataPoints
        {
            get
            {
                return _dataPoints;
            }
            set
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    // The device notification handler is detached while the points are replaced so
                    // writing them back to the device does not re-enter SequencePointsSetHandler.
                    if (FunctionGeneratorBlockConfiguration != null) { FunctionGeneratorBlockConfiguration.SequencePointsSet -= SequencePointsSetHandler; }

                    // The validator works on an IList view of the new collection; nothing is
                    // stored if it fails.
                    IList<Tuple<float, float>> dataPoints = value;
                    // Throws on unsorted x-values before anything is changed;
                    // FunctionGeneratorBlockConfiguration is dereferenced here without a null
                    // check, so it must exist when this setter is used.
                    if (!global::Ixmeto.G5.ApplicationLogic.Base.System.FunctionGeneratorBlockConfiguration.ValidateDataPoints(dataPoints))
                    {
                        throw new ArgumentException("The x-values are not sorted in an ascending order.", nameof(DataPoints));
                    }
                    // The handler is removed from the old collection first so that collection no
                    // longer pushes changes to the device.
                    if (DataPoints != null)
                    {
                        _dataPoints.CollectionChanged -= DataPointsCollectionChanged;
                    }

                    // Online and changed: the new collection gets the handler, the scale is
                    // recalculated, and the points are sent with notification.
                    if (NotifySettingsChangedAndSetValueWhenPropertyChanged(ref _dataPoints, ref value) && !IsOfflineMode)
                    {
                        _dataPoints.CollectionChanged += DataPointsCollectionChanged;
                        // Scale is recalculated before the device write, so the amplitude and the
                        // points reach the device as a consistent pair.
                        UpdateScaling();
                        if (FunctionGeneratorBlockConfiguration != null)
                        {
                            FunctionGeneratorBlockConfiguration.SetSequencePointsWithNotification(DataPoints);
                        }

                        PropertySetterFinish(nameof(DataPoints));
                    }
                    else
                    {
                        // If the collection did not change or the mode is offline, the handler
                        // removed above is reattached to the current collection.
                        if (_dataPoints != null)
                        {
                            _dataPoints.CollectionChanged += DataPointsCollectionChanged;
                        }
                    }
                    // The device notification handler is always attached again, whether or not the
                    // points changed.
                    if (FunctionGeneratorBlockConfiguration != null) { FunctionGeneratorBlockConfiguration.SequencePointsSet += SequencePointsSetHandler; }
                }
            }
        }

        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// The order matters. The sweeps are created first, then the licensing manager and the
        /// point collection are in place before InitValueItemsAndProperties, because its device
        /// read uses both.
        /// </summary>
        public FuncGenBlockSettings(ILicensingOptionsManager licensingOptionsManager, ISystem system, ISystemConstraints systemConstraints,
            IoItemUpdateFrequencyT updateFrequency, ReaderWriterLockSlim lockObject, bool doLimitValuesToConstraints, ILogging logger, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator) : base("FuncGenBlockSettings", system, systemConstraints, updateFrequency, lockObject, logger, valueItemUpdateDiscriminator)
        {
            _doLimitValuesToConstraints = doLimitValuesToConstraints;
            // must be set here because a 'normal' property setter with InvokeSettingsChanged leads to deadlocks since a method is invoked beneath while object creation
            // waveform setting is automatically cached internally on system
            _baseFunctionType = FunctionGeneratorWaveformInternal.Sine;

            // Gets the default quantity here and later values from the quantity setter; the method
            // group lets the sweep ask about the waveform current at that moment.
            PeakSweepSettings = new PeakSweepSettings(system, systemConstraints, updateFrequency, lockObject, logger, valueItemUpdateDiscriminator, PhysicalReferencePresetType,
                IsPeakSweepEnablePossible);
            FrequencySweepSettings = new FrequencySweepSettings(system, systemConstraints, updateFrequency, lockObject, logger, valueItemUpdateDiscriminator,
                IsFrequencySweepEnablePossible);

            LicensingOptionsManager = licensingOptionsManager;
            // Must exist before InitValueItemsAndProperties, because UpdatePropertyValue clears
            // and refills it.
            _dataPoints = new ObservableCollection<Tuple<float, float>>();

            InitValueItemsAndProperties();
            // Registration as licence observer comes after InitValueItemsAndProperties because
            // license updates call it again.
            LicensingOptionsManager.AttachLicensingOptionsObserver(this);
            // Derives manual scaling from the values just read instead of from the defaults.
            SetEnableManualScalingAccordingToValues();

            // Sweep events are hooked only after initialization, so the first reads do not trigger
            // the waveform list or licence logic. ReleaseEvents removes the same handlers.
            FrequencySweepSettings.SweepEnabledChanged += SweepEnabledChangedHandler;
            PeakSweepSettings.SweepEnabledChanged += SweepEnabledChangedHandler;
            FrequencySweepSettings.BlockTimeChanged += BlockTimeChangedHandler;
            PeakSweepSettings.BlockTimeChanged += BlockTimeChangedHandler;
        }

        /// <summary>
        /// A peak sweep is possible for every waveform except AAP and SAS.
        /// </summary>
        private bool IsPeakSweepEnablePossible()
        {
            return BaseFunctionType != FunctionGeneratorWaveformInternal.ApplicationAreaProgramming && BaseFunctionType != FunctionGeneratorWaveformInternal.SolarArraySimulation;
        }

        /// <summary>
        /// A frequency sweep also excludes UserDefined, since its curve is given by points rather
        /// than a frequency.
        /// </summary>
        private bool IsFrequencySweepEnablePossible()
        {
            return BaseFunctionType != FunctionGeneratorWaveformInternal.ApplicationAreaProgramming && BaseFunctionType != FunctionGeneratorWaveformInternal.SolarArraySimulation &&
                   BaseFunctionType != FunctionGeneratorWaveformInternal.UserDefined;
        }

        /// <summary>
        /// Called from the quantity and waveform setters. Example: offline with output Current and
        /// AAP input Current switches the input to Voltage; output Power with input Power also
        /// switches the input to Voltage.
        /// </summary>
        private void UpdateAapInputType()
        {
            // Offline the AAP input must be a different quantity than the output; a matching one
            // is moved to another quantity. Connected, the device value is used as read.
            if (!IsConnected)
            {
                switch (PhysicalReferencePresetType)
                {
                    case FunctionGeneratorPhysicalQuantity.Voltage:
                        if (AapInputType == FunctionGeneratorPhysicalQuantity.Voltage)
                        {
                            AapInputType = FunctionGeneratorPhysicalQuantity.Current;
                        }
                        break;
                    case FunctionGeneratorPhysicalQuantity.Current:
                        if (AapInputType == FunctionGeneratorPhysicalQuantity.Current)
                        {
                            AapInputType = FunctionGeneratorPhysicalQuantity.Voltage;
                        }
                        break;
                    case FunctionGeneratorPhysicalQuantity.Power:
                    {
                        if (AapInputType == FunctionGeneratorPhysicalQuantity.Power)
                        {
                            AapInputType = FunctionGeneratorPhysicalQuantity.Voltage;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A sweep being switched on or off changes which waveforms are allowed. The list is
        /// rebuilt first, which may disable the generator, and then the check may throw
        /// LicensingException back to the sweep that raised the event.
        /// </summary>
        private void SweepEnabledChangedHandler(object sender, EventArgs e)
        {
            UpdateAvailableFunctionGeneratorWaveforms();
            InvokeCheckIfFunctionGeneratorIsAllowedToSelect();
        }

        private void BlockTimeChangedHandler(object sender, ValueChangedEventArgs e)
        {
            // Connected, block time comes from the device; offline both sweeps share the block
            // time of whichever one changed.
            if (!IsConnected)
            {
                var blockTime = (float)e.NewValue;
                SetBlockTime(blockTime);
            }
        }

        /// <summary>
        /// Sets the same block time on both sweeps, so they never hold different block times after
        /// this call.
        /// </summary>
        internal void SetBlockTime(float blockTime)
        {
            FrequencySweepSettings.BlockTime = blockTime;
            PeakSweepSettings.BlockTime = blockTime;
        }

        /// <summary>
        /// Sets the shared block time from the enabled sweeps, as described below, and returns it.
        /// </summary>
        public float CalculateBlockTime()
        {
            var frequencySweepEnabled = FrequencySweepSettings.SweepEnabled;
            var peakSweepEnabled = PeakSweepSettings.SweepEnabled;
            // Both sweeps share one block time: the longer sweep time when both run. Example:
            // frequency sweep 3 s and peak sweep 5 s give block time 5 s. With no sweep enabled
            // the block time is left unchanged.
            if (frequencySweepEnabled && peakSweepEnabled)
            {
                var blockTime = Math.Max(FrequencySweepSettings.SweepTime, PeakSweepSettings.SweepTime);
                SetBlockTime(blockTime);
            }
            else if (frequencySweepEnabled)
            {
                SetBlockTime(FrequencySweepSettings.SweepTime);
            } 
            else if (peakSweepEnabled)
            {
                SetBlockTime(PeakSweepSettings.SweepTime);
            }
            // The frequency sweep's value is returned; after SetBlockTime it equals the peak
            // sweep's.
            return FrequencySweepSettings.BlockTime;
        }

        /// <summary>
        /// Writes the quantity to the function select item. When the device held a different
        /// quantity, it forces a full reread and then rederives manual scaling and peak.
        /// </summary>
        private void SetFunctionSelect(FunctionGeneratorPhysicalQuantity functionSelect)
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
            {
                if (IsConnected && ValueItemsInitialized && !IsOfflineMode)
                {
                    // Only a real change of the quantity on the device triggers a full forced
                    // reread, since the device loads different values per quantity.
                    bool functionNameChanged = (int)functionSelect == _physicalReferencePresetValueItem16Bit.UnsignedValue ? false : true;
                    // The new quantity is written before the reread, so the reread returns the
                    // values stored for that quantity.
                    _physicalReferencePresetValueItem16Bit.UnsignedValue = (ushort)functionSelect;
                    _physicalReferencePresetValueItem16Bit.Update();
                    if (functionNameChanged)
                    {
                        // forceUpdate lets the reread run even when this is reached from inside
                        // UpdatePropertyValue, through its PhysicalReferencePresetType assignment.
                        UpdatePropertyValue(null, true, true);
                        SetEnableManualScalingAccordingToValues();
                        // Runs after the reread because peak updates inside the reread are skipped
                        // while the quantity is changing.
                        SetPeakValueAccordingToMaxValueInDataPoints();
                    }
                }
            }
        }

        /// <summary>
        /// Rereads everything after the device loaded stored settings. The physical quantity is
        /// taken from the sequence control and selected on the block first, so the reread returns
        /// that quantity's values.
        /// </summary>
        internal void LoadFromFlash()
        {
            try
            {
                _loadFromFlashInProgress = true;
                var physicalQuantityFromDevice = FunctionGeneratorSequenceControl.GetPhysicalQuantity();
                FunctionGeneratorBlockConfiguration.SetSelectedFunction(physicalQuantityFromDevice);

                // While the flag is set, the rereads do not delete points, do not throw licence
                // errors and do not recompute the peak.
                UpdatePropertyValue(null, true);
                // No valueItem associated with sweepEnabled, so no need to update it automatically
                FrequencySweepSettings.UpdateValueOfProperty(nameof(FrequencySweepSettings.SweepEnabled));
                PeakSweepSettings.UpdateValueOfProperty(nameof(PeakSweepSettings.SweepEnabled));
                // Manual scaling is derived from the loaded values before the flag is cleared and
                // the peak is recomputed.
                SetEnableManualScalingAccordingToValues();
                // Cleared before the final peak update, which is skipped while the flag is set;
                // finally clears it again if an earlier step throws.
                _loadFromFlashInProgress = false;
                SetPeakValueAccordingToMaxValueInDataPoints();
            }
            finally
            {
                _loadFromFlashInProgress = false;
            }
        }

        /// <summary>
        /// Rereads one property from the device in manual update mode. Example: "PeakValue" maps to
        /// the amplitude item, whose reread also reloads the points and checks the peak.
        /// nameOfProperty must not be null.
        /// </summary>
        public void UpdateValueOfProperty(string nameOfProperty)
        {
            using (new WriteGuard(ReaderWriterLockSlim))
            {
                // Manual update mode only, and never while a read is already running, to avoid
                // nested device reads.
                if (FuncGenIoItemUpdateFrequencyT == IoItemUpdateFrequencyT.EManual && !ValueItemUpdateInProgress)
                {
                    var valueItems = GetValueItemsForProperty(nameOfProperty);
                    foreach (var valueItem in valueItems)
                    {
                        // readValueFromDevice is true, so each mapped item is read from the device
                        // before its property is set.
                        UpdatePropertyValue(valueItem.Guid, true);
                    }
                }
                // DataPoints has no value item, so its name maps to an empty list above and is
                // handled by this separate point read.
                if (FuncGenIoItemUpdateFrequencyT == IoItemUpdateFrequencyT.EManual && !ValueItemUpdateInProgress
                    && !_dataPointsUpdateInProgress && nameOfProperty.Equals(nameof(DataPoints)))
                {
                    ReadDataPointItemsFromDevice();
                }
            }
        }

        /// <summary>
        /// This function returns all valueItems the corresponding property of the function generator property controls.
        /// For example: the property PhysicalReferencePresetType also controls enableValueItem -> if this property is updated,
        /// enableValueItem will be updated too.
        /// </summary>
        private List<ValueItem> GetValueItemsForProperty(string nameOfProperty)
        {
            // Names are matched exactly. Unknown names, FunctionGeneratorIsEnabled and DataPoints
            // give an empty list; PeakValue and ScaleValue both map to the amplitude item.
            List<ValueItem> valueItemsOfProperty = new List<ValueItem>();
            if (nameOfProperty.Equals(nameof(PhysicalReferencePresetType)))
            {
                valueItemsOfProperty.Add(_functionEnableValueItem16Bit);
            }
            if (nameOfProperty.Equals(nameof(BaseFunctionType)))
            {
                valueItemsOfProperty.Add(_functionEnableValueItem16Bit);
                valueItemsOfProperty.Add(_rectifyAmplitudeEnableValueItem16Bit);
                valueItemsOfProperty.Add(_baseFunctionValueItem16Bit);
            }
            if (nameOfProperty.Equals(nameof(BaseFunctionRepetitions)))
            {
                valueItemsOfProperty.Add(_baseFunctionRepetitionsValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(PeakValue)))
            {
                valueItemsOfProperty.Add(_amplitudeValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(ScaleValue)))
            {
                valueItemsOfProperty.Add(_amplitudeValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(Offset)))
            {
                valueItemsOfProperty.Add(_offsetValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(Frequency)))
            {
                valueItemsOfProperty.Add(_frequencyValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(Symmetry)))
            {
                valueItemsOfProperty.Add(_symmetryValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(AapInputFilterEnable)))
            {
                valueItemsOfProperty.Add(_aapInputFilterEnableValueItem16Bit);
            }
            if (nameOfProperty.Equals(nameof(AapInputType)))
            {
                valueItemsOfProperty.Add(_aapInputTypeValueItem16Bit);
            }
            if (nameOfProperty.Equals(nameof(AapInputScale)))
            {
                valueItemsOfProperty.Add(_aapInputScaleValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(AapInputFilterCutOffFrequency)))
            {
                valueItemsOfProperty.Add(_aapInputFilterCutOffFrequencyValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(ExponentialEnvelopeEnable)))
            {
                valueItemsOfProperty.Add(_exponentialEnvelopeEnableValueItem16Bit);
            }
            if (nameOfProperty.Equals(nameof(ExponentialEnvelopeTimeConstant)))
            {
                valueItemsOfProperty.Add(_exponentialEnvelopeTimeConstantValueItem32Bit);
            }
            if (nameOfProperty.Equals(nameof(RampTime)))
            {
                valueItemsOfProperty.Add(_rampTimeValueItem32Bit);
            }
            return valueItemsOfProperty;
        }

        /// <summary>
        /// A null guid rereads every property; otherwise only the property bound to that value
        /// item. Offline it only resets the point limit and disables the generator.
        /// </summary>
        internal void UpdatePropertyValue(string guid, bool readValueFromDevice, bool forceUpdate = false)
        {
            // Offline there are no device values: only the point limit is refreshed and the
            // generator is marked disabled.
            if (!IsConnected)
            {
                FuncGenMaximumNumberOfPoints = SystemConstraints.GetFuncGenMaximumDatapoints();
                // Setting false may run UpdateLicensingOptionsInformation, which comes back here
                // through InitValueItemsAndProperties; the inner call leaves the value false, so
                // the chain ends.
                FunctionGeneratorIsEnabled = false;
                return;
            }
            // Non-short-circuit | is used; the result equals || here since both sides are plain
            // bools. forceUpdate bypasses the in-progress guard for the quantity change path.
            if (!ValueItemUpdateInProgress | forceUpdate) //the force update is used by PhysicalReferencePresetType when aap mode is entered, because an error in the animation was detected
            {
                // Marks a device read so setters do not write back and the waveform setter uses
                // its direct path.
                ValueItemUpdateInProgress = true;
                try
                {
                    // Without all value items nothing is read, but the in-progress flag is still
                    // set and cleared.
                    if (ValueItemsInitialized)
                    {
                        if (guid == null)
                        {
                            // Points are refreshed only on a full reread and only when the device
                            // interface is available.
                            if (InitializeFunctionGeneratorInterface())
                            {
                                // Points are refilled with the change handler detached so each Add
                                // does not write back to the device.
                                _dataPoints.CollectionChanged -= DataPointsCollectionChanged;
                                _dataPoints.Clear();

                                var points = FunctionGeneratorBlockConfiguration.GetSequencePoints(CallerId);

                                foreach (var point in points)
                                {
                                    _dataPoints.Add(point);
                                }

                                _dataPoints.CollectionChanged += DataPointsCollectionChanged;

                                if (!_physicalReferencePresetTypeChanging)
                                {
                                    SetPeakValueAccordingToMaxValueInDataPoints();
                                }
                            }
                        }
                        // Each block below runs for a full reread or for the single item whose
                        // guid matches, in this fixed order.
                        if (guid == null || _funcGenMaximumNumberOfPointsValueItem32Bit.Guid.Equals(guid))
                        {
                            // readValueFromDevice is false when called from ValueItemChanged,
                            // where the item already holds the new value.
                            if (readValueFromDevice)
                            {
                                _funcGenMaximumNumberOfPointsValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }

                            FuncGenMaximumNumberOfPoints = _funcGenMaximumNumberOfPointsValueItem32Bit.UnsignedValue;
                        }

                        if (guid == null || _generalEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _generalEnableValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            FunctionGeneratorIsEnabled = _generalEnableValueItem16Bit.BooleanValue;
                        }

                        if (guid == null || _functionEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            // The quantity is taken from the sequence control rather than from the
                            // item's own value. The assignment can reach SetFunctionSelect and a
                            // forced nested reread.
                            PhysicalReferencePresetType = FunctionGeneratorSequenceControl.GetPhysicalQuantity(CallerId);
                        }

                        if (guid == null || _baseFunctionValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _baseFunctionValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // The rectify item is read further down, so a full reread converts
                            // with the previous flag; the RectifyAmplitudeEnable assignment at
                            // 1348 then switches between Sine and RectifiedSine if needed.
                            var newFunctionGeneratorType = ConvertWaveformToInternalWaveform(((int)_baseFunctionValueItem16Bit.UnsignedValue).ToEnum<Waveform>(), RectifyAmplitudeEnable);
                            // A device waveform that is not licensed in combination with the
                            // current sweeps still has to be shown, so the generator is disabled
                            // first and the assignment retried.
                            try
                            {
                                BaseFunctionType = newFunctionGeneratorType;
                            }
                            catch (LicensingException)
                            {
                                FunctionGeneratorIsEnabled = false;
                                BaseFunctionType = newFunctionGeneratorType;
                            }
                        }

                        if (guid == null || _baseFunctionRepetitionsValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _baseFunctionRepetitionsValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // Device count taken as is; the setter does not write back during a
                            // read because ValueItemUpdateInProgress is set.
                            BaseFunctionRepetitions = _baseFunctionRepetitionsValueItem32Bit.UnsignedValue;
                        }

                        if (guid == null || _exponentialEnvelopeEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _exponentialEnvelopeEnableValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            ExponentialEnvelopeEnable = _exponentialEnvelopeEnableValueItem16Bit.BooleanValue;
                        }

                        if (guid == null || _exponentialEnvelopeTimeConstantValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _exponentialEnvelopeTimeConstantValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // Float properties are only reassigned when they differ by more than
                            // Delta, so rounding on the device does not cause repeated writes
                            // back.
                            if (!ExponentialEnvelopeTimeConstant.AlmostEquals(_exponentialEnvelopeTimeConstantValueItem32Bit.FloatValue, Delta))
                            {
                                ExponentialEnvelopeTimeConstant = _exponentialEnvelopeTimeConstantValueItem32Bit.FloatValue;
                            }
                        }

                        if (guid == null || _rectifyAmplitudeEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _rectifyAmplitudeEnableValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // Besides storing the flag, the setter adjusts Sine and RectifiedSine
                            // to match it.
                            RectifyAmplitudeEnable = _rectifyAmplitudeEnableValueItem16Bit.BooleanValue;
                        }

                        if (guid == null || _rampTimeValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _rampTimeValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            if (!RampTime.AlmostEquals(_rampTimeValueItem32Bit.FloatValue, Delta))
                            {
                                RampTime = _rampTimeValueItem32Bit.FloatValue;
                            }
                        }

                        if (guid == null || _amplitudeValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _amplitudeValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // The points are reloaded with the amplitude because the displayed
                            // peak depends on both.
                            ReadDataPointItemsFromDevice();
                            var dataPointMax = _dataPoints.Count == 0 ? 1.0f : _dataPoints.Max(dataPoint => Math.Abs(dataPoint.Item2));
                            // Example: amplitude 4 with points whose largest absolute value is 0.5
                            // expects a peak of 2; if PeakValue is already 2, nothing further
                            // happens.
                            ScaleValue = _amplitudeValueItem32Bit.FloatValue;

                            // PeakValue is derived as amplitude times the largest absolute point;
                            // it is recomputed only if the stored one no longer matches.
                            if (!PeakValue.AlmostEquals(_amplitudeValueItem32Bit.FloatValue * dataPointMax, Delta))
                            {
                                // Recomputes PeakValue as ScaleValue times the largest point, then
                                // rederives manual scaling from the new state.
                                SetPeakValueAccordingToMaxValueInDataPoints();
                                SetEnableManualScalingAccordingToValues();
                            }
                        }

                        if (guid == null || _offsetValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _offsetValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            if (!Offset.AlmostEquals(_offsetValueItem32Bit.FloatValue, Delta))
                            {
                                // The setter still clamps, so a device offset outside the current
                                // limits is stored clamped.
                                Offset = _offsetValueItem32Bit.FloatValue;
                            }
                        }

                        if (guid == null || _frequencyValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _frequencyValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            if (!Frequency.AlmostEquals(_frequencyValueItem32Bit.FloatValue, Delta))
                            {
                                Frequency = _frequencyValueItem32Bit.FloatValue;
                            }
                        }

                        if (guid == null || _symmetryValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _symmetryValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // Device stores symmetry as a fraction; example: 0.25 from the device
                            // becomes 25 %.
                            if (!Symmetry.AlmostEquals(_symmetryValueItem32Bit.FloatValue * 100, Delta))
                            {
                                Symmetry = _symmetryValueItem32Bit.FloatValue * 100/*workaround*/;
                            }
                        }

                        if (guid == null || _aapInputFilterEnableValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _aapInputFilterEnableValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            AapInputFilterEnable = _aapInputFilterEnableValueItem16Bit.BooleanValue;
                        }

                        if (guid == null || _aapInputTypeValueItem16Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _aapInputTypeValueItem16Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            // Cast back from the ushort that the AapInputType setter writes.
                            AapInputType = (FunctionGeneratorPhysicalQuantity)_aapInputTypeValueItem16Bit.UnsignedValue;
                        }

                        if (guid == null || _aapInputScaleValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _aapInputScaleValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            if (!AapInputScale.AlmostEquals(_aapInputScaleValueItem32Bit.FloatValue * 100, Delta))
                            {
                                // Example: a device value of 0.5 becomes 50 %.
                                AapInputScale = _aapInputScaleValueItem32Bit.FloatValue * 100 /*workaround*/;
                            }
                        }

                        if (guid == null || _aapInputFilterCutOffFrequencyValueItem32Bit.Guid.Equals(guid))
                        {
                            if (readValueFromDevice)
                            {
                                _aapInputFilterCutOffFrequencyValueItem32Bit.UpdateWithoutChangeNotification(ValueItemChanged);
                            }
                            if (!AapInputFilterCutOffFrequency.AlmostEquals(_aapInputFilterCutOffFrequencyValueItem32Bit.FloatValue, Delta))
                            {
                                // Cut-off frequency has no unit conversion, unlike scale and
                                // symmetry.
                                AapInputFilterCutOffFrequency = _aapInputFilterCutOffFrequencyValueItem32Bit.FloatValue;
                            }
                        }
                    }
                }
                finally
                {
                    // Cleared even when a read throws, so later updates are not blocked.
                    ValueItemUpdateInProgress = false;
                }
            }
        }

        /// <summary>
        /// Gets the value items of the function block, and the general and function enables of the sequence control,
        /// when the function generator interfaces are available, and reads their values into the properties.
        /// </summary>
        private void InitValueItemsAndProperties()
        {
            if (InitializeFunctionGeneratorInterface())
            {
                // Subscriber setup comes before the items are fetched so the subscriptions below
                // have somewhere to go.
                InitSubscriber();
                // Handlers come off the old items before the fields are replaced; this method runs
                // again on licence updates and InitializeSystem, and the same item must not get
                // the handler twice.
                ReleaseValueItemChangedEvents();
                var monitoring = FunctionGeneratorBlockConfigurationMonitoring;
                var sequenceMonitoring = FunctionGeneratorSequenceControlMonitoring;
                var updateFrequency = FuncGenIoItemUpdateFrequencyT;
                // Enable and physical quantity come from sequence control monitoring; every other
                // item comes from block configuration monitoring.
                InitAndSubscribeValueItem(ref _generalEnableValueItem16Bit, updateFrequency, CallerId, sequenceMonitoring.GetEnableValueItem);
                InitAndSubscribeValueItem(ref _functionEnableValueItem16Bit, updateFrequency, CallerId, sequenceMonitoring.GetPhysicalQuantityValueItem);
                InitAndSubscribeValueItem(ref _physicalReferencePresetValueItem16Bit, updateFrequency, CallerId, monitoring.GetFunctionSelectValueItem);
                InitAndSubscribeValueItem(ref _baseFunctionValueItem16Bit, updateFrequency, CallerId, monitoring.GetBasicWaveformValueItem);
                InitAndSubscribeValueItem(ref _baseFunctionRepetitionsValueItem32Bit, updateFrequency, CallerId, monitoring.GetBasicFunctionRepeatCountValueItem);
                InitAndSubscribeValueItem(ref _exponentialEnvelopeEnableValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnableExponentialEnvelopeValueItem);
                InitAndSubscribeValueItem(ref _exponentialEnvelopeTimeConstantValueItem32Bit, updateFrequency, CallerId, monitoring.GetEnableExponentialEnvelopeTimeValueItem);
                InitAndSubscribeValueItem(ref _rectifyAmplitudeEnableValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnableAmplitudeRectificationValueItem);
                InitAndSubscribeValueItem(ref _rampTimeValueItem32Bit, updateFrequency, CallerId, monitoring.GetRampTimeValueItem);
                InitAndSubscribeValueItem(ref _amplitudeValueItem32Bit, updateFrequency, CallerId, monitoring.GetAmplitudeValueItem);
                InitAndSubscribeValueItem(ref _offsetValueItem32Bit, updateFrequency, CallerId, monitoring.GetOffsetValueItem);
                InitAndSubscribeValueItem(ref _frequencyValueItem32Bit, updateFrequency, CallerId, monitoring.GetFrequencyValueItem);
                InitAndSubscribeValueItem(ref _symmetryValueItem32Bit, updateFrequency, CallerId, monitoring.GetSymmetryValueItem);
                InitAndSubscribeValueItem(ref _funcGenMaximumNumberOfPointsValueItem32Bit, updateFrequency, CallerId, monitoring.GetMaximumNumberOfPointsValueItem);
                InitAndSubscribeValueItem(ref _aapInputFilterEnableValueItem16Bit, updateFrequency, CallerId, monitoring.GetEnableInputFilterValueItem);
                InitAndSubscribeValueItem(ref _aapInputTypeValueItem16Bit, updateFrequency, CallerId, monitoring.GetInputFunctionValueItem);
                InitAndSubscribeValueItem(ref _aapInputScaleValueItem32Bit, updateFrequency, CallerId, monitoring.GetInputScaleValueItem);
                InitAndSubscribeValueItem(ref _aapInputFilterCutOffFrequencyValueItem32Bit, updateFrequency, CallerId, monitoring.GetInputFilterCutOffFrequencyValueItem);
                SubscribeValueItems();
                // Handlers are hooked only after all items exist, so an early change event cannot
                // find missing items.
                RegisterValueItemChangedEvents();
            }

            // Runs even when the interface is unavailable; offline it only sets the point limit
            // and disables the generator.
            UpdatePropertyValue(null, true);
        }

        /// <summary>
        /// Hooks ValueItemChanged to each non-null item except the function select item, which
        /// SetFunctionSelect handles itself. It is balanced by ReleaseValueItemChangedEvents.
        /// </summary>
        internal void RegisterValueItemChangedEvents()
        {
            if (_funcGenMaximumNumberOfPointsValueItem32Bit != null)
            {
                _funcGenMaximumNumberOfPointsValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_generalEnableValueItem16Bit != null)
            {
                _generalEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_functionEnableValueItem16Bit != null)
            {
                _functionEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_baseFunctionValueItem16Bit != null)
            {
                _baseFunctionValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_baseFunctionRepetitionsValueItem32Bit != null)
            {
                _baseFunctionRepetitionsValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_exponentialEnvelopeEnableValueItem16Bit != null)
            {
                _exponentialEnvelopeEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_exponentialEnvelopeTimeConstantValueItem32Bit != null)
            {
                _exponentialEnvelopeTimeConstantValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_rectifyAmplitudeEnableValueItem16Bit != null)
            {
                _rectifyAmplitudeEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_rampTimeValueItem32Bit != null)
            {
                _rampTimeValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_amplitudeValueItem32Bit != null)
            {
                _amplitudeValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_offsetValueItem32Bit != null)
            {
                _offsetValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_frequencyValueItem32Bit != null)
            {
                _frequencyValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_symmetryValueItem32Bit != null)
            {
                _symmetryValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_aapInputFilterEnableValueItem16Bit != null)
            {
                _aapInputFilterEnableValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_aapInputTypeValueItem16Bit != null)
            {
                _aapInputTypeValueItem16Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_aapInputScaleValueItem32Bit != null)
            {
                _aapInputScaleValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }

            if (_aapInputFilterCutOffFrequencyValueItem32Bit != null)
            {
                _aapInputFilterCutOffFrequencyValueItem32Bit.ValueItemChangedEvent += ValueItemChanged;
            }
        }

        /// <summary>
        /// Full reinitialization. The point notification handler is detached while the value items
        /// are rebuilt and reread, then the sweeps initialize with the final waveform.
        /// </summary>
        public override void InitializeSystem()
        {
            try
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
                {
                    // Detached so points set during the reread do not come back through
                    // SequencePointsSetHandler.
                    if (FunctionGeneratorBlockConfiguration != null) { FunctionGeneratorBlockConfiguration.SequencePointsSet -= SequencePointsSetHandler; }

                    SystemInitializationProgressChange(true);
                    _additionalTimeOutTime = 9000;

                    // The extended timeout above covers this long reread, which can include a
                    // forced nested reread on a quantity change.
                    InitValueItemsAndProperties();
                    SetEnableManualScalingAccordingToValues();
                    // The sweeps initialize after the block, so their enable callbacks see the
                    // waveform just read.
                    PeakSweepSettings.InitializeSystem();
                    FrequencySweepSettings.InitializeSystem();

                    if (FunctionGeneratorBlockConfiguration != null) { FunctionGeneratorBlockConfiguration.SequencePointsSet += SequencePointsSetHandler; }
                }
            }
            finally
            {
                // Progress and timeout are reset even when initialization throws.
                SystemInitializationProgressChange(false);
                _additionalTimeOutTime = 0;
            }
        }

        /// <summary>
        /// Any other settings type is ignored without error.
        /// </summary>
        public override void LoadSettings(IFuncGenSettings settingsToLoad)
        {
            if (settingsToLoad is FuncGenBlockSettings funcGenBlockSettings)
            {
                // Copies every writable public property by reflection in declaration order; since
                // setters have device side effects, that order defines the write order.
                IEnumerable<PropertyInfo> propertyInfos = funcGenBlockSettings.GetType().GetProperties().Where(propertyInfo => propertyInfo.CanWrite);
                // CanWrite is true for any property with a set accessor, so private and internal
                // setters such as ScaleValue and FunctionGeneratorIsEnabled are copied too, and
                // reference values such as the DataPoints collection are assigned, not duplicated.
                foreach (PropertyInfo property in propertyInfos)
                {
                    property.SetValue(this, property.GetValue(settingsToLoad, null), null);
                }
            }
        }
        /// <summary>
        /// This function is called when a valueItem is changed from outside (with the GUI Tool m.e.l. 4.1.1.0).
        /// That's the reason why the PropertyChanged event is triggered differently to the setters of the properties of this class.
        /// </summary>
        private void ValueItemChanged(object sender, EventArgs e)
        {
            if (!IsOfflineMode)
            {
                try
                {
                    try
                    {
                        // A value item flagged to ignore one update consumes the flag and skips
                        // this single change notification.
                        if (((ValueItem)sender).Guid.Equals(IgnoreUpdateOnceValueItemGuid))
                        {
                            // The flag is consumed here, so the next change of the same item is
                            // processed normally.
                            IgnoreUpdateOnceValueItemGuid = string.Empty;
                        }
                        else
                        {
                            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs + _additionalTimeOutTime))
                            {
                                try
                                {
                                    // readValueFromDevice is false because the item already
                                    // carries the changed value.
                                    UpdatePropertyValue(((ValueItem)sender).Guid, false);
                                }
                                catch (LicensingException exception)
                                {
                                    // A waveform refused by the licence check is logged; the
                                    // exception does not reach the value item that raised the
                                    // event.
                                    Logger.LogError(exception);
                                }
                            }
                        }
                    }
                    catch (SynchronizationLockException e2)
                    {
                        // A lock timeout leads to a complete reread instead of a lost update.
                        ReSynchronizeFunctionGeneratorAfterSynchronizationException(e2);
                    }
                }
                catch(ValueItemException valueItemException)
                {
                    // Device access errors from the nested reads are logged here, outermost, so
                    // the event source never sees them.
                    Logger.LogError($"ValueItem result: {valueItemException.Result}", valueItemException);
                }
            }
        }

        private void ReSynchronizeFunctionGeneratorAfterSynchronizationException(SynchronizationLockException exception)
        {
            Logger.LogError("This exception probably was thrown because a preview calculation needed too long. This may happen if more than one device is connected.", exception);
            // Waits without time limit to resynchronise completely after a lock timeout.
            using (new WriteGuard(ReaderWriterLockSlim, int.MaxValue))
            {
                // Full reread with device access, so every property matches the device again.
                UpdatePropertyValue(null, true);
            }
        }

        /// <summary>
        /// Builds a new curve for the current waveform on every call; the clamping setters call it
        /// each time. With None or any unlisted waveform it throws NotImplementedException, and so
        /// do those setters when limiting is on.
        /// </summary>
        public IFuncGenCurve GenerateFuncGenCurve()
        {
            IFuncGenCurve funcGenCurve;
            switch (BaseFunctionType)
            {
                case FunctionGeneratorWaveformInternal.Sine:
                case FunctionGeneratorWaveformInternal.RectifiedSine:
                    // Sine and RectifiedSine share one curve and so share their limits.
                    funcGenCurve = new FuncGenSineCurve(this, SystemConstraints);
                    break;
                case FunctionGeneratorWaveformInternal.Rectangle:
                    funcGenCurve = new FuncGenSquareCurve(this, SystemConstraints);
                    break;
                case FunctionGeneratorWaveformInternal.Triangle:
                    funcGenCurve = new FuncGenTriangleCurve(this, SystemConstraints);
                    break;
                case FunctionGeneratorWaveformInternal.UserDefined:
                    funcGenCurve = new FuncGenUserDefinedCurve(this, SystemConstraints);
                    break;
                case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                    funcGenCurve = new FuncGenAapCurve(this, SystemConstraints);
                    break;
                // SolarArraySimulation uses the AAP curve and so shares its limits.
                case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                    funcGenCurve = new FuncGenAapCurve(this, SystemConstraints);
                    break;
                default:
                    throw new System.NotImplementedException();
            }
            return funcGenCurve;
        }

        /// <summary>
        /// Clears only the local collection; the handler is detached so the clear is not pushed to
        /// the device.
        /// </summary>
        private void DeleteDataPoints()
        {
            _dataPoints.CollectionChanged -= DataPointsCollectionChanged;
            _dataPoints.Clear();
            _dataPoints.CollectionChanged += DataPointsCollectionChanged;
        }

        /// <summary>
        /// Clears the points locally and on the device, then notifies. With no block configuration,
        /// only the local points are cleared.
        /// </summary>
        public void DeleteAllDataPointItemsOnDevice()
        {
            DeleteDataPoints();
            FunctionGeneratorBlockConfiguration?.RemoveAllSequencePoints(CallerId);
            InvokeSettingsChangedForProperty(nameof(DataPoints));
        }

        /// <summary>
        /// Replaces the local points with the device points in place, keeping the collection
        /// instance. Offline nothing changes.
        /// </summary>
        private void ReadDataPointItemsFromDevice()
        {
            try
            {
                using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
                {
                    if (IsConnected)
                    {
                        _dataPointsUpdateInProgress = true;
                        // Listeners are notified at the start of the refresh and again through
                        // PropertySetterFinish once it is done.
                        InvokeSettingsChangedForProperty(nameof(DataPoints));

                        // Without a block configuration the points are cleared to an empty list.
                        IList<Tuple<float, float>> dataPoints = FunctionGeneratorBlockConfiguration == null ? new List<Tuple<float, float>>() : FunctionGeneratorBlockConfiguration.GetSequencePoints(CallerId);

                        _dataPoints.CollectionChanged -= DataPointsCollectionChanged;
                        _dataPoints.Clear();

                        foreach (var dataPoint in dataPoints)
                        {
                            _dataPoints.Add(dataPoint);
                        }
                        // During a quantity change the peak is left alone; SetFunctionSelect
                        // recomputes it after the reread.
                        if (!_physicalReferencePresetTypeChanging)
                        {
                            SetPeakValueAccordingToMaxValueInDataPoints();
                        }
                        _dataPoints.CollectionChanged += DataPointsCollectionChanged;

                        PropertySetterFinish(nameof(DataPoints));
                        // Cleared only on the normal path; a lock timeout goes to the catch below.
                        _dataPointsUpdateInProgress = false;
                    }
                }
            }
            catch (SynchronizationLockException exception)
            {
                ReSynchronizeFunctionGeneratorAfterSynchronizationException(exception);
            }
        }

        /// <summary>
        /// Handles points set on the block configuration by another party, and derives scale and
        /// peak from them.
        /// </summary>
        private void SequencePointsSetHandler(object sender, ValueChangedEventArgs valueChangedEventArgs)
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                // The replacement collection has no change handler attached, unlike the other
                // paths that rebuild the points.
                _dataPoints = new ObservableCollection<Tuple<float, float>>((IList<Tuple<float, float>>)valueChangedEventArgs.NewValue);

                // Scale and peak are derived for the new points while the lock is still held.
                UpdateScaling();
            }
        }

        /// <summary>
        /// Scale first, then peak. Example with manual scaling: peak 2 and new points up to 0.5
        /// give scale 4 and peak 4 × 0.5 = 2. Without manual scaling, scale 1 and points up to 3
        /// give peak 3.
        /// </summary>
        private void UpdateScaling()
        {
            SetScaleValueAccordingToMaxValueInDataPoints();
            SetPeakValueAccordingToMaxValueInDataPoints();
            if (BaseFunctionType == FunctionGeneratorWaveformInternal.ApplicationAreaProgramming)
            {
                // Reassigning the same value resends the AAP scale to the device.
                AapInputScale = AapInputScale; //workaround: this needs to happen because sometimes the aap values are not considered on device
            }
        }

        /// <summary>
        /// Skipped during a flash load; LoadFromFlash calls it once after clearing the flag. Empty
        /// points count as a maximum of 1, so the peak then equals the scale.
        /// </summary>
        private void SetPeakValueAccordingToMaxValueInDataPoints()
        {
            if (!_loadFromFlashInProgress)
            {
                var dataPointMax = DataPoints.Count == 0 ? 1.0f : DataPoints.Max(x => Math.Abs(x.Item2));
                // The PeakValue setter clamps this and, for point-based waveforms, derives
                // ScaleValue back from it.
                PeakValue = ScaleValue * dataPointMax;
            }
        }

        /// <summary>
        /// Only with manual scaling, where the user-set peak is kept and the amplitude follows the
        /// points. Example: peak 2 and points up to 0.25 give scale 8.
        /// </summary>
        private void SetScaleValueAccordingToMaxValueInDataPoints()
        {
            if (EnableManualScaling)
            {
                var newMax = DataPoints.Count == 0 ? 1.0f : DataPoints.Max(x => Math.Abs(x.Item2));
                // A curve whose points are all zero would divide by zero, so the divisor falls
                // back to 1.
                if (newMax.AlmostEquals(0, float.Epsilon)) newMax = 1;
                // Writes the amplitude item through the ScaleValue setter when connected.
                ScaleValue = PeakValue / newMax;
            }
        }

        /// <summary>
        /// Example: UserDefined with AAP scale 100, offset 0 and scale 1 gives false; an offset of
        /// 0.2 gives true. The fixed waveforms always give true.
        /// </summary>
        private void SetEnableManualScalingAccordingToValues()
        {
            var enableManualScaling = false;
            switch (BaseFunctionType)
            {
                case FunctionGeneratorWaveformInternal.Sine:
                case FunctionGeneratorWaveformInternal.RectifiedSine:
                case FunctionGeneratorWaveformInternal.Rectangle:
                case FunctionGeneratorWaveformInternal.Triangle:
                    enableManualScaling = true;
                    break;
                case FunctionGeneratorWaveformInternal.UserDefined:
                case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                    // Point-based curves count as manually scaled as soon as any of AAP scale,
                    // offset or amplitude differs from its neutral value. SolarArraySimulation
                    // never does here.
                    if (!AapInputScale.AlmostEquals(100.0f, Delta))
                    {
                        enableManualScaling = true;
                    }
                    if (!Offset.AlmostEquals(0.0f, Delta))
                    {
                        enableManualScaling = true;
                    }
                    if (!ScaleValue.AlmostEquals(1.0f, Delta))
                    {
                        enableManualScaling = true;
                    }
                    break;
            }

            // Applying the result runs the EnableManualScaling setter, which resets values when it
            // turns false.
            EnableManualScaling = enableManualScaling;
        }

        /// <summary>
        /// Each single edit of the points rewrites the whole curve on the device. During a device
        /// read the scale is kept so the peak follows the device amplitude.
        /// </summary>
        private void DataPointsCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (!ValueItemUpdateInProgress)
            {
                SetScaleValueAccordingToMaxValueInDataPoints();
            }
            SetPeakValueAccordingToMaxValueInDataPoints();

            // Points are sent only when the device interface is available.
            if (InitializeFunctionGeneratorInterface())
            {
                FunctionGeneratorBlockConfiguration.SetSequencePointsWithNotification(DataPoints);
            }
        }

        /// <summary>
        /// Snapshot for export. RectifiedSine is exported as Sine with the rectify flag, symmetry
        /// and AAP scale as fractions, and the points as a new list.
        /// </summary>
        public FuncGenBlockConfiguration GetFuncGenBlockConfiguration()
        {
            FuncGenBlockConfiguration funcGenBlockConfiguration = new FuncGenBlockConfiguration()
            {
                PhysicalValuePreset = PhysicalReferencePresetType,
                ManualScalingEnable = EnableManualScaling
            };
            Waveform waveForm = ConvertInternalWaveformToWaveform(BaseFunctionType);
            funcGenBlockConfiguration.BaseFunctionType = waveForm;
            funcGenBlockConfiguration.BaseFunctionRepetitions = BaseFunctionRepetitions;
            // The exported peak value is the device amplitude (ScaleValue), not the displayed
            // PeakValue.
            funcGenBlockConfiguration.PeakValue = ScaleValue;
            funcGenBlockConfiguration.Offset = Offset;
            funcGenBlockConfiguration.Frequency = Frequency;
            funcGenBlockConfiguration.Symmetry = Symmetry / 100;
            // ToList copies the points, so later edits do not change the exported configuration.
            funcGenBlockConfiguration.DataPoints = DataPoints.ToList();
            funcGenBlockConfiguration.AapInputFilterEnable = AapInputFilterEnable;
            funcGenBlockConfiguration.AapInputType = AapInputType;
            funcGenBlockConfiguration.AapInputScale = AapInputScale / 100;
            funcGenBlockConfiguration.AapInputFilterCutOffFrequency = AapInputFilterCutOffFrequency;
            funcGenBlockConfiguration.ExponentialEnvelopeEnable = ExponentialEnvelopeEnable;
            funcGenBlockConfiguration.ExponentialEnvelopeTimeConstant = ExponentialEnvelopeTimeConstant;
            funcGenBlockConfiguration.RectifyAmplitudeEnable = RectifyAmplitudeEnable;
            funcGenBlockConfiguration.RampTime = RampTime;
            funcGenBlockConfiguration.FuncGenCycleTimeInSeconds = FuncGenCycleTimeInSeconds;
            // Frequency sweep
            funcGenBlockConfiguration.FrequencySweepEnable = FrequencySweepSettings.SweepEnabled;
            funcGenBlockConfiguration.FrequencySweepStartValue = FrequencySweepSettings.StartValue;
            funcGenBlockConfiguration.FrequencySweepEndValue = FrequencySweepSettings.EndValue;
            funcGenBlockConfiguration.FrequencySweepEndBehaviour = FrequencySweepSettings.SweepEndBehavior;
            funcGenBlockConfiguration.FrequencySweepMode = FrequencySweepSettings.SweepMode;
            funcGenBlockConfiguration.FrequencySweepPointsPerSweep = FrequencySweepSettings.PointsPerSweep;
            funcGenBlockConfiguration.FrequencySweepDwellTimePerPoint = FrequencySweepSettings.DwellTimePerPoint;
            funcGenBlockConfiguration.FrequencySweepPeriodsPerPoint = FrequencySweepSettings.DwellPeriodsPerPoint;
            funcGenBlockConfiguration.FrequencySweepDwellMode = FrequencySweepSettings.DwellMode;
            funcGenBlockConfiguration.FrequencySweepTime = FrequencySweepSettings.SweepTime;
            funcGenBlockConfiguration.BlockTime = FrequencySweepSettings.BlockTime;
            // Peak sweep
            funcGenBlockConfiguration.PeakSweepEnable = PeakSweepSettings.SweepEnabled;
            funcGenBlockConfiguration.PeakSweepStartValue = PeakSweepSettings.StartValue;
            funcGenBlockConfiguration.PeakSweepEndValue = PeakSweepSettings.EndValue;
            funcGenBlockConfiguration.PeakSweepEndBehaviour = PeakSweepSettings.SweepEndBehavior;
            funcGenBlockConfiguration.PeakSweepMode = PeakSweepSettings.SweepMode;
            funcGenBlockConfiguration.PeakSweepPointsPerSweep = PeakSweepSettings.PointsPerSweep;
            funcGenBlockConfiguration.PeakSweepDwellTimePerPoint = PeakSweepSettings.DwellTimePerPoint;
            funcGenBlockConfiguration.PeakSweepTime = PeakSweepSettings.SweepTime;
            // Overwrites the frequency sweep block time set above; both hold the same value after
            // SetBlockTime.
            funcGenBlockConfiguration.BlockTime = PeakSweepSettings.BlockTime;
            return funcGenBlockConfiguration;
        }

        /// <summary>
        /// Full device reread under the lock, then the sweeps are activated, then the value item
        /// subscriptions come back.
        /// </summary>
        public void ActivateValueItemUpdate()
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                UpdatePropertyValue(null, true);
            }
            PeakSweepSettings.ActivateValueItemUpdate();
            FrequencySweepSettings.ActivateValueItemUpdate();
            SubscribeValueItems();
        }

        /// <summary>
        /// Reverse of ActivateValueItemUpdate, without a reread.
        /// </summary>
        public void DeactivateValueItemUpdate()
        {
            PeakSweepSettings.DeactivateValueItemUpdate();
            FrequencySweepSettings.DeactivateValueItemUpdate();
            UnsubscribeValueItems();
        }

        /// <summary>
        /// Assigned from outside; this class only stores it.
        /// </summary>
        public string LicensingOptionsObserverIdentifier
        {
            get; set;
        }

        /// <summary>
        /// Called by the licensing manager with the activated licences and from
        /// FunctionGeneratorIsEnabled with null. It disables a generator whose sweep combination is
        /// refused, then reinitializes and rebuilds the waveform list.
        /// </summary>
        public void UpdateLicensingOptionsInformation(List<LicensingData> activatedLicensesList)
        {
            if (CheckIfFunctionGeneratorIsAllowedToSelect != null)
            {
                var (allowSelection, allowSweep) = CheckIfFunctionGeneratorIsAllowedToSelect(BaseFunctionType, FrequencySweepSettings.SweepEnabled, PeakSweepSettings.SweepEnabled);
                // Same rule as InvokeCheckIfFunctionGeneratorIsAllowedToSelect, but the generator
                // is disabled instead of an exception thrown, even during a flash load.
                if (IsConnected && allowSelection && (!allowSweep))
                {
                    FunctionGeneratorIsEnabled = false;
                }
            }
            // Value items are fetched again because the licences can change what the device
            // interface provides.
            InitValueItemsAndProperties();
            UpdateAvailableFunctionGeneratorWaveforms();
            if (activatedLicensesList != null)
            {
                SweepLicenseAvailable = activatedLicensesList.Any(license => license.LicenseOption == LicenseOption.Sweep);
            }
        }

        /// <summary>
        /// Rebuilds the offered list from licences and sweeps, disables the generator when its
        /// waveform is no longer offered, and hides SAS unless it is current.
        /// </summary>
        private void UpdateAvailableFunctionGeneratorWaveforms()
        {
            var availableFunctionGeneratorWaveforms = GetAvailableFunctionGeneratorWaveforms();
            // The generator is switched off if the current waveform is no longer allowed under the
            // current licences and sweeps.
            FunctionGeneratorIsEnabled = FunctionGeneratorIsEnabled && availableFunctionGeneratorWaveforms.Contains(BaseFunctionType);
            // Built a second time because disabling switches
            // GetAvailableFunctionGeneratorWaveforms to its unrestricted branch. Example:
            // connected and enabled with Sine but no TFE licence disables first, then offers Sine
            // again.
            availableFunctionGeneratorWaveforms = GetAvailableFunctionGeneratorWaveforms();
            if (BaseFunctionType != FunctionGeneratorWaveformInternal.SolarArraySimulation)
            {
                availableFunctionGeneratorWaveforms.Remove(FunctionGeneratorWaveformInternal.SolarArraySimulation);
            }
            AvailableFunctionGeneratorWaveforms = availableFunctionGeneratorWaveforms;
        }

        /// <summary>
        /// The sweep flags are refreshed from the device before they are read.
        /// </summary>
        private List<FunctionGeneratorWaveformInternal> GetAvailableFunctionGeneratorWaveforms()
        {
            var functionGeneratorWaveforms = new List<FunctionGeneratorWaveformInternal>();
            // Sweep enable flags are refreshed from the device first because the list depends on
            // them.
            if (FrequencySweepSettings.IsSweepSupported)
            {
                FrequencySweepSettings.UpdateValueOfProperty(nameof(FrequencySweepSettings.SweepEnabled));
            }
            if (PeakSweepSettings.IsSweepSupported)
            {
                PeakSweepSettings.UpdateValueOfProperty(nameof(PeakSweepSettings.SweepEnabled));
            }

            // Offline or disabled, all waveforms are offered without licence checks; only sweep
            // conflicts are excluded. Connected and enabled, each group needs its licence.
            if (!IsConnected || !FunctionGeneratorIsEnabled)
            {
                if (!FrequencySweepSettings.SweepEnabled && !PeakSweepSettings.SweepEnabled)
                {
                    // Both sweeps must be off for SAS and AAP, and only the frequency sweep
                    // excludes UserDefined.
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.SolarArraySimulation);
                }

                if (!FrequencySweepSettings.SweepEnabled && !PeakSweepSettings.SweepEnabled)
                {
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.ApplicationAreaProgramming);
                }

                functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Sine);
                functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.RectifiedSine);
                functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Triangle);
                functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Rectangle);

                if (!FrequencySweepSettings.SweepEnabled)
                {
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.UserDefined);
                }
            }
            else
            {
                // Same sweep rules as the offline branch, with each group gated by its own
                // licence.
                if (SasControlLicenseAvailable && !FrequencySweepSettings.SweepEnabled && !PeakSweepSettings.SweepEnabled)
                {
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.SolarArraySimulation);
                }

                if (AapLicenseAvailable && !FrequencySweepSettings.SweepEnabled && !PeakSweepSettings.SweepEnabled)
                {
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.ApplicationAreaProgramming);
                }

                if (TfeLicenseAvailable)
                {
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Sine);
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.RectifiedSine);
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Triangle);
                    functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.Rectangle);

                    if (!FrequencySweepSettings.SweepEnabled)
                    {
                        functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.UserDefined);
                    }
                }
            }
            // An empty list holds None so consumers always get at least one entry.
            if (!functionGeneratorWaveforms.Any())
            {
                functionGeneratorWaveforms.Add(FunctionGeneratorWaveformInternal.None);
            }
            // Sorted by enum value so the list order is stable regardless of insertion order.
            return functionGeneratorWaveforms.OrderBy(waveForm => (int)waveForm).ToList();
        }

        /// <summary>
        /// Unknown device values throw NotSupportedException, which UpdatePropertyValue does not
        /// catch.
        /// </summary>
        public static FunctionGeneratorWaveformInternal ConvertWaveformToInternalWaveform(Waveform waveform, bool doRectification)
        {
            FunctionGeneratorWaveformInternal funcWaveFormSelect;
            switch (waveform)
            {
                case Waveform.Sine:
                    // Device has no rectified sine waveform; it is Sine plus the rectify flag.
                    funcWaveFormSelect = doRectification ? FunctionGeneratorWaveformInternal.RectifiedSine : FunctionGeneratorWaveformInternal.Sine;
                    break;
                case Waveform.Triangle:
                    funcWaveFormSelect = FunctionGeneratorWaveformInternal.Triangle;
                    break;
                case Waveform.Rectangle:
                    funcWaveFormSelect = FunctionGeneratorWaveformInternal.Rectangle;
                    break;
                case Waveform.UserDefined:
                    funcWaveFormSelect = FunctionGeneratorWaveformInternal.UserDefined;
                    break;
                case Waveform.Aap:
                    funcWaveFormSelect = FunctionGeneratorWaveformInternal.ApplicationAreaProgramming;
                    break;
                case Waveform.SasAap:
                    funcWaveFormSelect = FunctionGeneratorWaveformInternal.SolarArraySimulation;
                    break;
                default:
                    throw new NotSupportedException();
            }
            return funcWaveFormSelect;
        }

        /// <summary>
        /// None has no device waveform and throws NotSupportedException, like any unlisted value.
        /// </summary>
        public static Waveform ConvertInternalWaveformToWaveform(FunctionGeneratorWaveformInternal internalWaveform)
        {
            Waveform waveForm;
            switch (internalWaveform)
            {
                case FunctionGeneratorWaveformInternal.Sine:
                case FunctionGeneratorWaveformInternal.RectifiedSine:
                    waveForm = Waveform.Sine;
                    break;
                case FunctionGeneratorWaveformInternal.Triangle:
                    waveForm = Waveform.Triangle;
                    break;
                case FunctionGeneratorWaveformInternal.Rectangle:
                    waveForm = Waveform.Rectangle;
                    break;
                case FunctionGeneratorWaveformInternal.UserDefined:
                    waveForm = Waveform.UserDefined;
                    break;
                case FunctionGeneratorWaveformInternal.ApplicationAreaProgramming:
                    waveForm = Waveform.Aap;
                    break;
                case FunctionGeneratorWaveformInternal.SolarArraySimulation:
                    waveForm = Waveform.SasAap;
                    break;
                default:
                    throw new NotSupportedException();
            }
            return waveForm;
        }

        /// <summary>
        /// Mirror of RegisterValueItemChangedEvents over the same 17 items; null items are skipped,
        /// so it can run before the items exist.
        /// </summary>
        internal void ReleaseValueItemChangedEvents()
        {
            if (_funcGenMaximumNumberOfPointsValueItem32Bit != null)
            {
                _funcGenMaximumNumberOfPointsValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_generalEnableValueItem16Bit != null)
            {
                _generalEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_functionEnableValueItem16Bit != null)
            {
                _functionEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_baseFunctionValueItem16Bit != null)
            {
                _baseFunctionValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_baseFunctionRepetitionsValueItem32Bit != null)
            {
                _baseFunctionRepetitionsValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_exponentialEnvelopeEnableValueItem16Bit != null)
            {
                _exponentialEnvelopeEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_exponentialEnvelopeTimeConstantValueItem32Bit != null)
            {
                _exponentialEnvelopeTimeConstantValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_rectifyAmplitudeEnableValueItem16Bit != null)
            {
                _rectifyAmplitudeEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_rampTimeValueItem32Bit != null)
            {
                _rampTimeValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_amplitudeValueItem32Bit != null)
            {
                _amplitudeValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_offsetValueItem32Bit != null)
            {
                _offsetValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_frequencyValueItem32Bit != null)
            {
                _frequencyValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_symmetryValueItem32Bit != null)
            {
                _symmetryValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_aapInputFilterEnableValueItem16Bit != null)
            {
                _aapInputFilterEnableValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_aapInputTypeValueItem16Bit != null)
            {
                _aapInputTypeValueItem16Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_aapInputScaleValueItem32Bit != null)
            {
                _aapInputScaleValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }

            if (_aapInputFilterCutOffFrequencyValueItem32Bit != null)
            {
                _aapInputFilterCutOffFrequencyValueItem32Bit.ValueItemChangedEvent -= ValueItemChanged;
            }
        }

        /// <summary>
        /// Undoes every subscription made in the constructor, in InitValueItemsAndProperties and on
        /// the point notifications, including the licence observer registration.
        /// </summary>
        private void ReleaseEvents()
        {
            LicensingOptionsManager?.DetachLicensingOptionsObserver(this);
            ReleaseValueItemChangedEvents();
            PeakSweepSettings.SweepEnabledChanged -= SweepEnabledChangedHandler;
            FrequencySweepSettings.SweepEnabledChanged -= SweepEnabledChangedHandler;
            PeakSweepSettings.BlockTimeChanged -= BlockTimeChangedHandler;
            FrequencySweepSettings.BlockTimeChanged -= BlockTimeChangedHandler;
            if (FunctionGeneratorBlockConfiguration != null) { FunctionGeneratorBlockConfiguration.SequencePointsSet -= SequencePointsSetHandler; }
        }


        #endregion

        #region private methods

        /// <summary>
        /// Managed cleanup releases events first so no handler runs while the sweep settings are
        /// being disposed; the base class is disposed in both cases.
        /// </summary>
        protected override void Dispose(bool calledFromDispose)
        {
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseEvents();
                    PeakSweepSettings.Dispose();
                    FrequencySweepSettings.Dispose();
                }
                base.Dispose(calledFromDispose);
                // Guards against releasing events and disposing the sweep settings twice.
                _disposed = true;
            }
        }

        #endregion
    }
}
