/*
 * Exposes the LoggingMultipleInstancesConfigurator singleton through the three configuration
 * interfaces, fixed at construction.
 */
namespace Ixmeto.Common.Logging
{
    public class LoggingMultipleInstancesConfiguratorWrapper : ILoggingMultipleInstancesConfiguratorWrapper
    {
        public LoggingMultipleInstancesConfiguratorWrapper()
        {
            // The first read may configure log4net and throw a LoggingException out of this
            // constructor. Later reads return the same object, which implements all three
            // interfaces, so neither cast yields null.
            LoggingConfiguration = LoggingMultipleInstancesConfigurator.Instance;
            LoggingFileConfiguration = LoggingMultipleInstancesConfigurator.Instance as ILoggingFileConfiguration;
            LoggingLevelConfiguration = LoggingMultipleInstancesConfigurator.Instance as ILoggingLevelConfiguration;
        }

        #region Properties

        public ILoggingConfiguration LoggingConfiguration { get; }
        public ILoggingFileConfiguration LoggingFileConfiguration { get; }
        public ILoggingLevelConfiguration LoggingLevelConfiguration { get; }

        #endregion
    }
}
