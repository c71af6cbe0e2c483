using System.Collections.Generic;



using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>The composition overview interface.</summary>
    public partial interface ICompositionOverview
    {
        /// <summary>Gets the number of components.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ushort GetNumberOfComponents(byte callerId = 0);

        /// <summary>Gets the target ids.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        IList<ITargetId> GetTargetIds(byte callerId = 0);
    }
}
