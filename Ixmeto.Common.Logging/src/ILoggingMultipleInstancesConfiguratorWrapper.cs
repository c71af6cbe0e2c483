/*
 * Bundles the three configuration views into one object;
 * LoggingMultipleInstancesConfiguratorWrapper fills all three from the same configurator instance.
 */
namespace Ixmeto.Common.Logging
{
    #region Interfaces

    public interface ILoggingMultipleInstancesConfiguratorWrapper
    {
        ILoggingConfiguration LoggingConfiguration { get; }
        ILoggingFileConfiguration LoggingFileConfiguration { get; }
        ILoggingLevelConfiguration LoggingLevelConfiguration { get; }
    }
    #endregion
}
