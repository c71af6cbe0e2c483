using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using System.Net;

namespace Ixmeto.G5.Api.Factory.System
{
    /// <summary>
    /// Class HmiConfiguration
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ApiBase" />
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Internals.ApiBase" />
    public sealed class HmiConfiguration : ApiBase
    {
        /// <summary>
        /// The system
        /// </summary>
        private readonly ISystem _system;

        /// <summary>
        /// Sets the hmi configuration.
        /// </summary>
        /// <param name="hmiConfigurationData">The hmi configuration data.</param>
        public void SetHmiConfiguration(IHmiConfigurationData hmiConfigurationData)
        {
            // Configuration calls are rejected before the device is reached when not connected.
            ThrowExceptionIfNotInitialized();

            try
            {
                // HmiConfigurationInternal can be null if no device was connected at the last
                // SetConnection. The NullReferenceException is then wrapped as InternalError.
                HmiConfigurationInternal.SetHmiConfiguration(hmiConfigurationData, CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Sets the ipv4 address.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        public void SetIpv4Address(IPAddress ipAddress)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // A null address reaches the device layer unchanged. Any ArgumentException it
                // raises comes back as InvalidArgument.
                HmiConfigurationInternal.SetIpv4Address(ipAddress, CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Sets the subnet mask.
        /// </summary>
        /// <param name="subnetMask">The subnet mask.</param>
        public void SetSubnetMask(IPAddress subnetMask)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                HmiConfigurationInternal.SetSubnetMask(subnetMask, CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Sets the dhcp enabled.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void SetDhcpEnabled(bool enabled)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The caller identifier is sent with the setting, as with the other commands.
                HmiConfigurationInternal.SetDhcpEnabled(enabled, CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Gets or sets the hmi configuration internal.
        /// </summary>
        /// <value>The hmi configuration internal.</value>
        private IHmiConfiguration HmiConfigurationInternal { get; set; }

        /// <summary>
        /// Prevents a default instance of the <see cref="HmiConfiguration"/> class from being created.
        /// </summary>
        private HmiConfiguration() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiConfiguration"/> class.
        /// </summary>
        /// <param name="system">The system.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <exception cref="ArgumentNullException">system</exception>
        internal HmiConfiguration(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The system is checked first because SetConnection below dereferences it.
            _system = system ?? throw new ArgumentNullException(nameof(system));

            // The object counts as connected as soon as it is built.
            SetConnection(true, callerId);
        }
        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            // The device interface is looked up again on each call. If no device is connected, it
            // is null even though Initialized may be true.
            HmiConfigurationInternal = _system.GetConnectedDevice()?.HmiConfiguration;
        }
    }
}
