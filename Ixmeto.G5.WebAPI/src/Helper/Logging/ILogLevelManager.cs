using Ixmeto.Common.Logging.Core;
using Ixmeto.G5.WebAPI.Helper.Logging;

namespace Ixmeto.G5.WebAPI.Helper.Logging
{
    /// <summary>
    /// Provides access to additional HMI log level methods
    /// </summary>
    public interface ILogLevelManager
    {
        /// <summary>
        /// Sets the current log level of the Control hmi technology log level
        /// </summary>
        /// <param name="level">The new log level for this log level</param>
        bool SetControlLogLevel(HmiLogLevel.HmiLogLevelValue level);
        
        /// <summary>
        /// Gets the current log level of the Control hmi technology log level
        /// </summary>
        (bool, HmiLogLevel.HmiLogLevelValue) GetControlLogLevel();
    }
}
