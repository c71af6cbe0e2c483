/*
 * Holds one ICommonSystem, either fetched from the SystemManager singleton for the
 * TopConIoManager's TopCon I/O and an application type, or passed in directly, where null throws
 * ArgumentNullException.
 */
using System;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

public class SystemWrapper : ICommonSystemWrapper
{
    public ICommonSystem CommonSystem { get; }

    public SystemWrapper(ApplicationType applicationType)
    {
        CommonSystem = SystemManager.Instance.GetSystem(TopConIoManager.Instance.GetTopConIo(), applicationType);
    }

    public SystemWrapper(ICommonSystem commonSystem)
    {
        CommonSystem = commonSystem ?? throw new ArgumentNullException();
    }
}
