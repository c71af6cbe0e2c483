/*
 * Supplies the default locations and limits that LoggingMultipleInstancesConfigurator uses when it
 * configures logging. Each property computes its value on every read from assembly locations and
 * the running environment, and returns string.Empty when it cannot. The configurator treats an
 * empty value as a cue to use its own fallback. Exceptions are caught and written to the console
 * instead of being thrown.
 */
using Ixmeto.Common.Utilities;
using System;
using System.IO;
using System.Reflection;

namespace Ixmeto.Common.Logging
{
    public static class LoggingSettings
    {
        /// <summary>
        /// Same file name as the configurators' own defaults.
        /// </summary>
        public const string LoggingConfigFileNameDefault = "log.config";
        public const string LogFileFileNameDefault = "tc5webapi.log";

        /// <summary>
        /// Resolves beside the assembly containing this class, not the caller's. When no file
        /// exists here, InitLoggerConfigurationFile copies one in from the caller's folder. An
        /// assembly with an empty Location, such as one loaded from bytes, gives string.Empty.
        /// </summary>
        public static string LoggingConfigurationFile
        {
            get
            {
                // Settings the default logging config file to the one in the same folder as the assembly.
                try
                {
                    var asmLocation = Assembly.GetAssembly(typeof(LoggingSettings)).Location;
                    if (!string.IsNullOrEmpty(asmLocation))
                    {
                        string directoryName = Path.GetDirectoryName(asmLocation);

                        string loggingConfigFileName = LoggingConfigFileNameDefault;  // Default file name


                        if (!string.IsNullOrEmpty(directoryName))
                        {
                            return Path.Combine(directoryName, loggingConfigFileName);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.ToString());
                }

                return string.Empty;
            }
        }

        #region internal Properites

        /// <summary>
        /// Places the log in a logs folder under the entry assembly's folder. When
        /// EnvironmentHelper reports azure, the parent folder's name goes at the filesystem root
        /// plus ixmeto/logs; for example, an executable in /home/site/wwwroot gives
        /// /site/ixmeto/logs and then the default file name. With no entry assembly the result is
        /// empty. If anything throws, such as a folder with no parent, the path falls back to logs
        /// under the temp folder.
        /// </summary>
        internal static string LogFile
        {
            get
            {
                string defaultDir = string.Empty;
                try
                {
                    Assembly? entry = Assembly.GetEntryAssembly();
                    if (entry != null)
                    {
                        string? executableDir = Path.GetDirectoryName(entry.Location);

                        if (EnvironmentHelper.GetRunningEnvironment() == EnvironmentHelper.RunningEnv.azure)
                        {
                            var parentDirectory = Directory.GetParent(executableDir);
                            if (parentDirectory.Exists)
                            {
                                defaultDir = "/"  + parentDirectory.Name;
                                defaultDir = Path.Combine(defaultDir, "ixmeto/logs");
                            }
                            else
                                defaultDir = Path.GetTempPath();
                        }
                        else
                            defaultDir = Path.Combine(executableDir, "logs");
                        if (!string.IsNullOrEmpty(defaultDir))
                        {
                            return Path.Combine(defaultDir, LogFileFileNameDefault);
                        }
                    }
                }
                catch (Exception exception)
                {
                    try
                    {
                        defaultDir = Path.Combine(Path.GetTempPath(), "logs");
                    }
                    catch (Exception e1)
                    {
                        Console.WriteLine($"InitLogFileName2 caught an exception {e1}");
                    }
                    Console.WriteLine($"InitLogFileName caught an exception {exception}");
                    // continue in the general case;
                }
                if (!string.IsNullOrEmpty(defaultDir))
                {
                    return Path.Combine(defaultDir, LogFileFileNameDefault);
                }
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Returns "10" unless the environment is azure. On azure, or if the environment check
        /// throws, it returns string.Empty, which InitMaximumNumberOfLogInstances turns into its
        /// default of 100.
        /// </summary>
        public static string MaximumNumberOfLogInstances
        {
            get
            {
                try
                {
                    // Special behaviour for azure running
                    if (EnvironmentHelper.GetRunningEnvironment() != EnvironmentHelper.RunningEnv.azure)
                    {
                        return "10";  // Default logging settings overwrite
                    }
                }
                catch (Exception)
                {
                }
                return string.Empty;
            }
        }
    }
}
