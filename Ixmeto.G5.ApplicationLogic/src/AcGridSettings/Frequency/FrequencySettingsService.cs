/*
 * Serves nominal AC grid frequencies and their tolerance presets, either as DTOs or as raw
 * presets. IsEnabled gates the DTO queries: while it is false they return empty lists, but the raw
 * preset queries ignore it. RefreshService must run before presets exist. It always picks up the
 * device preset interface, and when enabled it also stores the mode and reloads presets: Extended
 * reads them from the device, and other modes use a built-in set. Legacy mode answers the DTO
 * queries from fixed values rather than from the stored presets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.AvailabilityInformation;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency
{
	public class FrequencySettingsService : IFrequencySettingsService, IDisposable
    {
        /// <summary>
        /// Mode stored by the last RefreshService call made while enabled; it keeps its default
        /// value until then.
        /// </summary>
        private AcGridMode _acGridMode;
        /// <summary>
        /// Filled only by UpdateFrequencyPresets and null before that, so every reader falls back
        /// to an empty list on null.
        /// </summary>
        private IList<IAcGridTolerance<AcGridFrequencyStandard>> _acGridFrequencyPresets;
        private readonly IFrequencyPresetsDtoFactory _frequencyPresetsDtoFactory;

        /// <summary>
        /// Re-read from the system on every RefreshService call, even while disabled.
        /// </summary>
        private IAcGridFrequencyPresets _acGridFrequencyPresetsCommunication;
        private ISystem _system;
        private IAvailabilityInformationService _availabilityInformationService;
        private bool _disposed;
        /// <summary>
        /// Written only by the availability handler, so it changes only when an event reports a
        /// system change.
        /// </summary>
        private bool IsEnabled { get; set; }

        public FrequencySettingsService(ICommonSystemWrapper commonSystemWrapper, IAvailabilityInformationService availabilityInformationService)
        {
             _availabilityInformationService = availabilityInformationService ?? throw new ArgumentNullException(nameof(availabilityInformationService));
            if (commonSystemWrapper == null)
            {
                throw  new ArgumentNullException(nameof(commonSystemWrapper));
            }

            // The ?? applies to the cast result, so a null CommonSystem throws
            // ArgumentNullException. A non-null value that is not an ISystem throws
            // InvalidCastException instead.
            _system = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentNullException(nameof(commonSystemWrapper.CommonSystem));
            _frequencyPresetsDtoFactory = new FrequencyPresetsDtoFactory();
            //DO NOT WITHDRAW UNLESS THIS LOGIC HAS BECOME LEGACY
            AvailabilityInformationChangedHandler(null, new AvailabilityInformationEventArgs(true, false, false, false, false));
            // Subscribing after the direct handler call above keeps IsEnabled current on later
            // changes; Dispose removes this subscription.
            _availabilityInformationService.AvailabilityInformationChangedEvent += AvailabilityInformationChangedHandler;
        }

        /// <summary>
        /// While disabled, the mode and presets from the last enabled refresh stay in place, and
        /// QueryAllPresets still returns them.
        /// </summary>
        public void RefreshService(AcGridMode activeAcGridMode)
        {
            _acGridFrequencyPresetsCommunication = _system?.AcGridFrequencyPresets;
            if (IsEnabled)
            {
                _acGridMode = activeAcGridMode;
                UpdateFrequencyPresets(_acGridMode);
            }
        }

        public List<AcGridNominalFrequencyItemDto> GetNominalFrequencies()
        {
            if (!IsEnabled)
            {
                return new List<AcGridNominalFrequencyItemDto>();
            }
            // Legacy mode always offers 50 and 60 Hz, whatever presets are stored.
            if (_acGridMode == AcGridMode.Legacy)
            {
               return CreateLegacyAcGridNominalFrequencyItemDtos();
            }

            // One entry per nominal value, keeping the first preset of each group. For example,
            // the built-in presets 50, 50, 60, 60 give 50 and 60. Grouping uses exact float keys,
            // unlike the 0.01 match below. Until RefreshService has loaded the presets while
            // enabled, the list is empty.
            var acGridFrequencyPresets = _acGridFrequencyPresets?.GroupBy(i => i.NominalValue)
                .Select(g => g.First()).ToList() ?? new List<IAcGridTolerance<AcGridFrequencyStandard>>();
            return CreateExtendedAcGridNominalFrequencyItemDtos(acGridFrequencyPresets);
            
        }

        public List<AcGridFrequencyToleranceItemDto> GetFrequencyTolerancesRelatedToNominalValues(float nominalFrequencyValue)
        {
            if (!IsEnabled)
            {
                return new List<AcGridFrequencyToleranceItemDto>();
            }
            if (_acGridMode == AcGridMode.Legacy)
            {
                return GetLegacyFrequencies(nominalFrequencyValue);
            }

            // Uses a tolerance of 0.01 with AlmostEquals, far looser than the float.Epsilon used
            // by QuerySpecificFrequencyPreset.
            var filteredPresets = _acGridFrequencyPresets?
                .Where(i => i.NominalValue.AlmostEquals(nominalFrequencyValue, 0.01f)).ToList() ?? new List<IAcGridTolerance<AcGridFrequencyStandard>>();
            // Non-legacy modes other than Extended still hold the built-in presets, and
            // they are mapped with isSupported false.
            return MapExtendedPresetsToFrequencyToleranceDto(filteredPresets, _acGridMode == AcGridMode.Extended);
        }

        /// <summary>
        /// Returns a new list, so callers cannot add to or remove from the stored one. It ignores
        /// both IsEnabled and the mode.
        /// </summary>
        public List<IAcGridTolerance<AcGridFrequencyStandard>> QueryAllPresets()
        {
            return _acGridFrequencyPresets?.ToList() ?? new List<IAcGridTolerance<AcGridFrequencyStandard>>();
        }

        public List<IAcGridTolerance<AcGridFrequencyStandard>> QuerySpecificFrequencyPreset(float nominalValue, AcGridFrequencyStandard frequencyStandard)
        {
            // Both the nominal value, compared with the smallest positive float as tolerance, and
            // the standard must match.
            return _acGridFrequencyPresets?.Where(i => i.NominalValue.AlmostEquals(nominalValue, float.Epsilon)
                                                      && i.Standard == frequencyStandard).ToList() ?? new List<IAcGridTolerance<AcGridFrequencyStandard>>() ;
        }
        private List<AcGridNominalFrequencyItemDto> CreateLegacyAcGridNominalFrequencyItemDtos()
        {
            return new List<AcGridNominalFrequencyItemDto>
            {
                new(CommonGridFrequencyStandards.Frequency50Hz, 50f),
                new(CommonGridFrequencyStandards.Frequency60Hz, 60f)
            };
        }

        /// <summary>
        /// Makes one DTO per input preset in input order, with no deduplication here;
        /// GetNominalFrequencies groups the presets first.
        /// </summary>
        private List<AcGridNominalFrequencyItemDto> CreateExtendedAcGridNominalFrequencyItemDtos(
            IList<IAcGridTolerance<AcGridFrequencyStandard>> acGridFrequencyPresets)
        {
            var newDtoFrequencyList = new List<AcGridNominalFrequencyItemDto>();

            foreach (var i in acGridFrequencyPresets)
            {
                newDtoFrequencyList.Add(_frequencyPresetsDtoFactory.CreateNominalFrequencyDto(i.NominalValue));
            }
            return newDtoFrequencyList;
        }
        private List<AcGridFrequencyToleranceItemDto> GetLegacyFrequencies(float nominalFrequency)
        {
            return  _frequencyPresetsDtoFactory.CreateLegacyModeFrequencyToleranceDtoList(nominalFrequency);
        }
        /// <summary>
        /// The only caller passes isSupported explicitly, so the default of true is not used here.
        /// </summary>
        private List<AcGridFrequencyToleranceItemDto> MapExtendedPresetsToFrequencyToleranceDto(IList<IAcGridTolerance<AcGridFrequencyStandard>> acGridFrequencyPresets,bool isSupported = true)
        {
            return  _frequencyPresetsDtoFactory.CreateExtendedModeFrequencyToleranceDtoList(acGridFrequencyPresets, isSupported);
        }

         /// <summary>
         /// Casting a null interface gives null, and the ?. then returns null instead of throwing.
         /// callerId stays at its default of 0 for the only caller.
         /// </summary>
         private IList<IAcGridTolerance<AcGridFrequencyStandard>> GetFrequencyPresets(CancellationToken cancellationToken, byte callerId = 0)
         {
              return ((IAcGridPresets<AcGridFrequencyStandard>)_acGridFrequencyPresetsCommunication)?.GetPresets(cancellationToken, callerId);
         }


         /// <summary>
         /// Built-in presets: two per nominal frequency, each limit given as a single fixed value.
         /// For example, Predefined_1 at 50 Hz spans 49.5 to 50.5 and Predefined_2 spans 49 to 51.
         /// </summary>
         private IList<IAcGridTolerance<AcGridFrequencyStandard>> GetLegacyPresets()
        {
            // Each Range has equal bounds, so every Limit holds a single value. The second Limit
            // of each AcGridLimit is 0.2 at 50 Hz and 0.16 at 60 Hz, and all limits report as
            // Error.
            return new List<IAcGridTolerance<AcGridFrequencyStandard>>
            {
                new AcGridTolerance<AcGridFrequencyStandard>(50f, AcGridFrequencyStandard.Predefined_1, 
                    new AcGridToleranceLimits(new AcGridLimit(new Limit(new Range<float>(49.5f, 49.5f), 49.5f), new Limit(new Range<float>(0.2f, 0.2f), 0.2f), LimitNotificationOption.Error),
                        new AcGridLimit(new Limit(new Range<float>(50.5f, 50.5f), 50.5f), new Limit(new Range<float>(0.2f, 0.2f), 0.2f), LimitNotificationOption.Error)), null),
                new AcGridTolerance<AcGridFrequencyStandard>(50f, AcGridFrequencyStandard.Predefined_2, 
                    new AcGridToleranceLimits(new AcGridLimit(new Limit(new Range<float>(49f, 49f), 49f), new Limit(new Range<float>(0.2f, 0.2f), 0.2f), LimitNotificationOption.Error),
                        new AcGridLimit(new Limit(new Range<float>(51f, 51f), 51f), new Limit(new Range<float>(0.2f, 0.2f), 0.2f), LimitNotificationOption.Error)), null),
                new AcGridTolerance<AcGridFrequencyStandard>(60f, AcGridFrequencyStandard.Predefined_1, 
                    new AcGridToleranceLimits(new AcGridLimit(new Limit(new Range<float>(59.5f, 59.5f), 59.5f), new Limit(new Range<float>(0.16f, 0.16f), 0.16f), LimitNotificationOption.Error),
                        new AcGridLimit(new Limit(new Range<float>(60.5f, 60.5f), 60.5f), new Limit(new Range<float>(0.16f, 0.16f), 0.16f), LimitNotificationOption.Error)), null),
                new AcGridTolerance<AcGridFrequencyStandard>(60f, AcGridFrequencyStandard.Predefined_2, 
                    new AcGridToleranceLimits(new AcGridLimit(new Limit(new Range<float>(59f, 59f), 59f), new Limit(new Range<float>(0.16f, 0.16f), 0.16f), LimitNotificationOption.Error),
                        new AcGridLimit(new Limit(new Range<float>(61f, 61f), 61f), new Limit(new Range<float>(0.16f, 0.16f), 0.16f), LimitNotificationOption.Error)), null),
                                
            };
        }

        /// <summary>
        /// Replaces the preset list as a whole; nothing is merged with earlier presets.
        /// </summary>
        private void UpdateFrequencyPresets(AcGridMode mode)
        {
            // The source is never cancelled, so the device read runs to completion; the source is
            // disposed when the method returns.
            using var cts = new CancellationTokenSource();
            if (mode == AcGridMode.Extended)
            {
                // Only Extended reads presets from the device. Every other mode falls
                // back to the built-in set.
                _acGridFrequencyPresets = GetFrequencyPresets(cts.Token);
            }
            else
            {
                _acGridFrequencyPresets = GetLegacyPresets();
            }
        }

        /// <summary>
        /// Events with SystemChanged false return early and leave IsEnabled unchanged.
        /// </summary>
        private void AvailabilityInformationChangedHandler(object sender, AvailabilityInformationEventArgs args)
        {
            if (!args.SystemChanged) 
              return; 
                
            // Reads the state straight from the service rather than from the event arguments.
            IsEnabled = _availabilityInformationService.AcGridSettingsState.FunctionalityEnabled;

        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit Dispose path unsubscribes; the finalizer path only sets _disposed.
        /// Once _disposed is set, any further call does nothing.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (_disposed) return;
            if (calledFromDispose)
            {
                _availabilityInformationService.AvailabilityInformationChangedEvent -= AvailabilityInformationChangedHandler;
            }
            _disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~FrequencySettingsService()
        {
            Dispose(false);
        }
    }
}
