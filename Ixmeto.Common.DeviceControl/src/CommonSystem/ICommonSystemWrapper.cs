/*
 * Exposes an ICommonSystem through a single read-only property.
 */
namespace Ixmeto.Common.DeviceControl.CommonSystem
{
    public interface ICommonSystemWrapper
    {
        ICommonSystem CommonSystem { get; }
    }
}
