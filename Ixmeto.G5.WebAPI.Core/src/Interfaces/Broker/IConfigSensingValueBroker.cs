using Ixmeto.G5.WebAPI.Core.Models;

namespace Ixmeto.G5.WebAPI.Core.Interfaces.Broker {
    /// <summary>
    /// Provides streaming of sensining models and maximual voltage compensation.
    /// </summary>
    public interface IConfigSensingValueBroker: IValueProvider {
   
        /// <summary>
        /// Gets the current state for sense voltage activation or deactivation
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetVoltageSenseActive();
        /// <summary>
        /// Sets the flag for activating or deactivating sense voltage.
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetVoltageSenseActive(bool enable);

        /// <summary>
        /// Gets the maximum voltage compensation value in volts
        /// </summary>
        /// <returns></returns>
        (bool ok, float maxvalue) GetMaximumVoltageCompensation();
        /// <summary>
        /// Sets the maximum voltage compensation value in volts
        /// </summary>
        /// <param name="adjustValue"></param>
        /// <returns></returns>
        bool SetMaximumVoltageCompensation(float adjustValue);

        /// <summary>
        /// Gets the current state for drop voltage monitoring
        /// </summary>
        /// <returns></returns>
        (bool ok, bool enable) GetSensingObservationActive();
        /// <summary>
        /// Sets sensing observation to be active or inactive
        /// </summary>
        /// <param name="enable"></param>
        /// <returns></returns>
        bool SetSensingObservationActive(bool enable);

        /// <summary>
        /// Gets the drop voltage max. level in V that sets off the respective error when exceeding 
        /// and the configured delay (GetDropVoltageMaxDelayMs)
        /// </summary>
        /// <returns></returns>
        (bool ok, float maxvalue) GetDropVoltageMaxLevel();
        /// <summary>
        /// Sets the drop voltage max. level in V that sets off the respective error when exceeding 
        /// and the configured delay (GetDropVoltageMaxDelayMs)
        /// </summary>
        /// <returns></returns>
        bool SetDropVoltageMaxLevel(float level);
        
        /// <summary>
        /// Gets the drop voltage max. level delay time in ms.
        /// </summary>
        /// <returns></returns>
        (bool ok, float maxvalue) GetDropVoltageMaxDelayMs();
        /// <summary>
        /// Sets the drop voltage max. level delay time in ms.
        /// </summary>
        /// <returns></returns>
        bool SetDropVoltageMaxDelayMs(float delayMs);


    }
}
