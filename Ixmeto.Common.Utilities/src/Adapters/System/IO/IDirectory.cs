/*
 * Declares checking, creating, deleting and listing directories with System.IO.Directory's
 * signatures, for use through a replaceable instance.
 */
using System.IO;

namespace Ixmeto.Common.Utilities.Adapters.System.IO
{
    public interface IDirectory
    {
        bool Exists(string path);
        void Delete(string path, bool recursive);
        void Delete(string path);
        DirectoryInfo CreateDirectory(string path);
        string[] GetFiles(string path);
    }
}
