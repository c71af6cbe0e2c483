/*
 * Callback that passes the dirty-flag content string for gridfile changes.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
	public delegate void DirtyFlagHasChangedDelegate(string dirtyFlagContent);
}
