using System;
using System.Collections.Generic;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     Device state class.
    /// </summary>
    public sealed class DeviceState : ApiBase
    {
        private readonly IDeviceState _deviceState;

        /// <summary>
        ///     Gets the actual device state.
        /// </summary>
        /// <returns>
        ///     A <c>G5.Common.G5State</c> value.
        /// </returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public G5State GetState()
        {
            try
            {
                // Each call reads live from the device through the state interface; nothing is
                // cached here.
                return _deviceState.GetState(0);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the device has any errors.
        /// </summary>
        /// <returns><c>true</c> if a device has any errors otherwise, <c>false</c>.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public bool HasErrors()
        {
            try
            {
                return _deviceState.HasErrors(0);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether the device has any warnings.
        /// </summary>
        /// <returns><c>true</c> if a device has any warnings otherwise, <c>false</c>.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public bool HasWarnings()
        {
            try
            {
                return _deviceState.HasWarnings(0);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        ///     Gets all actual errors and warnings from the device.
        /// </summary>
        /// <returns>A list of Incidents.</returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        public IList<Incident> GetIncidents()
        {
            try
            {
                var incidents = new List<Incident>();

                // No cancellation is possible; the call runs until the device answers or throws.
                foreach (var i in _deviceState.GetIncidents(global::System.Threading.CancellationToken.None, 0))
                {
                    // Each raw incident is copied into a public Incident, so callers get a fresh
                    // list each time.
                    incidents.Add(new Incident(i));
                }
                return incidents;
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DeviceState(IDeviceState deviceState, ILogging logger, byte callerId) : base(logger)
        {
            _deviceState = deviceState;
            // Marked connected on creation; DeviceBase discards the instance on disconnect instead
            // of updating it.
            SetConnection(true, callerId);
        }

        /// <summary>
        ///     Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }
    }
}
