using System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Option flag for safety configurations
    /// </summary>
    [Serializable]
    [Flags]
    public enum SafetyConfiguration
    {
        /// <summary>
        /// Empty
        /// </summary>
        None = 0,

        /// <summary>
        /// Interlock check in addition to the external user supplied contact in VoltageZero flag
        /// </summary>
        AdditionalInterlockCheckEnabled = 1,

        /// <summary>
        /// All
        /// </summary>
        All = 1
    }

    /// <summary>
    /// Option flag for the state of safety of the unit
    /// </summary>
    [Serializable]
    [Flags]
    public enum SafetyState
    {
        /// <summary>
        /// Normal operation mode, i.e., no hideable fatal error occured
        /// </summary>
        None = 0,

        /// <summary>
        /// Interlock contact has been closed by user
        /// </summary>
        InterlockClosed = 1,

        /// <summary>
        /// Internal integrated safety relay is installed
        /// </summary>
        IntegratedSafetyRelayInstalled = 2,

        /// <summary>
        /// Internal integrated safety relay is closed
        /// </summary>
        IntegratedSafetyRelayClosed = 4,

        ///<summary>
        /// All
        ///</summary>
        All = 7
    }

    /// <summary>
    /// Residual voltage state information
    /// </summary>
    [Serializable]
    public enum ResidualVoltageState
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Level not exceeded
        /// </summary>
        LevelNotExceeded = 0,

        /// <summary>
        /// Level exceeded
        /// </summary>
        LevelExceeded = 1
    }
}
