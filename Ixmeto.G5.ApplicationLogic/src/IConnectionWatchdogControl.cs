namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Controls a watchdog that monitors the connection to the device
    /// </summary>
    public interface IConnectionWatchdogControl
    {
        /// <summary>
        /// Starts the watchdog if it is not already started
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the watchdog is started, otherwise <see langword="false"/>
        /// </returns>
        bool Start();

        /// <summary>
        /// Stops the watchdog
        /// </summary>
        void Stop();

        /// <summary>
        /// Synchronizes the device
        /// </summary>
        void Synchronize();

        /// <summary>
        /// Resets the watchdog and restarts it
        /// </summary>
        void Reset();

        /// <summary>
        /// Starts the watchdog with a given ping interval if it is not already started
        /// </summary>
        /// <param name="watchdogInterval">Interval in which the watchdog ping is send (ms)</param>
        /// <returns>
        /// <see langword="true"/> if the watchdog is started, otherwise <see langword="false"/>
        /// </returns>
        bool Start(uint watchdogInterval);
    }
}
