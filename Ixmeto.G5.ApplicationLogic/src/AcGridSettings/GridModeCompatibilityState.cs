namespace Ixmeto.G5.ApplicationLogic.AcGridSettings
{
    /// <summary>
    /// Communication grid mode console checker.
    /// </summary>
    public enum GridModeCompatibilityState
    {
        /// <summary>
        /// Legacy mode.
        /// </summary>
        Legacy,

        /// <summary>
        /// Extended mode.
        /// </summary>
        Extended,

        /// <summary>
        /// The Extended mode available.
        /// </summary>
        ExtendedModeAvailable,

        /// <summary>
        /// Incompatible state.
        /// </summary>
        Incompatible,

        /// <summary>
        /// In slave state.
        /// </summary>
        Slave,

        /// <summary>
        /// In device mode.
        /// </summary>
        DeviceLimited
    }
}
