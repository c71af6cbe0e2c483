using System;

namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Each member is a single bit so selections combine with bitwise OR. All equals 0x0007; there
    /// is no zero member for an empty selection.
    /// </summary>
    [Flags]
    [Serializable]
    /// <summary>
    /// Nominates desired incident types
    /// </summary>
    public enum IncidentTypeSelection
    {
        /// <summary>
        /// Device errors. Errors cause a state change into the error state.
        /// </summary>
        Error = 0x0001,

        /// <summary>
        /// Device warnings. Warnings do not cause a state change. They indicate
        /// a critical process or system state, but the device continues in its
        /// current state.
        /// </summary>
        Warning = 0x0002,

        /// <summary>
        /// Device events. Events do not cause a state change. They indicate
        /// noncritical process or system state changes.
        /// </summary>
        Event = 0x0004,

        /// <summary>
        /// Includes all incident types.
        /// </summary>
        All = Error | Warning | Event
    }
}
