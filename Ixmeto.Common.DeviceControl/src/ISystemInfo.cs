using Ixmeto.Common.DeviceControl.CommonSystem;
using System.Threading;

namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Builds text descriptions of a common system; only the detailed form takes a cancellation
    /// token.
    /// </summary>
    public interface ISystemInfo
    {
        /// <summary>
        /// Returns a String providing system information
        /// </summary>
        /// <returns></returns>
        string GetInformationString(ICommonSystem system);

        /// <summary>
        /// Returns a String providing detailed system information
        /// </summary>
        /// <returns></returns>
        string GetDetailedInformationString(ICommonSystem system, CancellationToken cancellationToken);        
    }
}
