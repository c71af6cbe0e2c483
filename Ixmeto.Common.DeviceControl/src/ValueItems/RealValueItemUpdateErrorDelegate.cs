/*
 * Callback for real value update errors, passing the request data and the CommResultT.
 */
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public delegate void RealValueItemUpdateErrorDelegate(IRequestData requestData, CommResultT result);
}
