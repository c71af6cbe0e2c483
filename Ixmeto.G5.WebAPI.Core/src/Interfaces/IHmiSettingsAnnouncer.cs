/*
 * Declares three announcement operations, each of which reports success as a bool.
 */
namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IHmiSettingsAnnouncer
    {
        bool AnnounceAllHmiSettingsToDevice();
        bool AnnounceChangingSettingsToDevice();
        bool SetApplicationType();
    }
}
