using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceAccess
{
    /// <summary>
    /// The logger of the device access assemblies (communication and device search).
    /// </summary>
    public sealed class CommonDeviceAccessAssemblyLogging : IAssemblyLogging
    {
        /// <summary>
        /// The same text is both the reported name and the logger lookup key, so the two always
        /// match.
        /// </summary>
        private const string LoggerName = "Ixmeto.Common.DeviceAccess";

        private static IAssemblyLogging _instance;

        private CommonDeviceAccessAssemblyLogging()
        {
            AssemblyLoggerName = LoggerName;
            AssemblyLogger = new LoggingProvider().GetLogger(LoggerName);
        }

        /// <summary>
        /// Created on first use; later calls return that same instance.
        /// </summary>
        public static IAssemblyLogging Instance => _instance ??= new CommonDeviceAccessAssemblyLogging();

        /// <inheritdoc />
        public string AssemblyLoggerName { get; }

        /// <inheritdoc />
        public ILogging AssemblyLogger { get; }
    }
}
