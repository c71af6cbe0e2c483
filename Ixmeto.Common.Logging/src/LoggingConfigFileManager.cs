/*
 * Keeps an editable snapshot of logger levels and writes it back. ReadCurrentLogLevels fills
 * LogLevelList from the LoggingMultipleInstancesConfigurator singleton, and callers may then
 * change the LoggerValue entries. ApplyCurrentLogLevels pushes each non-empty value to the
 * matching live logger and to the configuration file. Both methods go through the same singleton,
 * so whichever runs first also configures log4net.
 */
using System;
using System.Collections.ObjectModel;

namespace Ixmeto.Common.Logging
{
    public class LoggingConfigFileManager
    {
        public LoggingConfigFileManager()
        {
            LogLevelList = new LoggerList();
        }

        public LoggerList LogLevelList { get; private set; }

        /// <summary>
        /// The list is cleared only after the singleton is obtained, so a configuration failure
        /// leaves the old entries in place. A logger whose level is inherited rather than set makes
        /// GetLogLevel throw, which ends the read with only the earlier loggers listed. Every
        /// failure leaves this method as a plain Exception carrying just the message text.
        /// </summary>
        public void ReadCurrentLogLevels()
        {
            try
            {
                var configuration = LoggingMultipleInstancesConfigurator.Instance;
                if (configuration is ILoggingLevelConfiguration loggingLevelConfiguration)
                {
                    LogLevelList.Clear();

                    foreach (var loggerName in configuration.LoggerNames)
                    {
                        try
                        {
                            string logLevel = loggingLevelConfiguration.GetLogLevel(loggerName);
                            LogLevelList.Add(new LogLevelValue(loggerName, logLevel));
                        }
                        catch (LoggingException exception)
                        {
                            throw new LoggingException(exception.Message);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Returns the first entry whose name matches exactly, case included, or string.Empty when
        /// none does. The empty result tells ApplyCurrentLogLevels to skip that logger.
        /// </summary>
        private string GetLevelForLogger(string loggerName)
        {
            string loggerValue = string.Empty;
            foreach (var item in LogLevelList)
            {
                if (item.LoggerName == loggerName)
                {
                    loggerValue = item.LoggerValue;
                    break;
                }
            }

            return loggerValue;
        }

        /// <summary>
        /// Walks the live logger names, not the list. Entries for loggers that no longer exist are
        /// ignored, and loggers missing from the list keep their level. Each update goes to memory
        /// and to the configuration file. There is no catch, so an exception for one logger stops
        /// the loop, and the earlier loggers stay changed.
        /// </summary>
        public void ApplyCurrentLogLevels()
        {
            var configuration = LoggingMultipleInstancesConfigurator.Instance;
            if (configuration is ILoggingLevelConfiguration loggingLevelConfiguration)
            {
                foreach (var loggerName in configuration.LoggerNames)
                {
                    string loggerLevel = GetLevelForLogger(loggerName);
                    if (!string.IsNullOrEmpty(loggerLevel))
                    {
                        loggingLevelConfiguration.SetLogLevelPersistent(loggerName, loggerLevel);
                    }
                }
            }
        }

        /// <summary>
        /// One row of the snapshot: a logger name and its level name as log4net reports it, such as
        /// DEBUG.
        /// </summary>
        public class LogLevelValue
        {
            public string LoggerName { get; set; }
            public string LoggerValue { get; set; }

            public LogLevelValue(string loggerName, string loggerValue) { LoggerName = loggerName; LoggerValue = loggerValue; }
        };

        /// <summary>
        /// An ObservableCollection, so Clear and each Add in ReadCurrentLogLevels raise change
        /// notifications to any subscriber.
        /// </summary>
        public class LoggerList : ObservableCollection<LogLevelValue>
        {
            public LoggerList()
            {
            }
        }
    }
}
