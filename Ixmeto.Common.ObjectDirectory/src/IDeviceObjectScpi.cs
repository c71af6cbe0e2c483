/*
 * Holds a command string and its list of parameters for an object.
 */
using System.Collections.Generic;

namespace Ixmeto.Common.ObjectDirectory
{
    public interface IDeviceObjectScpi
    {
        string Command { get; set; }
        IList<string> ParameterList { get; set; }

    }
}
