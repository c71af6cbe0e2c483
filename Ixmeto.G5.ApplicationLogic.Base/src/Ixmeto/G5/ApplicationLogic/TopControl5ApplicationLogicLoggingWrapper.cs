/*
 * Supplies the assembly logger from the TopControl5ApplicationLogicLogging singleton, read once
 * when the wrapper is constructed.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic
{
    public class TopControl5ApplicationLogicLoggingWrapper : ILoggingWrapper
    { 
        public ILogging Logger { get; } 

        public TopControl5ApplicationLogicLoggingWrapper()
        {
            Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;
        }  
    }
}
