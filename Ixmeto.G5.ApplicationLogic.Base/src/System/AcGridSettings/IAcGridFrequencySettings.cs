using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Interface for the frequency settings of the AC grid.
    /// </summary>
    public interface IAcGridFrequencySettings: IAcGridSettings<AcGridFrequencyStandard>
    {
        /// <summary>
        /// Gets the minimum operating value.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum operating value</returns>
        float GetMinimumOperatingValue(byte callerId = 0);

        /// <summary>
        /// Sets the minimum operating value.
        /// </summary>
        /// <param name="frequency">minimum operating value in Hz</param>
        /// <param name="callerId">Invoker id</param>
        void SetMinimumOperatingValue(float frequency, byte callerId = 0);

        /// <summary>
        /// Gets the minimum operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The minimum operating delay</returns>
        float GetMinimumOperatingDelay(byte callerId = 0);

        /// <summary>
        /// Sets the minimum operating delay.
        /// </summary>
        /// <param name="delay">minimum operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetMinimumOperatingDelay(float delay, byte callerId = 0);

        /// <summary>
        /// Gets the maximum operating value.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum operating value</returns>
        float GetMaximumOperatingValue(byte callerId = 0);

        /// <summary>
        /// Sets the maximum operating value.
        /// </summary>
        /// <param name="frequency">The maximum operating value in Hz</param>
        /// <param name="callerId">Invoker id</param>
        void SetMaximumOperatingValue(float frequency, byte callerId = 0);

        /// <summary>
        /// Gets the maximum operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The maximum operating delay</returns>
        float GetMaximumOperatingDelay(byte callerId = 0);

        /// <summary>
        /// Sets the maximum operating delay.
        /// </summary>
        /// <param name="delay">maximum operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetMaximumOperatingDelay(float delay, byte callerId = 0);
    }
}
