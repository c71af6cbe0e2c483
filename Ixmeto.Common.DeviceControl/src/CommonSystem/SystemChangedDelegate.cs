/*
 * Callback signature that hands listeners the ICommonSystem that changed.
 */
namespace Ixmeto.Common.DeviceControl.CommonSystem
{
    public delegate void SystemChangedDelegate(ICommonSystem system);
}
