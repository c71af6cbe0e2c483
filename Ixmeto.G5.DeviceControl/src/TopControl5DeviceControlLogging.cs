/*
 * Supplies one shared logging object for the device control assembly, which holds a logger looked
 * up under a fixed name.
 */
namespace Ixmeto.G5.DeviceControl
{
    using Ixmeto.Common.Logging;
    using System.Runtime.CompilerServices;
    public class TopControl5DeviceControlLogging : IAssemblyLogging
    {
        private const string LoggerName = "Ixmeto.G5.Control.DeviceControl";
        private static IAssemblyLogging _instance = null;
        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private TopControl5DeviceControlLogging()
        {
            AssemblyLoggerName = LoggerName;
            AssemblyLogger = (new LoggingProvider()).GetLogger(LoggerName);
        }
        public static IAssemblyLogging Instance
        {
            get
            {
                // Builds the object on the first read, then returns the same stored one.
                return _instance ?? (_instance = new TopControl5DeviceControlLogging());
            }
        }
        public string AssemblyLoggerName { get; }
        public ILogging AssemblyLogger { get; }
    }
}
