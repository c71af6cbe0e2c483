/*
 * Groups the general, frequency and voltage grid services and refreshes them together, passing the
 * general service's freshly cached active mode to the voltage and frequency services. The general
 * service's active-mode change is relayed as RefreshAllServicesEvent, which a listener can use to
 * call RefreshAllServices again. Disposal releases handlers and disposes all three services.
 */
using Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency;
using Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage;

using System;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings
{
    public class AcGridSettingsService : IAcGridSettingsService, IDisposable
    {
        public IAcGridGeneralService AcGridGeneralService { get; }

        public IFrequencySettingsService FrequencySettingsService { get; }

        public IVoltageSettingsService VoltageSettingsService { get; }

        private bool _disposed;

        public event EventHandler RefreshAllServicesEvent;

        /// <summary>
        /// All three services are required, and the get-only properties keep them non-null for the
        /// object's lifetime.
        /// </summary>
        public AcGridSettingsService(IAcGridGeneralService acGridGeneralService,
                                     IFrequencySettingsService frequencySettingsService,
                                     IVoltageSettingsService voltageSettingsService)
        {
            AcGridGeneralService = acGridGeneralService ?? throw new ArgumentNullException(nameof(acGridGeneralService));
            VoltageSettingsService = voltageSettingsService ?? throw new ArgumentNullException(nameof(voltageSettingsService));
            FrequencySettingsService = frequencySettingsService ?? throw new ArgumentNullException(nameof(frequencySettingsService));
        }

        /// <summary>
        /// Unsubscribing first and resubscribing last keeps exactly one subscription across
        /// repeated refreshes, and no mode change raised during the refresh is relayed. Voltage and
        /// frequency must refresh after the general service because they read its newly cached
        /// ActiveAcGridMode.
        /// </summary>
        public void RefreshAllServices()
        {
            if (AcGridGeneralService != null)
            {
                AcGridGeneralService.ActiveAcGridModeChangedEvent -= OnActiveAcGridModeChangedHandler;
            }

            AcGridGeneralService?.RefreshService();
            VoltageSettingsService?.RefreshService(AcGridGeneralService.ActiveAcGridMode);
            FrequencySettingsService?.RefreshService(AcGridGeneralService.ActiveAcGridMode);

            if (AcGridGeneralService != null)
            {
                AcGridGeneralService.ActiveAcGridModeChangedEvent += OnActiveAcGridModeChangedHandler;
            }
        }

        /// <summary>
        /// Detaches both links of the chain: value item to general service, and general service to
        /// this object.
        /// </summary>
        public void ReleaseAllEventHandlers()
        {
            if (AcGridGeneralService != null)
            {
                AcGridGeneralService.ReleaseHandler();
                AcGridGeneralService.ActiveAcGridModeChangedEvent -= OnActiveAcGridModeChangedHandler;
            }
        }

        private void OnActiveAcGridModeChangedHandler(object sender, EventArgs e)
        {
            RefreshAllServicesEvent?.Invoke(this, e);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handlers are released before the services are disposed, and the finalizer path touches
        /// none of the services.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseAllEventHandlers();
                    AcGridGeneralService?.Dispose();
                    FrequencySettingsService?.Dispose();
                    VoltageSettingsService?.Dispose();
                }
                _disposed = true;
            }
        }

        ~AcGridSettingsService()
        {
            Dispose(false);
        }
    }
}
