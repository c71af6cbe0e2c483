using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public enum TimeStampFormat
    {
        DateAndTime,
        UnixEpoch
    }
    /// <summary>
    /// Each value is the decimal exponent of its unit: 0 for seconds, 3 for 10^-3 s and 6 for 10^-6
    /// s.
    /// </summary>
    public enum TimeStampPrecision
    {
        Seconds = 0,
        MilliSeconds = 3,
        MicroSeconds = 6
    }
#if TWIN_DECLARATION // stays out of the build: Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard.DebugOutput.cs declares IDebugOutput with the same members
    public interface IDebugOutput
    {
        bool EnableConsoleOutput(byte callerId = 0);
        bool DisableConsoleOutput(byte callerId = 0);
        bool IsConsoleOutputEnabled(byte callerId = 0);
        TimeStampFormat GetTimeStampFormat(byte callerId = 0);
        bool SetTimeStampFormat(TimeStampFormat timeStampFormat, byte callerId = 0);
        TimeStampPrecision GetTimeStampPrecision(byte callerId = 0);
        bool SetTimeStampPrecision(TimeStampPrecision timeStampPrecision, byte callerId = 0);        
        /// <summary>
        /// This overload takes a line count. The overload below takes none, and both accept a
        /// cancellation token.
        /// </summary>
        IList<string> GetDebugOutput(uint numberOfLines, CancellationToken cancellationToken, byte callerId = 0);
        IList<string> GetDebugOutput(CancellationToken cancellationToken, byte callerId = 0);
    }
#endif
}
