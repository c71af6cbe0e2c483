/*
 * Supplies one lazily created logging object for the assembly, pairing a fixed logger name with
 * the logger that LoggingProvider returns for that name.
 */
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl
{
    internal sealed class CommonDeviceControlAssemblyLogging : IAssemblyLogging
    {
        private const string LoggerName = "Ixmeto.Common.DeviceControl";

        private static IAssemblyLogging _instance;

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private CommonDeviceControlAssemblyLogging()
        {
            AssemblyLoggerName = LoggerName;
            AssemblyLogger = new LoggingProvider().GetLogger(LoggerName);
        }

        /// <summary>
        /// The first read builds the instance; later reads return that same stored object.
        /// </summary>
        public static IAssemblyLogging Instance => _instance ??= new CommonDeviceControlAssemblyLogging();

        /// <inheritdoc />
        public string AssemblyLoggerName { get; }

        /// <inheritdoc />
        public ILogging AssemblyLogger { get; }
    }
}
