/*
 * Event-style callback raised with a sender and IndexChangedArgs.
 */
namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
    public delegate void IndexChanged(object sender, IndexChangedArgs args);
}
