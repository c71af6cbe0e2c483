/*
 * Configures log4net once from a log.config file beside the assembly that first reads Instance,
 * and reports the loaded file and all current logger names. Instance builds the singleton under a
 * lock. The constructor runs Configure, which finds the file, loads it into that assembly's
 * log4net repository and checks that the repository reports itself configured. A LoggingException
 * from this is swallowed: the singleton is still created and LoggingConfigurationFile stays empty.
 * Later reads of Instance return that same object without trying again.
 */
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;

namespace Ixmeto.Common.Logging
{
    public class LoggingDefaultConfigurator : ILoggingConfiguration
    {
        /// <summary>
        /// The only file name searched for; no other location or setting is consulted.
        /// </summary>
        public const string LoggingConfigFileNameDefault = "log.config";

        /// <summary>
        /// Protected, so outside code gets an instance through Instance. Only LoggingException is
        /// caught. LoggingConfigurationFile is assigned only at the end of a successful Configure,
        /// so an empty value means no valid file was loaded.
        /// </summary>
        protected LoggingDefaultConfigurator(Assembly assembly)
        {
            LoggingConfigurationDefaultFileName = LoggingConfigFileNameDefault;
            LoggingConfigurationFile = string.Empty;

            try {
                Configure(assembly);
            }
            catch (LoggingException) { }
        }

        #region ILoggingConfiguration implementation

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from building two configurators.
        /// GetCallingAssembly yields the assembly of the code reading this property, which decides
        /// where log.config is searched.
        /// </summary>
        public static ILoggingConfiguration Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (LoggingManagerDefaultLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LoggingDefaultConfigurator(Assembly.GetCallingAssembly());
                        }
                    }
                }

                return _instance;
            }
        }
        public string LoggingConfigurationDefaultFileName { get; }
        public string LoggingConfigurationFile { get; private set; }

        /// <summary>
        /// Builds a new list on each read from every log4net repository's current loggers. It keeps
        /// first-seen order and drops repeated names by exact comparison; for example, a logger
        /// named Db in two repositories appears once. The lock is shared with ConfigureLogging, so
        /// names are not read while a file is being loaded.
        /// </summary>
        public IList<string> LoggerNames
        {
            get
            {
                IList<string> loggerNames = new List<string>();

                lock (LoggingManagerDefaultLock)
                {
                    foreach (var repository in LogManager.GetAllRepositories())
                    {
                        foreach (var logger in repository.GetCurrentLoggers())
                        {
                            var name = logger.Name;
                            if (!loggerNames.Contains(name))
                            {
                                loggerNames.Add(name);
                            }
                        }
                    }
                }

                return loggerNames;
            }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Order matters: the file must be found before loading, and validation reads the
        /// repository state the load just set. A missing file raises NoConfigurationFile and an
        /// unusable one raises InvalidConfigurationFile.
        /// </summary>
        private bool Configure(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            string loggerConfigFile = InitLoggingConfigurationFile(assembly);
            if (string.IsNullOrEmpty(loggerConfigFile))
            {
                throw new LoggingException("Logging configuration file not found.", LoggingExceptionReason.NoConfigurationFile);
            }

            ConfigureLogging(assembly, loggerConfigFile);
            ValidateLoggingConfiguration(assembly, loggerConfigFile);

            LoggingConfigurationFile = loggerConfigFile;

            return true;
        }

        /// <summary>
        /// Looks only in the assembly's own folder. An empty directory, ArgumentException or
        /// PathTooLongException yields string.Empty, which Configure turns into
        /// NoConfigurationFile.
        /// </summary>
        private string InitLoggingConfigurationFile(Assembly assembly)
        {
            try
            {
                string directoryName = string.Empty;
                if (assembly != null)
                {
                    directoryName = Path.GetDirectoryName(assembly.Location);
                }

                if (!string.IsNullOrEmpty(directoryName))
                {
                    string configFile = Path.Combine(directoryName, LoggingConfigFileNameDefault);
                    if (File.Exists(configFile))
                    {
                        return configFile;
                    }
                }
            }
            catch (ArgumentException) { }
            catch (PathTooLongException) { }
            return string.Empty;
        }

        /// <summary>
        /// Checks again under the lock that the file exists. A file removed since the search is
        /// skipped, and the repository's Configured flag then decides the outcome.
        /// </summary>
        private void ConfigureLogging(Assembly assembly, string configFile)
        {
            lock (LoggingManagerDefaultLock)
            {
                if (File.Exists(configFile))
                {
                    var logConfig = new FileInfo(configFile);
                    XmlConfigurator.Configure(LogManager.GetRepository(assembly), logConfig);
                }
            }
        }

        /// <summary>
        /// Reads the Configured flag log4net keeps on the repository that was just loaded.
        /// </summary>
        private void ValidateLoggingConfiguration(Assembly assembly, string configFile)
        {
            var rep = LogManager.GetRepository(assembly);
            if (!rep.Configured)
            {
                throw new LoggingException("The file " + configFile + " is not a valid logging configuration file.", LoggingExceptionReason.InvalidConfigurationFile);
            }
        }

        /// <summary>
        /// A different object from LoggingMultipleInstancesConfigurator's lock, so the two
        /// configurators do not block each other.
        /// </summary>
        private static readonly object LoggingManagerDefaultLock = new object();
        private static ILoggingConfiguration _instance;

        #endregion
    }
}
