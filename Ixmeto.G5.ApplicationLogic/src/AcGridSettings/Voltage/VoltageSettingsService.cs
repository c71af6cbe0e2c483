/*
 * Supplies the AC grid voltage options as DTOs for the current grid mode. The constructor runs the
 * availability handler once and then subscribes to it, so IsEnabled follows the AC grid settings
 * functionality flag. RefreshService rebinds the presets source from the system. When the service
 * is enabled, it also stores the mode and, in Extended mode, reloads the cached preset list.
 * GetNominalVoltages and GetVoltageTolerances read that cache in Extended mode, take legacy lists
 * from the factory in Legacy mode, and otherwise return empty lists. Dispose detaches the
 * availability handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.AvailabilityInformation;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    /// <summary>
    /// Service for voltage settings within the application logic.
    /// </summary>
    public class VoltageSettingsService : IVoltageSettingsService, IDisposable
    {
        #region private members
        /// <summary>
        /// Set only by the availability handler. While false, both Get methods return empty lists
        /// and RefreshService leaves the mode and the cache untouched.
        /// </summary>
        private bool IsEnabled { get; set; }

        /// <summary>
        /// Holds the mode from the last RefreshService call made while enabled, or the enum default
        /// before any such call.
        /// </summary>
        private AcGridMode _acGridMode;

        /// <summary>
        /// Filled only by UpdateVoltagePresets in Extended mode, so it stays null until then and
        /// keeps its old content after a switch to Legacy. The query methods treat null as an empty
        /// list.
        /// </summary>
        private IList<IAcGridTolerance<AcGridVoltageStandard>> _acGridVoltagePresets;

        private readonly IVoltagePresetsDtoFactory _voltagePresetsDtoFactory;

        private ISystem _system;

        /// <summary>
        /// Re-read from the system on every RefreshService call, even while disabled, so a later
        /// enabled refresh loads from the current source.
        /// </summary>
        public IAcGridVoltagePresets _acGridVoltagePresetsCommunication;

        private IAvailabilityInformationService AvailabilityInformationService { get; }

        private bool _disposed;
        #endregion

        #region public Methods

        /// <summary>
        /// Constructor for the voltage settings service.
        /// </summary>
        /// <param name="commonSystemWrapper">access configurated subscription.</param>
        /// <param name="availabilityInformationService">Provides information about the availability of functions or device parts </param>
        public VoltageSettingsService(ICommonSystemWrapper commonSystemWrapper, IAvailabilityInformationService availabilityInformationService)
        {
            AvailabilityInformationService = availabilityInformationService ?? throw new ArgumentNullException(nameof(availabilityInformationService));
            if (commonSystemWrapper == null) { throw new ArgumentNullException(nameof(commonSystemWrapper)); }
            // A CommonSystem that is not an ISystem makes the cast throw InvalidCastException,
            // while null passes the cast and reaches the throw.
            _system = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentNullException(nameof(commonSystemWrapper.CommonSystem));

            _voltagePresetsDtoFactory = new VoltagePresetsDtoFactory();

            // Runs the handler once before subscribing, so IsEnabled can take its value from the
            // current availability state instead of waiting for the first event.
            AvailabilityInformationChangedHandler(null, new AvailabilityInformationEventArgs(true, false, false, false, false));
            AvailabilityInformationService.AvailabilityInformationChangedEvent += AvailabilityInformationChangedHandler;
        }

        /// <summary>
        /// Returns all voltage-nominal-values from Gridsettings, empty list if service is not enabled or device-logic does not support gridsettings.
        /// </summary>
        /// <returns>List of nominal voltages DTO allowed in the current mode</returns>
        public List<AcGridNominalVoltageItemDto> GetNominalVoltages()
        {
            if (IsEnabled)
            {
                if (_acGridMode == AcGridMode.Extended)
                {
                    // Keeps the first preset for each exact NominalValue, in order of first
                    // appearance. For example, presets 230/A, 230/B and 400/A yield two entries,
                    // 230 and 400. Grouping uses exact float equality, unlike the 0.01 tolerance
                    // in GetVoltageTolerances.
                    var filteredList = _acGridVoltagePresets?.GroupBy(i => i.NominalValue).Select(g => g.First()).ToList() ?? new List<IAcGridTolerance<AcGridVoltageStandard>>();
                    return CreateExtendedAcGridNominalVoltageItemDtos(filteredList);
                }
                else if (_acGridMode == AcGridMode.Legacy)
                {
                    return GetLegacyNominalVoltages();
                }
            }

            return new List<AcGridNominalVoltageItemDto>();
        }

        /// <summary>
        /// Returns all voltage-tolerances for given nominal voltage from Gridsettings, empty list if service is not enabled or device-logic does not support gridsettings.
        /// </summary>
        /// <param name="nominalVoltageValue">nominalVoltage value</param>
        /// <returns>List of tolerance values DTO for given nominal voltage in the current mode</returns>
        public List<AcGridVoltageToleranceItemDto> GetVoltageTolerances(float nominalVoltageValue)
        {
            if (IsEnabled)
            {
                if (_acGridMode == AcGridMode.Extended)
                {
                    // Selects every preset whose nominal value AlmostEquals the requested one with
                    // a tolerance of 0.01, across all standards.
                    var list = _acGridVoltagePresets?.Where(i => i.NominalValue.AlmostEquals(nominalVoltageValue, 0.01f)).ToList() ?? new List<IAcGridTolerance<AcGridVoltageStandard>>();
                    // The flag is always true here, because this branch runs only in Extended
                    // mode.
                    return MapExtendedPresetsToVoltageToleranceDto(list, _acGridMode == AcGridMode.Extended);
                }
                else if (_acGridMode == AcGridMode.Legacy)
                {
                    return GetLegacyVoltageTolerances();
                }
            }

            return new List<AcGridVoltageToleranceItemDto>();
        }

        public List<IAcGridTolerance<AcGridVoltageStandard>> QuerySpecificVoltagePreset(float nominalValue, AcGridVoltageStandard voltageStandard)
        {
            // Ignores IsEnabled and the mode, and compares with float.Epsilon, so the nominal
            // value must match far more closely than in GetVoltageTolerances.
            return _acGridVoltagePresets?.Where(i => (i.NominalValue.AlmostEquals(nominalValue, float.Epsilon) && i.Standard == voltageStandard)).ToList() ?? new List<IAcGridTolerance<AcGridVoltageStandard>>();
        }

        public List<IAcGridTolerance<AcGridVoltageStandard>> QueryAll()
        {
            // Returns a new list, so callers adding or removing items do not change the cache.
            return _acGridVoltagePresets?.ToList() ?? new List<IAcGridTolerance<AcGridVoltageStandard>>();
        }

        public void RefreshService(AcGridMode activeAcGridMode)
        {
            _acGridVoltagePresetsCommunication = _system?.AcGridVoltagePresets;

            if (IsEnabled)
            {
                // The mode is stored only while enabled, so a refresh made while disabled leaves
                // the Get methods using the previous mode.
                _acGridMode = activeAcGridMode;
                UpdateVoltagePresets(_acGridMode);
            }
        }
        #endregion
        #region private Methods
        private List<AcGridNominalVoltageItemDto> GetLegacyNominalVoltages()
        {
            return _voltagePresetsDtoFactory.CreateLegacyNominalVoltageDtos();
        }

        public List<AcGridNominalVoltageItemDto> CreateExtendedAcGridNominalVoltageItemDtos(List<IAcGridTolerance<AcGridVoltageStandard>> acGridVoltagePresets)
        {
            var voltageDtoList = new List<AcGridNominalVoltageItemDto>();
            // Produces one DTO per preset, in input order, without removing duplicates, which is
            // why GetNominalVoltages deduplicates first.
            foreach (var nominalVoltagePresets in acGridVoltagePresets)
            {
                voltageDtoList.Add(_voltagePresetsDtoFactory.CreateNominalVoltageDto(nominalVoltagePresets.NominalValue));
            }

            return voltageDtoList;
        }

        private List<AcGridVoltageToleranceItemDto> GetLegacyVoltageTolerances()
        {
            return _voltagePresetsDtoFactory.CreateLegacyModeVoltageToleranceDtoList();
        }

        private List<AcGridVoltageToleranceItemDto> MapExtendedPresetsToVoltageToleranceDto(IList<IAcGridTolerance<AcGridVoltageStandard>> acGridVoltagePresets, bool isSupported = true)
        {
            return _voltagePresetsDtoFactory.CreateExtendedModeVoltageToleranceDtoList(acGridVoltagePresets, isSupported);
        }

        private IList<IAcGridTolerance<AcGridVoltageStandard>> GetVoltagePresets(CancellationToken cancellationToken)
        {
            // Yields null when no presets source is bound, and that null then replaces the cached
            // list.
            return _acGridVoltagePresetsCommunication?.GetPresets(cancellationToken);
        }
        
        private void UpdateVoltagePresets(AcGridMode acGridMode)
        {
            if (acGridMode == AcGridMode.Extended)
            {
                // The token source is never cancelled, so nothing can abort the load from outside.
                using (var cancellation = new CancellationTokenSource())
                {
                    _acGridVoltagePresets = GetVoltagePresets(cancellationToken: cancellation.Token);
                }
            }
        }

        private void AvailabilityInformationChangedHandler(object sender, AvailabilityInformationEventArgs args)
        {
            // Only a system change re-reads the enabled flag; events with other changes leave
            // IsEnabled as it was.
            if (args.SystemChanged)
            {
                IsEnabled = AvailabilityInformationService.AcGridSettingsState.FunctionalityEnabled;
            }
        }
        #endregion


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool calledFromDispose)
        {
            // Makes repeated Dispose calls, or a finalizer run after Dispose, do nothing.
            if (_disposed) 
            {
                return;
            }
            // The handler is detached only on an explicit Dispose; on the finalizer path the
            // service object may already be finalized.
            if (calledFromDispose)
            {
                AvailabilityInformationService.AvailabilityInformationChangedEvent -= AvailabilityInformationChangedHandler;
            }

            _disposed = true;
        }

        ~VoltageSettingsService()
        {
            // From the finalizer, Dispose only marks the instance as disposed.
            Dispose(false);
        }
    }
}
