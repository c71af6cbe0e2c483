/*
 * Formats error text from an exception or a CommResultT, optionally with a value string.
 */
using System;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public interface IDeviceErrorHelper
    {
        string ErrorMessage(Exception ex, string value = "");

        string ErrorMessage(CommResultT error, string value = "");
    }
}
