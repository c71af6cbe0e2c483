/*
 * Builds the process-wide log4net setup once, on first access to Instance. It finds log.config
 * beside the entry assembly, chooses a log file path that depends on the running environment,
 * creates that file's folder, and loads the configuration. It then points every file appender in
 * every repository at the chosen file and checks that the entry assembly's repository ended up
 * configured. One static lock guards creation of the instance and every walk over log4net
 * repositories.
 */
using log4net.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.WebAPI.Helper
{
    public class LoggingDynamicPathConfigurator : ILoggingConfiguration
    {
        /// <summary>
        /// The lock is re-entrant for the owning thread, so ConfigureLogging can call
        /// GetAllAppenders while already holding it.
        /// </summary>
        private static readonly object LoggingManagerDefaultLock = new object();
        private static ILoggingConfiguration _instance;

        /// <summary>
        /// The order matters: the file path must exist before the appenders are reopened, and
        /// validation runs only after Configure has had its chance. LoggingConfigurationFile is set
        /// last, so it is filled only when validation has passed.
        /// </summary>
        protected LoggingDynamicPathConfigurator()
        {
            LoggingConfigurationDefaultFileName = "log.config";
            LoggingConfigurationFile = string.Empty;

            var logConfiguration = InitLoggingConfigurationFile();

            if (string.IsNullOrEmpty(logConfiguration))
            {
                // With no entry assembly, or no log.config next to it, no instance is created and
                // this exception reaches whoever read Instance.
                throw new LoggingException("Logging configuration file not found.", LoggingExceptionReason.NoConfigurationFile);
            }

            var logFile = InitLogFileName();
            EnsureLoggingDirectory(logFile);
            ConfigureLogging(logConfiguration, logFile);

            ValidateLoggingConfiguration(logConfiguration);

            LoggingConfigurationFile = logConfiguration;
        }

        public static ILoggingConfiguration Instance
        {
            get
            {
                // Double-checked locking means the constructor runs at most once. If it throws,
                // _instance stays null and the next read tries again.
                if (_instance == null)
                {
                    lock (LoggingManagerDefaultLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LoggingDynamicPathConfigurator();
                        }
                    }
                }

                return _instance;
            }
        }

        public string LoggingConfigurationDefaultFileName { get; }

        public string LoggingConfigurationFile { get; private set; }

        /// <summary>
        /// A name found in more than one repository is listed once. Each read builds a new list, so
        /// callers may change it freely.
        /// </summary>
        public IList<string> LoggerNames
        {
            get
            {
                var loggerNames = new List<string>();
                lock (LoggingManagerDefaultLock)
                {
                    foreach (var repo in log4net.LogManager.GetAllRepositories())
                    {
                        foreach (var logger in repo.GetCurrentLoggers())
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


        /// <summary>
        /// Returns the full path of log.config in the entry assembly's folder, or an empty string
        /// when there is no entry assembly, no such file, or a malformed or overlong path.
        /// </summary>
        private string InitLoggingConfigurationFile()
        {
            try
            {
                var logToPath = string.Empty;
                var assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    logToPath = Path.GetDirectoryName(assembly.Location);
                }

                if (!string.IsNullOrEmpty(logToPath))
                {
                    var logConfigFile = Path.Combine(logToPath, LoggingConfigurationDefaultFileName);

                    if (File.Exists(logConfigFile))
                    {
                        return logConfigFile;
                    }
                }
            }
            catch (ArgumentException) { }
            catch (PathTooLongException) { }

            return string.Empty;
        }

        /// <summary>
        /// If the config file has vanished since it was found, this returns without configuring,
        /// and ValidateLoggingConfiguration then throws.
        /// </summary>
        private void ConfigureLogging(string configFile, string logFile)
        {
            lock (LoggingManagerDefaultLock)
            {
                if (!File.Exists(configFile))
                {
                    return;
                }

                var logConfigFile = new FileInfo(configFile);
                // Configure sets the repository's Configured flag, which
                // ValidateLoggingConfiguration reads later.
                log4net.Config.XmlConfigurator.Configure(log4net.LogManager.GetRepository(Assembly.GetEntryAssembly()), logConfigFile);

                foreach (var appender in GetAllAppenders())
                {
                    // RollingFileAppender derives from FileAppender, so it is tested first. Both
                    // branches assign the same path.
                    if (appender is log4net.Appender.RollingFileAppender rollingFileAppender)
                    {
                        rollingFileAppender.File = logFile ?? string.Empty;
                        // log4net applies a new File value only after ActivateOptions, which
                        // reopens the appender on that path.
                        rollingFileAppender.ActivateOptions();
                    }

                    else if (appender is log4net.Appender.FileAppender fileAppender)
                    {
                        fileAppender.File = logFile ?? string.Empty;
                        fileAppender.ActivateOptions();
                    }
                }
            }
        }

        /// <summary>
        /// For example, an assembly folder of /srv/app/bin gives /srv/app/bin/logs/tc5webapi.log
        /// outside Linux ARM. With no entry assembly, the result is an empty string.
        /// </summary>
        private string InitLogFileName()
        {
            string logFilePath = string.Empty;
            try
            {
                string assemblyDirectory = string.Empty;
                var assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    assemblyDirectory = Path.GetDirectoryName(assembly.Location);
                    // E.g. assembly.Location - /opt/ixmeto/bin/tc5main.dll
                    // assemblyDirectory = /opt/ixmeto/bin/
                    if (EnvironmentHelper.GetRunningEnvironment() == EnvironmentHelper.RunningEnv.LinuxArm)
                    {
                        // For /opt/ixmeto/bin this parent is /opt/ixmeto, giving
                        // /opt/ixmeto/logs/tc5webapi.log.
                        DirectoryInfo ixmetoDir = Directory.GetParent(assemblyDirectory);
                        if(ixmetoDir.Exists)
                        {
                            logFilePath = ixmetoDir.FullName;
                            logFilePath = Path.Combine(logFilePath, "logs");
                        }
                        else
                        {
                            // use temp path if ixmeto path is not found
                            // this is a FAIL-SAFE, it wont happen normally
                            logFilePath = Path.GetTempPath();
                        }
                    }
                    else
                    {
                        logFilePath = Path.Combine(assemblyDirectory, "logs");
                    }

                    if (!string.IsNullOrEmpty(logFilePath))
                    {
                        return Path.Combine(logFilePath, "tc5webapi.log");
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    logFilePath = Path.Combine(Path.GetTempPath(), "\\logs");
                }
                catch (Exception ex2)
                {
                    Console.WriteLine($"InitLogFileName2 caught an exception {ex2}");
                }
                Console.WriteLine($"InitLogFileName caught an exception {ex}");
            }

            // This is reached only after an exception, or when there is no entry assembly, in
            // which case logFilePath is still empty.
            if (!string.IsNullOrEmpty(logFilePath))
            {
                return Path.Combine(logFilePath, "tc5webapi.log");
            }

            return string.Empty;
        }

        /// <summary>
        /// Collects appenders from every repository, not just the entry assembly's, so
        /// ConfigureLogging redirects all of them.
        /// </summary>
        private IList<log4net.Appender.IAppender> GetAllAppenders()
        {
            var appenders = new List<log4net.Appender.IAppender>();
            lock (LoggingManagerDefaultLock)
            {
                foreach (var repo in log4net.LogManager.GetAllRepositories())
                {
                    foreach (var appender in repo.GetAppenders())
                    {
                        appenders.Add(appender);
                    }
                }
            }
            return appenders;
        }

        private void ValidateLoggingConfiguration(string configFile)
        {
            var entryRepository = log4net.LogManager.GetRepository(Assembly.GetEntryAssembly());
            // The check covers only the entry assembly's repository, the same one that
            // ConfigureLogging loaded.
            if (!entryRepository.Configured)
            {
                throw new LoggingException("The file " + configFile + " is not a valid logging configuration file.", LoggingExceptionReason.InvalidConfigurationFile);
            }
        }

        /// <summary>
        /// CreateDirectory does nothing when the folder already exists. It is skipped when the path
        /// has no folder part, as with an empty log file name.
        /// </summary>
        private void EnsureLoggingDirectory(string logfileName)
        {
            try
            {
                string dir = Path.GetDirectoryName(logfileName);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch(Exception ex)
            {
                // Failures are written to the console and not rethrown, so startup goes on to
                // configure logging even if the folder could not be created.
                Console.WriteLine($"EnsureLoggingDirectory caught an exception {ex}");
            }
        }
    }
}
