using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// AC grid presets
    /// </summary>
    public interface IAcGridPresets<TStandard> where TStandard : struct, Enum
    {
        /// <summary>
        /// Gets the AC grid presets.
        /// </summary>
        /// <param name="cancellationToken">cancellation token</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>the list of presets</returns>
        IList<IAcGridTolerance<TStandard>> GetPresets(CancellationToken cancellationToken, byte callerId = 0);
    }
}
