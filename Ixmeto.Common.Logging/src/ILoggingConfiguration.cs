/*
 * Describes a configured logging setup: its default config file name, the file actually loaded,
 * and the current logger names.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.Logging
{
    #region Interfaces

    public interface ILoggingConfiguration
    {
        string LoggingConfigurationDefaultFileName { get; }
        string LoggingConfigurationFile { get; }
        IList<string> LoggerNames { get; }
    }
    #endregion
}
