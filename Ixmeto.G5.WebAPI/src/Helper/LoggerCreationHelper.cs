using Ixmeto.Common.Logging;
using Ixmeto.Common.Logging.Core;
using Ixmeto.G5.Api.Constants;
using Ixmeto.G5.WebAPI.Helper.Logging;
using Ixmeto.G5.WebAPI.LinuxArmHelper.Files;

namespace Ixmeto.G5.WebAPI.Helper
{
    /// <summary>
    /// Provides a method to create a logger
    /// </summary>
    internal class LoggerCreationHelper
    {
        /// <summary>
        /// Creates a logger manager and appends a new logger to it, depending on the OS and parameters
        /// </summary>
        public static ILogger DetermineLogger(LogLevel systemLogLevel)
        {
            // Exactly one branch below assigns logManager, so it is always set before the return.
            LogMgr logManager;
            if (LinuxArmSpecificFilePaths.IsLinuxArmOs)
            {
                // On Linux ARM the file logger is used only when the file systems check as valid;
                // otherwise console output is used so logging cannot block the web API.
                if (FileSystemUnitsValid.IsFileSystemValid())
                {
                    //Real G5 environment
                    logManager = new LogMgr
                    {
                        new FileLogger(CoreConstants.WebAPILogModuleName, systemLogLevel, LinuxArmSpecificFilePaths.LogSubFolder)
                    };
                }
                else
                {
                    //Embedded Linux, but no Filesystems correctly set up - it is probably the G5.Tester Docker Container
                    //=> log to console instead to not lock up webapi
                    logManager = new LogMgr
                    {
                        new ConsoleLogger("WebApi", systemLogLevel)
                    };
                }

            }
            else
            {
                //Windows on embedded target
                if (EmbeddedWindowsBasedValidation.IsWindowsEmbeddedTarget())
                {
                    // On an embedded Windows target both console and file loggers are attached, so
                    // each message goes to the console and to files under C:\Log.
                    logManager = new LogMgr
                    {
                        new ConsoleLogger($"WebApiController_LM", systemLogLevel),
                        new FileLogger(CoreConstants.WebAPILogModuleName, systemLogLevel, "C:\\Log")
                    };
                }
                else
                {
                    //Operating System is not embedded Linux or Windows, so we can't decide where to write files
                    logManager = new LogMgr
                    {
                        new ConsoleLogger($"WebApiController_LM", systemLogLevel)
                    };
                }
            }
            // The LogMgr itself is returned as the ILogger, so callers log through every logger
            // added to it above.
            return logManager;

        }
    }
}
