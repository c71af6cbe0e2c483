/*
 * A periodic task that also reports whether announcing is active.
 */
using Ixmeto.Common.Task;

namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IPeriodicSettingsAnnouncer:IPeriodicTask
    {
        bool AnnouncingActive { get; }
    }
}
