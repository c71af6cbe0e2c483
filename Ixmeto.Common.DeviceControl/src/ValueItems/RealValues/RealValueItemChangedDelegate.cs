/*
 * Callback raised with the request data when a real value item changes.
 */
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    public delegate void RealValueItemChangedDelegate(IRequestData requestData);
}
