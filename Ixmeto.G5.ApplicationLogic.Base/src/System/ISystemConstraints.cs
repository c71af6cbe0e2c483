//! The G5 system application logic namespace containing G5 specific components
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// System configuration constraints interface
    /// </summary>
    public interface ISystemConstraints
    {
        /// <summary>
        /// Gets the maximal system voltage.
        /// </summary>
        /// <returns>The maximal system voltage</returns> 
        float GetMaximalSystemVoltage();

        /// <summary>
        /// Gets the minimal system voltage.
        /// </summary>
        /// <returns>The minimal system voltage</returns> 
        float GetMinimalSystemVoltage();

        /// <summary>
        /// Gets the maximal system voltage peak value.
        /// </summary>
        /// <returns>The maximal system voltage peak value</returns> 
        float GetMaximalSystemVoltagePeakValue();

        /// <summary>
        /// Gets the maximal system current.
        /// </summary>
        /// <returns>The maximal system current</returns> 
        float GetMaximalSystemCurrent();

        /// <summary>
        /// Gets the maximal system current peak value.
        /// </summary>
        /// <returns>The maximal system current peak value</returns> 
        float GetMaximalSystemCurrentPeakValue();

        /// <summary>
        /// Gets the minimal system current.
        /// </summary>
        /// <returns>The minimal system current</returns> 
        float GetMinimalSystemCurrent();

        /// <summary>
        /// Gets the maximal system power.
        /// </summary>
        /// <returns>The maximal system power</returns> 
        float GetMaximalSystemPower();

        /// <summary>
        /// Gets the maximal system power peak value.
        /// </summary>
        /// <returns>The maximal system power peak value</returns> 
        float GetMaximalSystemPowerPeakValue();

        /// <summary>
        /// Gets the minimal system power.
        /// </summary>
        /// <returns>The minimal system power</returns> 
        float GetMinimalSystemPower();

        /// <summary>
        /// Gets the maximal system frequency.
        /// </summary>
        /// <returns>The maximal system frequency</returns> 
        float GetMaximalSystemFrequency();

        /// <summary>
        /// Gets the minimal system frequency.
        /// </summary>
        /// <returns>The minimal system frequency</returns> 
        float GetMinimalSystemFrequency();

        /// <summary>
        /// Gets the maximal AAP input filter frequency.
        /// </summary>
        /// <returns>The maximal AAP input filter frequency</returns> 
        float GetMaximalAapInputFilterFrequency();

        /// <summary>
        /// Gets the minimal AAP input filter frequency.
        /// </summary>
        /// <returns>The minimal AAP input filter frequency</returns> 
        float GetMinimalAapInputFilterFrequency();

        /// <summary>
        /// Gets the function generator's cycle time.
        /// </summary>
        /// <returns>The function generator's cycle time</returns> 
        float GetFuncGenCycleTimeInSeconds();

        /// <summary>
        /// Gets the function generator's maximum datapoints.
        /// </summary>
        /// <returns>The function generator's maximum datapoints</returns> 
        uint GetFuncGenMaximumDatapoints();

        /// <summary>
        /// Gets the sweep's maximal points per sweep.
        /// </summary>
        /// <returns>The sweep's maximal points per sweep</returns> 
        ushort GetSweepMaximalPointsPerSweep();

        /// <summary>
        /// Gets the sweep's minimal points per sweep.
        /// </summary>
        /// <returns>The sweep's minimal points per sweep</returns> 
        ushort GetSweepMinimalPointsPerSweep();

        /// <summary>
        /// Gets the sweep's minimal points per decade.
        /// </summary>
        /// <returns>The sweep's minimal points per decade</returns> 
        ushort GetSweepMinimalPointsPerDecade();

        /// <summary>
        /// Gets the sweep's maximal sweep time.
        /// </summary>
        /// <returns>The sweep's maximal sweep time</returns> 
        float GetSweepMaximalSweepTime();

        /// <summary>
        /// Gets the sweep's maximal dwell time per point.
        /// </summary>
        /// <returns>The sweep's maximal dwell time per point</returns> 
        float GetSweepMaximalDwellTimePerPoint();

        /// <summary>
        /// Gets the sweep's minimal dwell periods per point .
        /// </summary>
        /// <returns>The sweep's  minimal dwell periods per point </returns> 
        ushort GetSweepMinimalDwellPeriodsPerPoint();

        /// <summary>
        /// Gets the sweep's maximal dwell periods per point .
        /// </summary>
        /// <returns>The sweep's maximal dwell periods per point </returns> 
        ushort GetSweepMaximalDwellPeriodsPerPoint();

        /// <summary>
        /// Gets the sweep's maximal block time .
        /// </summary>
        /// <returns>The sweep's maximal block time </returns> 
        float GetSweepMaximalBlockTime();

        /// <summary>
        /// Gets the sweep's minimal time .
        /// </summary>
        /// <returns>The sweep's  minimal time </returns> 
        float GetSweepMinimalTime();

        /// <summary>
        /// Get the system constraints config
        /// </summary>
        /// <returns>System constraint cofiguration struct</returns>
        SystemConstraintsConfiguration GetSystemConstraintsConfiguration();
    }
}
