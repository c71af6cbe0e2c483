/*
 * Contracts for objects that expose a shared ILogging, one of them alongside a logger name.
 */
namespace Ixmeto.Common.Logging
{
    public interface IAppLoggingWrapper
    {
        ILogging Logger { get; }
    }

    public interface IAssemblyLogging
    {
        string AssemblyLoggerName
        {
            get;
        }
        ILogging AssemblyLogger
        {
            get;
        }
    }
}
