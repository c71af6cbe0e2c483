/*
 * Exposes Path.GetDirectoryName through an interface, and the sealed adapter returns the
 * framework's result unchanged.
 */
using System.IO;

namespace Ixmeto.Common.Utilities.Adapters.System.IO
{
    public interface IPath
    {
        string GetDirectoryName(string path);
    }

    public sealed class PathAdapter : IPath
    {
        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
