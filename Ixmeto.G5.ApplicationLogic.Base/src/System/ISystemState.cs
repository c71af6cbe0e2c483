using System.Collections;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system's SystemState IO object
    /// </summary>
    /// <seealso cref="IState" />
    public interface ISystemState : IState
    {
        /// <summary>
        /// Returns the incident mask of all registered devices.
        /// </summary>
        public BitArray GetIncidentMask(byte callerId = 0);

        /// <summary>
        /// Returns true if the device with the given Id has incidents
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="callerId">Invoker ID</param>
        /// <returns><code ref="true">true</code> if the device with the given Id has incidents; otherwise false</returns>
        bool HasDeviceIncident(ushort deviceId, byte callerId = 0);
    }
}
