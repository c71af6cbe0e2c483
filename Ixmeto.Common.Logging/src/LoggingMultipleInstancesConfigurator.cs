/*
 * Configures log4net once and points every file appender at a log file that is not locked by
 * another process, so concurrent processes get separate files. The first read of Instance builds
 * the singleton, whose constructor runs Configure. Configure finds the configuration file, reads
 * the instance limit from LoggingSettings, picks the first unlocked name among base.log, base1.log
 * and so on, loads the XML, rewrites appender paths and validates. A failure throws out of
 * Instance and leaves it unset, so the next read tries again. Level reads and changes search all
 * repositories case-insensitively, and SetLogLevelPersistent also edits the XML file.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.Linq;

namespace Ixmeto.Common.Logging
{
    public class LoggingMultipleInstancesConfigurator : ILoggingConfiguration, ILoggingFileConfiguration, ILoggingLevelConfiguration
    {
        // Default values
        private const ushort MaximumNumberOfLogInstancesDefault = 100;
        /// <summary>
        /// Fallback file name, joined to the calling assembly's folder when LoggingSettings gives
        /// no path.
        /// </summary>
        public const string LoggingConfigFileNameDefault = "log.config";
        /// <summary>
        /// Appended to the app domain's friendly name without extension when LoggingSettings gives
        /// no log file name; for example, MyService.exe becomes MyService.log.
        /// </summary>
        private const string LogFileExtensionDefault = ".log";
        /// <summary>
        /// Used only so that ConfigureLogging can blank this global context property before each
        /// load; the log path itself is set on the appenders.
        /// </summary>
        [Obsolete("Deprecated property. The LogFile path and name are set programatically.")]
        private const string LogFileNamePropertyName = "LogName";

        #region ILoggingConfiguration implementation

        /// <summary>
        /// Private, so Instance is the only way in. Configure throws on failure, so no
        /// half-configured object is stored.
        /// </summary>
        private LoggingMultipleInstancesConfigurator(Assembly assembly)
        {
            LoggingConfigurationDefaultFileName = LoggingConfigFileNameDefault;
            LoggingConfigurationFile = string.Empty;

            Configure(assembly);
        }

        /// <summary>
        /// Double-checked locking on LoggingManagerLock. The assembly that reads this property
        /// first decides both where the configuration file is searched and which log4net repository
        /// is loaded. Later readers get that same instance, whatever their assembly.
        /// </summary>
        public static ILoggingConfiguration Instance
        {
            get
            {

                if (_instance == null)
                {
                    lock (LoggingManagerLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new LoggingMultipleInstancesConfigurator(Assembly.GetCallingAssembly());
                        }
                    }
                }

                return _instance;
            }
        }
        public string LoggingConfigurationDefaultFileName { get; }
        public string LoggingConfigurationFile { get; private set; }
        /// <summary>
        /// Built fresh on every read: the distinct names of current loggers in all repositories, in
        /// first-seen order, compared exactly. It can include loggers that hold no level of their
        /// own, for which GetLogLevel throws.
        /// </summary>
        public IList<string> LoggerNames
        {
            get
            {
                IList<string> loggerNames = new List<string>();

                lock (LoggingManagerLock)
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

        #region ILoggingFileConfiguration implementation

        /// <summary>
        /// Empty when MaximumNumberOfLoggingInstances is 0, which means the file appenders were
        /// given no file. Both properties are set only by a successful Configure.
        /// </summary>
        public string LogFile { get; private set; }
        public ushort MaximumNumberOfLoggingInstances { get; private set; }

        #endregion

        #region ILoggingLevelConfiguration implementation

        /// <summary>
        /// Returns the level name of the first case-insensitive match that has its own level,
        /// searching repositories in the order log4net lists them. A logger that only inherits its
        /// level is passed over, so it raises InvalidLoggerName just like an unknown name. Example:
        /// a logger configured with level DEBUG returns DEBUG, while one created in code with no
        /// level throws.
        /// </summary>
        public string GetLogLevel(string loggerName)
        {
            if (loggerName == null)
                throw new ArgumentNullException(nameof(loggerName));
            if (string.IsNullOrEmpty(loggerName))
                throw new ArgumentException("Logger name cannot be empty.");

            lock (LoggingManagerLock)
            {
                foreach (var repository in LogManager.GetAllRepositories())
                {
                    foreach (var logger in repository.GetCurrentLoggers())
                    {
                        if (string.Compare(logger.Name, loggerName, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            if (logger is Logger internalLogger && internalLogger.Level != null)
                            {
                                return internalLogger.Level.Name;
                            }
                        }
                    }
                }
            }

            throw new LoggingException("A logger named " + loggerName + " is not configured.", LoggingExceptionReason.InvalidLoggerName);
        }

        /// <summary>
        /// For each repository, the level name is resolved through that repository's level map, and
        /// repositories that do not know it are skipped. In the others, every logger matching the
        /// name case-insensitively gets the level. isLogLevelMatch stays true until some repository
        /// knows the level, and isLoggerNameMatch stays true until some logger is updated. Example:
        /// ("Db", "BOGUS") finds the level nowhere and throws InvalidLogLevel; ("Missing", "DEBUG")
        /// knows the level but updates nothing and throws InvalidLoggerName.
        /// </summary>
        public void SetLogLevel(string loggerName, string logLevelName)
        {
            if (loggerName == null)
                throw new ArgumentNullException(nameof(loggerName));
            if (string.IsNullOrEmpty(loggerName))
                throw new ArgumentException("Logger name cannot be empty.");
            if (logLevelName == null)
                throw new ArgumentNullException(nameof(logLevelName));
            if (string.IsNullOrEmpty(logLevelName))
                throw new ArgumentException("Log level cannot be empty.");

            bool isLoggerNameMatch = true;
            bool isLogLevelMatch = true;

            lock (LoggingManagerLock)
            {
                foreach (var repository in LogManager.GetAllRepositories())
                {
                    var logLevel = repository.LevelMap[logLevelName];
                    if (logLevel != null)
                    {
                        isLogLevelMatch = false;

                        foreach (var logger in repository.GetCurrentLoggers())
                        {
                            if (string.Compare(logger.Name, loggerName, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                if (logger is Logger internalLogger)
                                {
                                    if (internalLogger.Level != logLevel)
                                    {
                                        internalLogger.Level = logLevel;
                                    }

                                    isLoggerNameMatch = false;
                                }
                            }
                        }
                    }
                }
            }

            // An unknown level leaves both flags true, so this condition is false and the level
            // exception below is the one raised.
            if (isLoggerNameMatch && !isLogLevelMatch)
            {
                throw new LoggingException("A logger named " + loggerName + " could not be found.", LoggingExceptionReason.InvalidLoggerName);
            }

            if (isLogLevelMatch)
            {
                throw new LoggingException("Log level " + logLevelName + " not specified.", LoggingExceptionReason.InvalidLogLevel);
            }
        }

        /// <summary>
        /// Memory is changed first: if SetLogLevel throws, the file is left alone, and if saving
        /// fails, the in-memory level stays changed. The file written is the one chosen at
        /// configuration time, which can be the copy made by InitLoggerConfigurationFile.
        /// </summary>
        public void SetLogLevelPersistent(string loggerName, string logLevelName)
        {
            SetLogLevel(loggerName, logLevelName);
            SaveLogLevel(LoggingConfigurationFile, loggerName, logLevelName);
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Steps run in dependency order. The instance limit decides whether a log file is needed,
        /// the log file must be known before the appenders are rewritten, and validation inspects
        /// what loading just did. The properties are set only after every step has passed.
        /// </summary>
        private bool Configure(Assembly assembly)
        {
            string loggerConfigFile = InitLoggerConfigurationFile(assembly);
            if (string.IsNullOrEmpty(loggerConfigFile))
            {
                throw new LoggingException("Logging configuration file not found", LoggingExceptionReason.NoConfigurationFile);
            }

            ushort numberOfLogInstances = InitMaximumNumberOfLogInstances();

            string logFile = InitLogFile(numberOfLogInstances);
            // InitLogFile also returns empty for a limit of 0, which turns file logging off and is
            // allowed. Otherwise an empty result means every candidate name was locked or the path
            // could not be built.
            if (string.IsNullOrEmpty(logFile) && numberOfLogInstances > 0)
            {
                throw new LoggingException("No valid logfile specified or created.", LoggingExceptionReason.NoLogFile);
            }

            ConfigureLogging(assembly, loggerConfigFile, logFile, numberOfLogInstances);
            ValidateLoggingConfiguration(assembly, loggerConfigFile, logFile, numberOfLogInstances);

            LoggingConfigurationFile = loggerConfigFile;
            LogFile = logFile;
            MaximumNumberOfLoggingInstances = numberOfLogInstances;

            return true;
        }

        /// <summary>
        /// Uses the LoggingSettings path if that file exists. Otherwise it takes the same file name
        /// in the calling assembly's folder and copies it to the LoggingSettings path when that
        /// path is set, so the next run finds it at the first check. Example: libdir/log.config is
        /// missing and appdir/log.config exists, so appdir/log.config is copied to
        /// libdir/log.config and that path is returned. When neither exists, the appdir path is
        /// still returned and loading or validation reports the problem. A failing copy is not
        /// among the catches and leaves the constructor.
        /// </summary>
        private string InitLoggerConfigurationFile(Assembly assembly)
        {
            try
            {
                string loggerConfigDir = Path.GetDirectoryName(assembly.Location);
                var defaultLoggingConfig = LoggingSettings.LoggingConfigurationFile;

                if (File.Exists(defaultLoggingConfig))
                {
                    return defaultLoggingConfig;
                }

                if (!string.IsNullOrEmpty(loggerConfigDir))
                {
                    string defaultLoggerConfigFile = string.IsNullOrEmpty(defaultLoggingConfig) ? LoggingConfigFileNameDefault : Path.GetFileName(defaultLoggingConfig);
                    defaultLoggerConfigFile = Path.Combine(loggerConfigDir, defaultLoggerConfigFile);

                    if (File.Exists(defaultLoggerConfigFile))
                    {
                        if (!string.IsNullOrEmpty(defaultLoggingConfig))
                        {
                            File.Copy(defaultLoggerConfigFile, defaultLoggingConfig);
                            return defaultLoggingConfig;
                        }
                    }

                    return defaultLoggerConfigFile;
                }
            }
            catch (ArgumentException) { }
            catch (PathTooLongException) { }
            return string.Empty;
        }

        /// <summary>
        /// The base path takes its directory and its name from LoggingSettings.LogFile, each
        /// falling back on its own to the temp folder and to the app domain name plus .log.
        /// Candidates are checked in order, and the first that IsFileLocked does not report as
        /// locked is returned. Example with a limit of 3 and base logs/app.log: app.log, then
        /// app1.log, then app2.log; if all three are locked the result is empty. A LoggingException
        /// from IsFileLocked for a bad path is not caught here.
        /// </summary>
        private string InitLogFile(ushort numberOfLogInstances)
        {
            if (numberOfLogInstances == 0)
            {
                return string.Empty;
            }

            var defaultLoggingLog = LoggingSettings.LogFile;

            try
            {
                string loggingFileDirectory = string.Empty;
                string loggingFileName = string.Empty;

                if (!string.IsNullOrEmpty(defaultLoggingLog))
                {
                    loggingFileDirectory = Path.GetDirectoryName(defaultLoggingLog);
                    loggingFileName = Path.GetFileName(defaultLoggingLog);
                }

                if (string.IsNullOrEmpty(loggingFileDirectory))
                {
                    loggingFileDirectory = Path.GetTempPath();
                }
                if (string.IsNullOrEmpty(loggingFileName))
                {
                    loggingFileName = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) + LogFileExtensionDefault;
                }

                string logFile = Path.Combine(loggingFileDirectory, loggingFileName);
                string fileName = Path.GetFileNameWithoutExtension(logFile);
                string fileExtension = Path.GetExtension(logFile);

                for (ushort i = 1; i <= numberOfLogInstances; i++)
                {
                    if (!IsFileLocked(logFile))
                    {
                        return logFile;
                    }
                    logFile = Path.Combine(loggingFileDirectory, $"{fileName}{i}{fileExtension}");
                }
            }
            catch (SecurityException) { }
            catch (AppDomainUnloadedException) { }
            catch (ArgumentException) { }

            return string.Empty;
        }

        /// <summary>
        /// A setting that is empty, non-numeric or outside 0 to 65535 falls back to 100. With
        /// LoggingSettings that gives 10 unless EnvironmentHelper reports azure, and 100 when it
        /// does. A value of 0 turns file logging off.
        /// </summary>
        private ushort InitMaximumNumberOfLogInstances()
        {
            if (!ushort.TryParse(LoggingSettings.MaximumNumberOfLogInstances, out ushort numberOfLogInstances))
                numberOfLogInstances = MaximumNumberOfLogInstancesDefault;
            return numberOfLogInstances;
        }

        /// <summary>
        /// Under the lock, the XML is loaded into the calling assembly's repository. Then every
        /// file appender in every repository, not only that one, gets the chosen log file (or an
        /// empty path when the limit is 0) and is reactivated so the new path takes effect.
        /// RollingFileAppender derives from FileAppender in log4net, so both branches do the same
        /// thing. Any exception, including one from the XML load, becomes a LoggingException with
        /// reason Unknown and the original as inner exception.
        /// </summary>
        private void ConfigureLogging(Assembly assembly, string loggerConfigFile, string logFile, ushort numberOfLogInstances)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            GlobalContext.Properties[LogFileNamePropertyName] = string.Empty;
#pragma warning restore CS0618 // Type or member is obsolete

            try
            {
                lock (LoggingManagerLock)
                {
                    var logConfig = new FileInfo(loggerConfigFile);
                    XmlConfigurator.Configure(LogManager.GetRepository(assembly), logConfig);

                    foreach (var appender in GetAllAppenders())
                    {
                        if (appender is RollingFileAppender rollingFileAppender)
                        {
                            rollingFileAppender.File = (numberOfLogInstances > 0) ? logFile : string.Empty;
                            rollingFileAppender.ActivateOptions();
                        }
                        else if (appender is FileAppender fileAppender)
                        {
                            fileAppender.File = (numberOfLogInstances > 0) ? logFile : string.Empty;
                            fileAppender.ActivateOptions();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new LoggingException("Error while configuring the logging instance.", exception);
            }
        }

        /// <summary>
        /// A repository that log4net does not report as configured fails first, as
        /// InvalidConfigurationFile. With a limit of 0 no file is expected. Otherwise the chosen
        /// file must exist once the appenders have been activated, or NoLogFile is raised.
        /// </summary>
        private void ValidateLoggingConfiguration(Assembly assembly, string loggerConfigFile, string logFile, ushort numberOfLogInstances)
        {
            {
                var rep = LogManager.GetRepository(assembly);
                if (!rep.Configured)
                {
                    throw new LoggingException("The file " + loggerConfigFile + " is not a valid logging configuration file.", LoggingExceptionReason.InvalidConfigurationFile);
                }
            }

            if (numberOfLogInstances == 0)
            {
                return;
            }

            if (!File.Exists(logFile))
            {
                throw new LoggingException("The log file " + logFile + " could not be created.", LoggingExceptionReason.NoLogFile);
            }
        }

        /// <summary>
        /// Matches logger elements below any log4net element at or under the root by their first
        /// attribute, and updates the first attribute of their first level child; names and levels
        /// compare ignoring case.
        /// </summary>
        private void SaveLogLevel(string loggerConfigFile, string loggerName, string logLevelName)
        {
            // Built before any check, so every failure raised here, wrapped or not, carries the
            // same text.
            string msg = $"Could not save Log level {logLevelName} for logger {loggerName} to logging confiuration file {loggerConfigFile}.";
            if (!File.Exists(loggerConfigFile))
            {
                throw new LoggingException(msg, LoggingExceptionReason.NoConfigurationFile);
            }

            try
            {
                // Set for any matching logger with a level, even one that already holds the
                // requested level, so an unchanged level still counts as success.
                var isLoggerFound = false;
                lock (LoggingManagerLock)
                {
                    // Load, edit and save all happen under the lock, so two saves in this process
                    // cannot interleave their reads and writes of the file.
                    var loggerConfigDocument = XDocument.Load(loggerConfigFile);

                    if (loggerConfigDocument.Root != null)
                    {
                        // DescendantsAndSelf includes the root itself, so a file whose root element
                        // is log4net matches its loggers here.
                        var loggers = loggerConfigDocument.Root.DescendantsAndSelf("log4net").Descendants("logger").Select(element => element);
                        foreach (var logger in loggers)
                        {
                            if (logger.FirstAttribute != null)
                            {
                                string loggerNameAttribute = logger.FirstAttribute.Value;

                                var levelElement = logger.Elements("level").FirstOrDefault();
                                if (levelElement != null)
                                {
                                    if (levelElement.FirstAttribute != null)
                                    {
                                        string logLevelNameAttribute = levelElement.FirstAttribute.Value;

                                        if (string.Compare(loggerNameAttribute, loggerName, StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            // The document is saved right after a change, and only
                                            // when the level differs ignoring case; a file that
                                            // already holds the level is not rewritten.
                                            if (string.Compare(logLevelNameAttribute, logLevelName, StringComparison.InvariantCultureIgnoreCase) != 0)
                                            {
                                                levelElement.FirstAttribute.Value = logLevelName;
                                                loggerConfigDocument.Save(loggerConfigFile);
                                            }

                                            isLoggerFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Loggers without attributes, without a level child, or whose level has no
                // attribute are never compared, so a name found only on such loggers ends here as
                // InvalidLoggerName.
                if (!isLoggerFound)
                {
                    throw new LoggingException(msg, LoggingExceptionReason.InvalidLoggerName);
                }
            }
            catch (Exception exception)
            {
                // A LoggingException passes unchanged. Anything else, such as a file that cannot
                // be read, parsed or written, becomes NoAccessRights with the original inside.
                if (exception is LoggingException) throw;
                throw new LoggingException(msg, LoggingExceptionReason.NoAccessRights, exception);
            }
        }

        /// <summary>
        /// Returns a snapshot of the appenders of all repositories, taken under the lock.
        /// </summary>
        private IList<IAppender> GetAllAppenders()
        {
            var appenders = new List<IAppender>();

            lock (LoggingManagerLock)
            {
                foreach (var repository in LogManager.GetAllRepositories())
                {
                    foreach (var appender in repository.GetAppenders())
                    {
                        appenders.Add(appender);
                    }
                }
            }

            return appenders;
        }

        /// <summary>
        /// Opens the file for reading with no sharing. Success, or a missing file or folder, means
        /// free, so a name not yet created can be used. Access denial and other I/O errors,
        /// including a sharing violation from another process, mean locked, and the next numbered
        /// name is tried. Malformed paths throw LoggingException. FileNotFoundException,
        /// DirectoryNotFoundException and PathTooLongException derive from IOException, so their
        /// handlers must stay above the IOException one.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            // An empty path counts as not locked.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            bool isLocked = true;
            Exception unhandledException = null;
            try
            {
                var fileInfo = new FileInfo(filePath);
                using (fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    isLocked = false;
                }
            }
            catch (FileNotFoundException)
            {
                isLocked = false;
            }
            catch (DirectoryNotFoundException)
            {
                isLocked = false;
            }
            catch (SecurityException)
            {
                isLocked = true;
            }
            catch (UnauthorizedAccessException)
            {
                isLocked = true;
            }
            catch (PathTooLongException ex)
            {
                unhandledException = ex;
            }
            catch (ArgumentException ex)
            {
                unhandledException = ex;
            }
            catch (NotSupportedException ex)
            {
                unhandledException = ex;
            }
            catch (IOException)
            {
                isLocked = true;
            }

            if (unhandledException != null)
            {
                throw new LoggingException("Invalid file path " + filePath + ".", unhandledException);
            }

            return isLocked;
        }

        /// <summary>
        /// One lock for all log4net access in this class. Monitor locks are re-entrant, which lets
        /// ConfigureLogging call GetAllAppenders while already holding it.
        /// </summary>
        private static readonly object LoggingManagerLock = new object();
        private static ILoggingConfiguration _instance;

        #endregion
    }
}
