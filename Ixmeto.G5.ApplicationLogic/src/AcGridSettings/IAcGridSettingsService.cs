using System;
using Ixmeto.G5.ApplicationLogic.AcGridSettings.Frequency;
using Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings
{
    /// <summary>
    /// Ac grid settings service.
    /// </summary>
    public interface IAcGridSettingsService : IDisposable
    {
        /// <summary>
        /// Occurs when refresh all services event.
        /// </summary>
        event EventHandler RefreshAllServicesEvent;

        /// <summary>
        /// Gets the ac grid general service.
        /// </summary>
        IAcGridGeneralService AcGridGeneralService { get; }

        /// <summary>
        /// Gets the frequency settings service.
        /// </summary>
        IFrequencySettingsService FrequencySettingsService { get; }

        /// <summary>
        /// Gets the voltage settings service.
        /// </summary>
        IVoltageSettingsService VoltageSettingsService { get; }

        /// <summary>
        /// Refresh all services.
        /// </summary>
        void RefreshAllServices();

        /// <summary>
        /// Releases all event handlers.
        /// </summary>
        void ReleaseAllEventHandlers();
    }
}
