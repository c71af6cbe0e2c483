/*
 * Callback that passes the dirty-flag content string for scope configuration changes.
 */
namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    public delegate void DirtyFlagChangedDelegate(string dirtyFlagContent);
}
