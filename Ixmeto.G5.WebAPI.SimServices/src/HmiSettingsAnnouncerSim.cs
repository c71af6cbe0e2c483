/*
 * Announcer with no state: every call returns true without doing anything.
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.SimServices;

public class HmiSettingsAnnouncerSim : IHmiSettingsAnnouncer
{
    public bool AnnounceAllHmiSettingsToDevice()
    {
        return true;
    }

    public bool AnnounceChangingSettingsToDevice()
    {
        return true;
    }

    public bool IsRunning()
    {
        return true;
    }

    public bool SetApplicationType()
    {
        return true;
    }
}
