using System;
using System.Diagnostics.CodeAnalysis;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    /// Preliminary class for multi-unit functionality. Subject to change.
    /// <para>Represent a class providing getting multi-unit device information.</para>
    /// </summary>
    [Obsolete("Preliminary class. Subject to change.")]
    public sealed class MultiUnitDeviceConfiguration : ApiBase
    {
        private readonly IMultiUnitDeviceConfigurationQuery _multiUnitDeviceConfigurationQuery;

        /// <summary>
        /// Preliminary method for multi-unit functionality. Subject to change.
        /// <para>Gets the actual role of the device.</para>
        /// </summary>
        /// <returns>
        /// The <c>Ixmeto.Common.DeviceControl.Role</c> value.
        /// </returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception" /></exception>
        [Obsolete("Preliminary method. Subject to change.")]
        public Role GetActualRole()
        {
            try
            {
                // Reads the role live on every call; a null query interface fails here and is
                // wrapped.
                return _multiUnitDeviceConfigurationQuery.GetActualRole();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        internal MultiUnitDeviceConfiguration(IMultiUnitDeviceConfigurationQuery multiUnitDeviceConfigurationQuery, ILogging logger, byte callerId) : base(logger)
        {
            _multiUnitDeviceConfigurationQuery = multiUnitDeviceConfigurationQuery;
            // Like the other wrappers, it is connected from the start and replaced after a
            // reconnect.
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
