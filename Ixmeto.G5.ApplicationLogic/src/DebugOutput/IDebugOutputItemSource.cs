using System.Text;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.DebugOutput
{
    /// <summary>
    /// Provides all debug output log items in a sequence.
    /// </summary>
    public interface IDebugOutputItemSource
    {
        /// <summary>
        /// Get debug output log items synchronously from connected board.
        /// </summary>
        /// <param name="cancellationToken">Cancellation possibility.</param>
        /// <returns>StringBuilder containing debug output log items of the passed controller board.</returns>
        StringBuilder GetDebugOutputLogFromConnectedBoard(CancellationToken cancellationToken);
    }
}
