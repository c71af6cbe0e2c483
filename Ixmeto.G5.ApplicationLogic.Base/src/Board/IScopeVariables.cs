/*
 * Counts and lists scope variable descriptions. The full listing takes a CancellationToken, and a
 * single description is fetched by its id.
 */
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeVariables
    {
        uint GetNumberOfScopeVariables(byte callerId = 0);


        IList<IScopeVariableDescription> GetScopeVariables(CancellationToken cancellationToken, byte callerId = 0);


        IScopeVariableDescription GetScopeVariable(uint scopeVariableId, byte callerId = 0);
    }
}
