using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Contract for the solar array simulation of a system. Every member takes an optional callerId
    /// that defaults to 0. Setters return a success flag rather than throwing. Irradiance and
    /// temperature each have a target reference, a ramp time to reach it, and an actual value that
    /// follows the ramp. The lookup tables hold three floats per entry, and tables should only be
    /// set once IsSimulationReady reports true. The maximum power point getters report voltage,
    /// current and power as three separate reads, so they can come from different moments while a
    /// ramp is running.
    /// </summary>
    public interface ISolarArraySimulation
    {
        #region GetMethods

        /// <summary>
        /// Returns the irradiance reference for the simulation.
        /// </summary>
        float GetIrradianceReference(byte callerId = 0);

        /// <summary>
        /// Sets the irradiance reference for the simulation.
        /// </summary>
        bool SetIrradianceReference(float irradiance, byte callerId = 0);

        /// <summary>
        /// Returns the irradiance ramp time reference for the simulation.
        /// </summary>
        float GetIrradianceRampTimeReference(byte callerId = 0);

        /// <summary>
        ///  Sets the irradiance ramp time reference for the simulation.
        /// </summary>
        bool SetIrradianceRampTimeReference(float irradiance, byte callerId = 0);

        /// <summary>
        /// Returns the temperature reference for the simulation.
        /// </summary>
        float GetTemperatureReference(byte callerId = 0);

        /// <summary>
        /// Sets the temperature reference for the simulation.
        /// </summary>
        bool SetTemperatureReference(float temperature, byte callerId = 0);

        /// <summary>
        /// Returns the temperature ramp time reference for the simulation.
        /// </summary>
        float GetTemperatureRampTimeReference(byte callerId = 0);

        /// <summary>
        /// Sets the temperature ramp time reference for the simulation.
        /// </summary>
        bool SetTemperatureRampTimeReference(float temperature, byte callerId = 0);

        /// <summary>
        /// Returns the actual irradiance, during or after the ramp.
        /// </summary>
        float GetActualIrradiance(byte callerId = 0);

        /// <summary>
        /// Returns the remaining time to reach the target irradiance.
        /// </summary>
        float GetRemainingIrradianceRampTime(byte callerId = 0);

        /// <summary>
        /// Returns the actual temperature, during or after the ramp.
        /// </summary>
        float GetActualTemperature(byte callerId = 0);

        /// <summary>
        /// Returns the remaining time to reach the target temperature.
        /// </summary>
        float GetRemainingTemperatureRampTime(byte callerId = 0);


        /// <summary>
        /// Returns the voltage value of the maximum power point.
        /// </summary>
        float GetVoltageMaximumPowerPoint(byte callerId = 0);

        /// <summary>
        /// Returns the current value of the maximum power point.
        /// </summary>
        float GetCurrentMaximumPowerPoint(byte callerId = 0);

        /// <summary>
        /// Returns the power value of the maximum power point.
        /// </summary>
        float GetPowerMaximumPowerPoint(byte callerId = 0);

        /// <summary>
        /// Returns if the simulation has a loaded simulation curve.
        /// </summary>
        bool IsSimulationCurveLoaded(byte callerId = 0);

        /// <summary>
        /// Activate or deactivated the selected simulation curve.
        /// </summary>
        bool SetLookupTableStatus(bool valid, byte callerId = 0);

        /// <summary>
        /// Returns the status of the simulation curve.
        /// </summary>
        bool GetLookupTableStatus(byte callerId = 0);

        /// <summary>
        /// Returns if the irradiance simulation is ready to set the lookup table.
        /// </summary>
        bool IsSimulationReady(byte callerId = 0);

        /// <summary>
        /// Returns the irradiance lookup table.
        /// </summary>
        IList<Tuple<float, float, float>> GetIrradianceLookupTable(byte callerId = 0);

        /// <summary>
        /// Set the irradiance simulation lookup table.
        /// </summary>
        bool SetIrradianceLookupTable(IList<Tuple<float, float, float>> lookupTable, byte callerId = 0);

        /// <summary>
        /// Returns the temperature lookup table.
        /// </summary>
        IList<Tuple<float, float, float>> GetTemperatureLookupTable(byte callerId = 0);

        /// <summary>
        /// Set the temperature simulation lookup table.
        /// </summary>
        bool SetTemperatureLookupTable(IList<Tuple<float, float, float>> lookupTable, byte callerId = 0);

        /// <summary>
        /// Get active ramps.
        /// </summary>
        SolarArraySimulationRamp GetActiveRamps(byte callerId = 0);

        #endregion
    }
}
