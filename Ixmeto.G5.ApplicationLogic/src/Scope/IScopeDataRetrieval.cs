using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.Models.Scope.Data;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Scope;

/// <summary>
/// Signature that informs about the progress of a scope data upload.
/// </summary>
/// <param name="totalProgress">The total progress.</param>
public delegate void UploadDataProgressChangedDelegate(double totalProgress);

/// <summary>
/// Represents the retrieval of recorded scope data.
/// </summary>
public interface IScopeDataRetrieval
{
    /// <summary>
    /// Gets the scope channels of the previous upload.
    /// </summary>
    /// <returns>The scope channels.</returns>
    IEnumerable<ScopeChannel> GetScopeChannelsFromPreviousUpload();

    /// <summary>
    /// Uploads the recorded scope data from a board.
    /// </summary>
    /// <param name="board">The converter board.</param>
    /// <param name="timeResolutionInMilliSeconds">The time resolution in milliseconds.</param>
    /// <returns>The uploaded channel data.</returns>
    IEnumerable<ScopeChannelData> UploadFromBoard(IConverterBoard board, float timeResolutionInMilliSeconds);
}
