/*
 * Supplies a lazily created, shared logging holder that pairs a fixed logger name with the logger
 * a new LoggingProvider returns for that name.
 */
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Logging
{
    public sealed class BatControlDomainModelLogging : IAssemblyLogging
    {
        private const string LoggerName = "Ixmeto.G5.ApplicationLogic.Base.System.BatControl";

        private static IAssemblyLogging _instance;

        public string AssemblyLoggerName { get; }
        public ILogging AssemblyLogger { get; }

        private BatControlDomainModelLogging()
        {
            AssemblyLoggerName = LoggerName;
            AssemblyLogger = new LoggingProvider().GetLogger(LoggerName);
        }

        /// <summary>
        /// The first read builds the instance, and later reads return that same stored object.
        /// </summary>
        public static IAssemblyLogging Instance => _instance ?? (_instance = new BatControlDomainModelLogging());
    }
}
