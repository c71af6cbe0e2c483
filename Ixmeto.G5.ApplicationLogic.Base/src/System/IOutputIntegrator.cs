/*
 * Declares access to the system-level energy, MPP-energy and charge integrators, which are
 * returned as IIntegratorValue. It also covers their minimum integration thresholds, relative
 * counters, conversion factors and counters, plus a reset, a shadow-register assignment and an
 * energy filter with its cut-off frequency. Every member takes an optional callerId that defaults
 * to 0.
 */
using Ixmeto.Common.DeviceAccess;
using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IOutputIntegrator  {
        IIntegratorValue GetSystemEnergyIntegrator(byte callerId = 0);
        IIntegratorValue GetSystemMppEnergyIntegrator(byte callerId = 0);
        /// <summary>
        /// Threshold types differ by quantity. The energy and MPP-energy thresholds are uint, while
        /// the charge threshold is int, as are both relative counters.
        /// </summary>
        uint GetMinimumEnergyIntegrationThreshold(byte callerId = 0);
        bool SetMinimumEnergyIntegrationThreshold(uint minimumEnergy, byte callerId = 0);
        int GetRelativeEnergyCounter(byte callerId = 0);
        bool AssignShadowRegister(byte callerId = 0);
        bool ResetIntegrators(byte callerId = 0);
        uint GetMinimumEnergyMppIntegrationThreshold(byte callerId = 0);
        bool SetMinimumEnergyMppIntegrationThreshold(uint minimumEnergy, byte callerId = 0);
        IIntegratorValue GetSystemChargeIntegrator(byte callerId = 0);
        int GetMinimumChargeIntegrationThreshold(byte callerId = 0);
        bool SetMinimumChargeIntegrationThreshold(int threshold, byte callerId = 0);
        int GetRelativeChargeCounter(byte callerId = 0);
        /// <summary>
        /// The conversion factors and the absolute counters are float, unlike the integer relative
        /// counters.
        /// </summary>
        float GetEnergyCounterConversionFactor(byte callerId = 0);
        float GetChargeCounterConversionFactor(byte callerId = 0);
        float GetChargeCounter(byte callerId = 0);
        float GetEnergyCounter(byte callerId = 0);
        /// <summary>
        /// The energy filter uses the same Enable, Disable and IsEnabled triplet as the boolean
        /// settings in the other interfaces here.
        /// </summary>
        bool EnableEnergyFilter(byte callerId = 0);
        bool DisableEnergyFilter(byte callerId = 0);
        bool IsEnergyFilterEnabled(byte callerId = 0);
        float GetEnergyFilterCutOffFrequency(byte callerId = 0);
        bool SetEnergyFilterCutOffFrequency(float frequency, byte callerId = 0);
    }
}
