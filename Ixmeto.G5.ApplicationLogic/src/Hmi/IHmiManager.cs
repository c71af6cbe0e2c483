using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic.Hmi;

/// <summary>
/// Represents the basic API to handle hmi update management.
/// </summary>
public interface IHmiManager
{
    /// <summary>
    /// Sigature that represents how to update the fragen fabrik.
    /// </summary>
    /// <param name="fi">Fileinfo containing path and filename to sent to server.</param>
    /// <returns>Tuple with success (true) and error string (if no success), otherwise default values (false, string.Empty)</returns>
    Task<(bool success, string problemDescription)> PerformTheUpdateAsync(FileInfo fi);

    /// <summary>
    /// Gets the processed amount of data in percent. Ranging from 0 to 100.
    /// </summary>
    /// <returns>The progress of the update.</returns>
    Task<int> GetProgressAsync();

    /// <summary>
    /// Gets or sets the target device ip for the update.
    /// </summary>
    IPAddress? TargetIp { get; set; }
}
