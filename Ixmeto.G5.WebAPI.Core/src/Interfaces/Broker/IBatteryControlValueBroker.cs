using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides (streaming) information for battery control values.
    /// 
    /// Streaming values will be published on change.
    /// </summary>
    public interface IBatteryControlValueBroker : IValueProvider {
        /// <summary>
        /// Gets the current charge counter value.
        /// </summary>
        /// <returns></returns>
        (bool ok, double chargeCounter) GetChargeCounter();

        /// <summary>
        /// Gets the current energy counter value.
        /// </summary>
        /// <returns></returns>
        (bool ok, double energyCounter) GetEnergyCounter();

        /// <summary>
        /// Resets cumulated energy and charge counters to 0.
        /// </summary>
        /// <returns></returns>
        bool ResetEnergyAndChargeCounter();
    }
}
