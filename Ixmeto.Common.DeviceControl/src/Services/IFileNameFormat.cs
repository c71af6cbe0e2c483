/*
 * Builds a file name string from a FileNameFormatConfiguration.
 */
namespace Ixmeto.Common.DeviceControl.Services
{
    public interface IFileNameFormat
    {
        string Create(FileNameFormatConfiguration fileNameData);
    }
}
