/*
 * Single operation that maps values onto the application settings.
 */
namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Settings
{
    public interface IApplicationSettingsMapper
    {
        void MapToApplicationSettings();
    }
}
