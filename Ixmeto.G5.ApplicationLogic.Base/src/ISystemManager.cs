/*
 * Yields the ISystem for a given ITopConIo and ApplicationType.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base
{
    using Ixmeto.G5.ApplicationLogic.Base.System;
    using Ixmeto.G5.DeviceControl;

    public interface ISystemManager
    {
        ISystem GetSystem(ITopConIo topConIo, ApplicationType applicationType);

    }
}
