/*
 * Gives this assembly one shared logging handle, created on first request, whose logger comes from
 * a LoggingProvider under a fixed name.
 */
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.ApplicationLogic.Base;

public sealed class TopControl5ApplicationLogicLogging : IAssemblyLogging
{
    public string AssemblyLoggerName { get; }
    public ILogging AssemblyLogger { get; }

    private const string LoggerName = "Ixmeto.G5.Control.ApplicationLogic";
    private static IAssemblyLogging _instance;

    private TopControl5ApplicationLogicLogging()
    {
        AssemblyLoggerName = LoggerName;
        AssemblyLogger = new LoggingProvider().GetLogger(LoggerName);
    }

    /// <summary>
    /// Built on first access; later reads return the same stored instance.
    /// </summary>
    public static IAssemblyLogging Instance => _instance ??= new TopControl5ApplicationLogicLogging();
}
