/*
 * Loads a Parameterfile from a file-system entry with an out error message, and saves one under an
 * EParameterSaveOption.
 */
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using System.IO;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
    public interface IParameterfileManager
    {
        Parameterfile Load(FileSystemInfo fileInfo, out string errorMessage);

        bool Save(Parameterfile parameterfile, EParameterSaveOption parameterSaveOption);
    }
}
