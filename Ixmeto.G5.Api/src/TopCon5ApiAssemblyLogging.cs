/*
 * Holds one shared logger for the assembly. The private constructor gets a logger named by
 * LoggerName from a new LoggingProvider, and Instance always returns the one object built by the
 * nested class.
 */
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api
{
    public sealed class TopCon5ApiAssemblyLogging : IAssemblyLogging
    {
        const string LoggerName = "G5Api";
        TopCon5ApiAssemblyLogging()
        {
            AssemblyLoggerName = LoggerName;
            var loggerProvider = new LoggingProvider();
            AssemblyLogger = loggerProvider.GetLogger(LoggerName);
        }

        public static TopCon5ApiAssemblyLogging Instance
        {
            get { return SingletonCreator.GetInstance; }
        }
        public string AssemblyLoggerName { get; }
        public ILogging AssemblyLogger { get; }

        static class SingletonCreator
        {
            internal static readonly TopCon5ApiAssemblyLogging GetInstance;

            /// <summary>
            /// The runtime runs this static constructor once, on first use of Instance, so the
            /// instance is built lazily and only once even across threads.
            /// </summary>
            static SingletonCreator()
            {
                GetInstance = new TopCon5ApiAssemblyLogging();
            }
        }
    }
}
