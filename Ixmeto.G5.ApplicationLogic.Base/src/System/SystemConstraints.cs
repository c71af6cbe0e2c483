/*
 * Reports a system's operating limits. Each getter decides on every call whether to use a value
 * from the connected system (its type plate, function-generator sequence control or block
 * configuration), a fixed online constant, or the offline configuration passed to the constructor.
 * Nothing is cached, so two calls can return different values if the connection or the type plate
 * changes between them. The peak getters pass a max/min pair through GetGreatestAbsoluteValue.
 * GetSystemConstraintsConfiguration collects every getter into one configuration object. The
 * constructor needs a wrapper whose CommonSystem is an ISystem, and an offline configuration.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.Common;
using System;
using Ch.Ixmeto.Common.Annotations;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Gives the system limits. Live type-plate or function-generator values are used when
    /// connected, built-in constants when connected but no limit comes from the device, and the
    /// offline configuration when disconnected.
    /// </summary>
    public class SystemConstraints : ISystemConstraints
    {
        /// <summary>
        /// 10e3f is 10 × 10³, that is 10000, not 1000. Together with the 0.1 minimum, it gives the
        /// system frequency range used while connected.
        /// </summary>
        private const float OnlineMaximalSystemFrequency     = 10e3f;
        private const float OnlineMinimalSystemFrequency     = 0.1f;

        /// <summary>
        /// Uses the same 10000 and 0.1 bounds as the system frequency, here for the AAP input
        /// filter while connected.
        /// </summary>
        private const float OnlineMaximalAapFilterFrequency = 10e3f;
        private const float OnlineMinimalAapFilterFrequency = 0.1f;

        /// <summary>
        /// 65535 is ushort.MaxValue, so while connected the points-per-sweep limit is the largest
        /// value the return type can hold. The lower bound of 2 is the smallest allowed sweep.
        /// </summary>
        private const ushort OnlineSweepMaximalPointsPerSweep   = 65535;
        private const ushort OnlineSweepMinimalPointsPerSweep   = 2;
        private const ushort OnlineSweepMinimalPointsPerDecade    = 1;

        private const float OnlineSweepMaximalSweepTime          = 600;

        /// <summary>
        /// While connected, dwell can be limited by time, at 600 per point, or by period count,
        /// from 1 to 1000 periods per point.
        /// </summary>
        private const float OnlineSweepMaximalDwellTimePerPoint  = 600;
        private const ushort OnlineSweepMinimalDwellPeriodsPerPoint = 1;
        private const ushort OnlineSweepMaximalDwellPeriodsPerPoint = 1000;

        /// <summary>
        /// The block-time limit of 36000 is 60 times the 600 sweep-time limit.
        /// </summary>
        private const float OnlineSweepMaximalBlockTime          = 36000;

        /// <summary>
        /// The smallest sweep time allowed while connected.
        /// </summary>
        private const float OnlineSweepMinimalTime				 = 0.001f;

        /// <summary>
        /// Inside this class the simple name System refers to this property and not to the
        /// framework namespace. Framework types such as Math are therefore reached through the
        /// using directive.
        /// </summary>
        private ISystem System { get; }
        /// <summary>
        /// Set once in the constructor to the application-logic caller id. It is passed to every
        /// type-plate and block-configuration read.
        /// </summary>
        private byte CallerId { get; }

        /// <summary>
        /// Used whenever the system is disconnected. For the type-plate-based limits it is also
        /// used while connected if no type plate is present.
        /// </summary>
        private SystemConstraintsConfiguration OfflineSystemConstraintsConfiguration { get; }
        
        public SystemConstraints(ICommonSystemWrapper commonSystemWrapper, SystemConstraintsConfiguration offlineSystemConstraintsConfiguration)
        {
            // This is checked before CommonSystem is dereferenced, so a null wrapper fails with
            // ArgumentNullException rather than NullReferenceException.
            if (commonSystemWrapper == null) throw new ArgumentNullException(nameof(commonSystemWrapper));
            // The cast throws InvalidCastException if CommonSystem is not an ISystem. The null
            // check covers only a missing system.
            System = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentException($"Property '{nameof(commonSystemWrapper.CommonSystem)}' of argument {nameof(commonSystemWrapper)} should not be null.");
            // A null offline configuration is rejected up front, because every getter may fall
            // back to it.
            OfflineSystemConstraintsConfiguration = offlineSystemConstraintsConfiguration ?? throw new ArgumentNullException(nameof(offlineSystemConstraintsConfiguration));
            
            CallerId = TopCon5IoConstants.ApplicationLogicTopCon5IoCallerId;
        }

        public float GetMaximalSystemVoltagePeakValue()
        {
            // Peak of the two values by magnitude. For example, max 500 and min -600 give 600.
            return GetGreatestAbsoluteValue(GetMaximalSystemVoltage(), GetMinimalSystemVoltage());
        }

        public float GetMaximalSystemVoltage()
        {
            // Falls back to the offline value when the type plate is missing, even while
            // connected.
            return (System.IsConnected && System.SystemTypePlate != null) ?
                System.SystemTypePlate.GetMaximumNominalVoltage(CallerId) : OfflineSystemConstraintsConfiguration.MaximalSystemVoltage;
        }

        public float GetMinimalSystemVoltage() 
        {
            return (System.IsConnected && System.SystemTypePlate != null) ?
                System.SystemTypePlate.GetMinimumNominalVoltage(CallerId) : OfflineSystemConstraintsConfiguration.MinimalSystemVoltage;
        }

        /// <summary>
        /// Works like the voltage peak. For example, a maximum of 20 and a minimum of -25 give 25.
        /// </summary>
        public float GetMaximalSystemCurrentPeakValue() 
        {
            return GetGreatestAbsoluteValue(GetMaximalSystemCurrent(), GetMinimalSystemCurrent());
        } 

        public float GetMaximalSystemCurrent()
        {
            return (System.IsConnected && System.SystemTypePlate != null) ? 
                System.SystemTypePlate.GetMaximumCurrent(Quadrant.Q1, CallerId) : OfflineSystemConstraintsConfiguration.MaximalSystemCurrent;
        }

        public float GetMinimalSystemCurrent()
        {
            // The minimal current comes from quadrant IV of the type plate, the maximal one from
            // quadrant I.
            return (System.IsConnected && System.SystemTypePlate != null) ? 
                System.SystemTypePlate.GetMaximumCurrent(Quadrant.Q4, CallerId) : OfflineSystemConstraintsConfiguration.MinimalSystemCurrent;
        }

        /// <summary>
        /// For example, a power maximum of 3000 and a minimum of -3500 give a peak of 3500.
        /// </summary>
        public float GetMaximalSystemPowerPeakValue()
        {
            return GetGreatestAbsoluteValue(GetMaximalSystemPower(), GetMinimalSystemPower());
        }

        public float GetMaximalSystemPower()
        {
            return (System.IsConnected && System.SystemTypePlate != null) ? 
                System.SystemTypePlate.GetNominalPower(Quadrant.Q1, CallerId) : OfflineSystemConstraintsConfiguration.MaximalSystemPower;
        }     

        public float GetMinimalSystemPower()
        {
            // Quadrant IV power serves as the lower power bound, like the minimal current.
            return (System.IsConnected && System.SystemTypePlate != null) ?
                System.SystemTypePlate.GetNominalPower(Quadrant.Q4, CallerId) : OfflineSystemConstraintsConfiguration.MinimalSystemPower;
        }

        public float GetMaximalSystemFrequency()
        {
            // While connected, the fixed constant is used instead of a device reading.
            return System.IsConnected ? OnlineMaximalSystemFrequency : OfflineSystemConstraintsConfiguration.MaximalSystemFrequency;
        }

        public float GetMinimalSystemFrequency()
        {
            return System.IsConnected ? OnlineMinimalSystemFrequency : OfflineSystemConstraintsConfiguration.MinimalSystemFrequency;
        }

        /// <summary>
        /// Like the system frequency, both AAP filter bounds come from constants while connected
        /// and do not depend on any device reading.
        /// </summary>
        public float GetMaximalAapInputFilterFrequency()
        {
            return System.IsConnected ? OnlineMaximalAapFilterFrequency : OfflineSystemConstraintsConfiguration.MaximalAapInputFilterFrequency;
        }

        public float GetMinimalAapInputFilterFrequency()
        {
            return System.IsConnected ? OnlineMinimalAapFilterFrequency : OfflineSystemConstraintsConfiguration.MinimalAapInputFilterFrequency;
        }

        /// <summary>
        /// Falls back to the offline cycle time when the system is disconnected or has no
        /// function-generator sequence control.
        /// </summary>
        public float GetFuncGenCycleTimeInSeconds()
        {
            return (System.IsConnected && System.FunctionGeneratorSequenceControl != null) ? 
                System.FunctionGeneratorSequenceControl.GetCycleTime(0) : OfflineSystemConstraintsConfiguration.FuncGenCycleTimeInSeconds;
        }

        /// <summary>
        /// Falls back to the offline maximum when the system is disconnected or has no
        /// function-generator block configuration.
        /// </summary>
        public uint GetFuncGenMaximumDatapoints()
        {
            return (System.IsConnected && System.FunctionGeneratorBlockConfiguration != null) ? 
                System.FunctionGeneratorBlockConfiguration.GetMaximumNumberOfPoints(CallerId) : OfflineSystemConstraintsConfiguration.FuncGenMaximumDatapoints;
        }

        /// <summary>
        /// All the sweep getters from here on depend only on the connection state. While connected
        /// they return the class constants, and otherwise the offline configuration.
        /// </summary>
        public ushort GetSweepMaximalPointsPerSweep()
        {
            return System.IsConnected ? OnlineSweepMaximalPointsPerSweep : OfflineSystemConstraintsConfiguration.SweepMaximalPointsPerSweep;
        }

        public ushort GetSweepMinimalPointsPerSweep()
        {
            return System.IsConnected ? OnlineSweepMinimalPointsPerSweep : OfflineSystemConstraintsConfiguration.SweepMinimalPointsPerSweep;
        }

        public ushort GetSweepMinimalPointsPerDecade()
        {
            return System.IsConnected ? OnlineSweepMinimalPointsPerDecade : OfflineSystemConstraintsConfiguration.SweepMinimalPointsPerDecade;
        }

        public float GetSweepMaximalSweepTime()
        {
            return System.IsConnected ? OnlineSweepMaximalSweepTime : OfflineSystemConstraintsConfiguration.SweepMaximalSweepTime;
        }

        public float GetSweepMaximalDwellTimePerPoint()
        {
            return System.IsConnected ? OnlineSweepMaximalDwellTimePerPoint : OfflineSystemConstraintsConfiguration.SweepMaximalDwellTimePerPoint;
        }

        /// <summary>
        /// While connected, this returns 1, the lower end of the 1 to 1000 dwell-period range.
        /// </summary>
        public ushort GetSweepMinimalDwellPeriodsPerPoint()
        {
            return System.IsConnected ? OnlineSweepMinimalDwellPeriodsPerPoint : OfflineSystemConstraintsConfiguration.SweepMinimalDwellPeriodsPerPoint;
        }

        public ushort GetSweepMaximalDwellPeriodsPerPoint()
        {
            return System.IsConnected ? OnlineSweepMaximalDwellPeriodsPerPoint : OfflineSystemConstraintsConfiguration.SweepMaximalDwellPeriodsPerPoint;
        }

        public float GetSweepMaximalBlockTime()
        {
            return System.IsConnected ? OnlineSweepMaximalBlockTime : OfflineSystemConstraintsConfiguration.SweepMaximalBlockTime;
        }

        public float GetSweepMinimalTime()
        {
            return System.IsConnected ? OnlineSweepMinimalTime : OfflineSystemConstraintsConfiguration.SweepMinimalTime;
        }

        /// <summary>
        /// Takes a snapshot of every current limit. Each getter checks the connection on its own,
        /// so a connection change during the call can mix online and offline values.
        /// </summary>
        public SystemConstraintsConfiguration GetSystemConstraintsConfiguration()
        {
            // The arguments are positional. The dwell-period limits are passed before sweep time
            // and dwell time, which is not the order in which the getters are declared, so any
            // change must follow the configuration constructor's parameter order.
            return new SystemConstraintsConfiguration(
                GetMaximalSystemVoltage(),
                GetMinimalSystemVoltage(),
                GetMaximalSystemCurrent(),
                GetMinimalSystemCurrent(),
                GetMaximalSystemPower(),
                GetMinimalSystemPower(),
                GetMaximalSystemFrequency(),
                GetMinimalSystemFrequency(),
                GetMaximalAapInputFilterFrequency(),
                GetMinimalAapInputFilterFrequency(),
                GetFuncGenCycleTimeInSeconds(),
                GetFuncGenMaximumDatapoints(),
                GetSweepMaximalPointsPerSweep(),
                GetSweepMinimalPointsPerSweep(),
                GetSweepMinimalPointsPerDecade(),
                GetSweepMinimalDwellPeriodsPerPoint(),
                GetSweepMaximalDwellPeriodsPerPoint(),
                GetSweepMaximalSweepTime(),
                GetSweepMaximalDwellTimePerPoint(),
                GetSweepMaximalBlockTime(),
                GetSweepMinimalTime());
        }

        /// <summary>
        /// Max throws InvalidOperationException on an empty array. Every call here passes exactly
        /// two values.
        /// </summary>
        private float GetGreatestAbsoluteValue([NotNull]params float[] list)
        {
            // Each value is mapped to its absolute value and the largest is returned, so the
            // result is never negative and the sign of the winning value is lost. For example,
            // [-7, 3] gives 7.
            return list.Max((entry) => Math.Abs(entry));
        }
    }
}
