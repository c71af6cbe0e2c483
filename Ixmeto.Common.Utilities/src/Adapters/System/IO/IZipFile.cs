/*
 * Puts ZipFile.CreateFromDirectory behind an interface, so archiving a whole directory into a new
 * zip file can be swapped out; the adapter forwards both paths unchanged.
 */
using System.IO.Compression;

namespace Ixmeto.Common.Utilities.Adapters.System.IO
{
    public interface IZipFile
    {
        void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName);
    }

    public class ZipFileAdapter : IZipFile
    {
        public void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName)
        {
            ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName);
        }
    }
}
