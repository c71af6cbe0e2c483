using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// Object debugging is switched the same way on both processors.
    /// </summary>
#if TWIN_DECLARATION // stays out of the build: Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard.ProcessorTest.cs declares IProcessorTest with the same members
    public interface IProcessorTest
    {
        bool EnableObjectDebugging(byte callerId = 0);
        bool DisableObjectDebugging(byte callerId = 0);
        bool IsObjectDebuggingEnabled(byte callerId = 0);
    }
#endif

    public interface IProcessorTestA15 : IProcessorTest
    {
        IList<string> GetDebugOutput(CancellationToken cancellationToken, byte callerId = 0);
    }
    public interface IProcessorTestC66 : IProcessorTest
    {
        /// <summary>
        /// Both timestamps are 64-bit unsigned values.
        /// </summary>
        ulong GetVoltageOffTimeStamp(byte callerId = 0);
        ulong GetVoltageOnTimeStamp(byte callerId = 0);
    }
}
