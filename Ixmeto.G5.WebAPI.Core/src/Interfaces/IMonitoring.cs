using Ixmeto.Common.Task;

namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    /// <summary>Periodic check of the device connection and network settings.</summary>
    public interface INetworkMonitoring : IPeriodicTask { }

    /// <summary>Periodic reading of the HMI module's CPU temperature.</summary>
    public interface ICpuTempMonitoring : IPeriodicTask { }

    /// <summary>Network settings of the device (not of the HMI module).</summary>
    public interface ITopConDeviceNetworkManager : INetworkManager { }
}
