/*
 * Declares a builder that exposes a list of object item configurations and a logger.
 */
using System.Collections.Generic;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    public interface IDeviceObjectItemsBuilder
    {
        IList<IDeviceObjectItemsConfiguration> Configurations { get; }
        ILogging Logger { get; }
    }
}
