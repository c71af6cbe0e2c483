/*
 * Contract for any object that exposes a single ILogging through Logger.
 */
namespace Ixmeto.Common.Logging
{
    public interface ILoggingWrapper
    {
        ILogging Logger { get; }
    }
}
