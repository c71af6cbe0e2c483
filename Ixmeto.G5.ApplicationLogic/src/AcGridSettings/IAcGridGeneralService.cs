using System;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings
{
    /// <summary>
    /// Grid general service.
    /// </summary>
    public interface IAcGridGeneralService : IDisposable
    {
        /// <summary>
        /// Occurs when active ac grid mode changed.
        /// </summary>
        event EventHandler ActiveAcGridModeChangedEvent;

        /// <summary>
        /// Gets a value indicating whether the Extended mode is used.
        /// </summary>
        bool IsExtendedMode { get; }

        /// <summary>
        /// Gets a value indicating whether the Extended mode is supported.
        /// </summary>
        bool IsAcGridExtendedModeSupported { get; }

        /// <summary>
        /// Gets the ac grid mode active.
        /// </summary>
        AcGridMode ActiveAcGridMode { get; }

        /// <summary>
        /// Gets the ac grid mode supported.
        /// </summary>
        AcGridMode SupportedAcGridMode { get; }

        /// <summary>
        /// Gets the preset ac grid mode.
        /// </summary>
        AcGridMode PresetAcGridMode { get; }

        /// <summary>
        /// Gets the grid mode compatibility state.
        /// </summary>
        GridModeCompatibilityState GridModeCompatibilityState { get; }

        /// <summary>
        /// Queries the active ac grid mode.
        /// </summary>
        /// <returns>The active ac grid mode.</returns>
        AcGridMode QueryActiveAcGridMode();

        /// <summary>
        /// Queries the Extended mode.
        /// </summary>
        /// <returns><see langword="true"/> if it is in Extended mode.</returns>
        bool QueryExtendedMode();

        /// <summary>
        /// Queries the preset ac grid mode.
        /// </summary>
        /// <returns>The preset ac grid mode.</returns>
        AcGridMode QueryPresetAcGridMode();

        /// <summary>
        /// Set the preset the ac grid mode.
        /// </summary>
        /// <param name="acGridMode">The ac grid mode to preset.</param>
        void SetPresetAcGridMode(AcGridMode acGridMode);

        /// <summary>
        /// Evaluates the mode compatibility.
        /// </summary>
        /// <returns>The grid mode compatibility state.</returns>
        GridModeCompatibilityState EvaluateModeCompatibility();

        /// <summary>
        /// Refresh the service.
        /// </summary>
        void RefreshService();

        /// <summary>
        /// Releases the handler.
        /// </summary>
        void ReleaseHandler();
    }
}
