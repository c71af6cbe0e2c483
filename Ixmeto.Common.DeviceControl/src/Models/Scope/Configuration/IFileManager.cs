/*
 * Saves scope files, optionally with data. Load takes minimum resolutions per TimeUnitType in
 * milliseconds and reports a sub-board type check through an out flag.
 */
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.Models.Boards;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    public interface IFileManager
    {
        bool Save(string filePath, bool withData = false);
        bool Load(string filePath, Dictionary<TimeUnitType, double> dicMinTimeResolutionInMilliseconds,
            out bool fileSubBoardTypeOk);
    }
}
