/*
 * Puts System.IO.File.Copy behind an interface, and the sealed adapter forwards both overloads
 * unchanged.
 */
using System.IO;

namespace Ixmeto.Common.Utilities.Adapters.System.IO
{
    public interface IFile
    {
        void Copy(string sourceFileName, string destFileName);

        void Copy(string sourceFileName, string destFileName, bool overwrite);
    }

    public sealed class FileAdapter : IFile
    {
        public void Copy(string sourceFileName, string destFileName)
        {
            // The global:: prefix is needed because System here would resolve to the enclosing
            // Adapters.System namespace, which has no File type; without overwrite, Copy throws if
            // the destination exists.
            global::System.IO.File.Copy(sourceFileName, destFileName);
        }

        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            global::System.IO.File.Copy(sourceFileName, destFileName, overwrite);
        }
    }
}
