#region

using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.Helper
{
    /// <summary>
    ///     Class to invoke internal methodes like uadate value with time scheduling.
    /// </summary>
    public static class ValueUpdaterHelper
    {
        /// <summary>
        ///     Sets the io value updater.
        /// </summary>
        /// <value>
        ///     The io value updater.
        /// </value>
        internal static IoValueUpdater IoValueUpdater { private get; set; }

        /// <summary>
        ///     Sets the real value item updater.
        /// </summary>
        /// <value>
        ///     The real value item updater.
        /// </value>
        internal static RealValueItemUpdater RealValueItemUpdater { private get; set; }

        /// <summary>
        ///     Sets a value indicating whether auto update is disabled.
        /// </summary>
        /// <param name="autoUpdateDisabled">
        ///     If set to <c>true</c> [auto update is disabled].
        /// </param>
        public static void SetAutoUpdateDisabled(bool autoUpdateDisabled)
        {
            // Each updater is set only once it exists; an updater created later starts with its
            // own default.
            if (IoValueUpdater != null)
            {
                IoValueUpdater.AutoUpdateDisabled = autoUpdateDisabled;
            }

            if (RealValueItemUpdater != null)
            {
                RealValueItemUpdater.AutoUpdateDisabled = autoUpdateDisabled;
            }
        }

        /// <summary>
        ///     Determines whether IO item is updated autmatically.
        /// </summary>
        /// <returns>
        ///     true or false depending on if IO item update is enabled
        /// </returns>
        public static bool IsAutoUpdateEnabled()
        {
            // Reports true only when both updaters exist and both have auto update enabled.
            return IoValueUpdater != null && IoValueUpdater.IsAutoUpdateEnabled &&
                   RealValueItemUpdater != null && RealValueItemUpdater.IsAutoUpdateEnabled;
        }
    }
}
