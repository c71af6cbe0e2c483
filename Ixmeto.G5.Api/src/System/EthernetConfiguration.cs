using System;
using System.Net;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// <see cref="EthernetConfiguration"/> mediates access on the LAN Interface settings.
    /// </summary>
    public sealed class EthernetConfiguration : ApiBase
    {

        /// <summary>
        /// Gets the LAN Interface MAC address.
        /// </summary>
        /// <returns>Current value of the MAC address.</returns>
        public string GetMacAddress()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Each getter and setter here forwards to the adjustment object, and any failure
                // comes back wrapped by LogAndWrapException.
                return Adjustment.GetMacAddress();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the device name.
        /// </summary>
        /// <returns>The device name</returns>
        public string GetDeviceName()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetDeviceName();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Determines whether the Dynamic Host Configuration Protocol is enabled.
        /// </summary>
        /// <returns>true if enabled</returns>
        public bool IsDhcpEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.IsDhcpEnabled();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the current IP address.
        /// </summary>
        /// <returns>Current value in the IP address.</returns>
        public IPAddress GetIpAddress()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetIpAddress();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the static IP address.
        /// </summary>
        /// <returns>Current static value in the IP address.</returns>
        public IPAddress GetStaticIpAddress()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetStaticIpAddress();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Sets the static IP address.
        /// </summary>
        /// <param name="address">The new IP V4 address.</param>
        /// <returns>true on success</returns>
        public bool SetStaticIpAddress(IPAddress address)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A false return reports that the address was not applied; a thrown error is a
                // separate case and arrives wrapped.
                return Adjustment.SetStaticIpAddress(address);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the static subnet mask address.
        /// </summary>
        /// <returns>Current static value in the subnet mask.</returns>
        public IPAddress GetStaticSubnetMask()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetStaticSubnetMask();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Sets the static subnet mask address.
        /// </summary>
        /// <param name="value">The subnet mask.</param>
        /// <returns>true on success</returns>
        public bool SetStaticSubnetMask(IPAddress value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.SetStaticSubnetMask(value);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the static gateway address.
        /// </summary>
        /// <returns>Current static value in the gateway address.</returns>
        public IPAddress GetStaticGateway()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetStaticGateway();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Sets the static gateway address.
        /// </summary>
        /// <param name="value">The gateway address.</param>
        /// <returns>true on success</returns>
        public bool SetStaticGateway(IPAddress value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.SetStaticGateway(value);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the subnet mask address.
        /// </summary>
        /// <returns>Current value in the subnet mask address.</returns>
        public IPAddress GetSubnetMask()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetSubnetMask();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the current gateway address.
        /// </summary>
        /// <returns>Current value in the gateway address.</returns>
        public IPAddress GetGateway()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetGateway();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the current IP v6 address.
        /// </summary>
        /// <returns>Current value in the IP v6 address.</returns>
        public IPAddress GetIpV6Address()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetIpV6Address();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the state of the media.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port which is in question.</param>
        /// <returns>The link state. When the cable is connected <see cref="MediaState.Connected"/> otherwise <see cref="MediaState.Disconnected"/>.</returns>
        public MediaState GetMediaState(ushort physicalPortNumber)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The port number goes to the adjustment object as given; its valid range is not
                // checked here.
                return Adjustment.GetMediaState(physicalPortNumber);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the link speed.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port which is in question.</param>
        /// <returns>The link speed.</returns>
        public ConnectionSpeed GetConnectionSpeed(ushort physicalPortNumber)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetConnectionSpeed(physicalPortNumber);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Gets the duplex mode.
        /// </summary>
        /// <param name="physicalPortNumber">The physical port which is in question.</param>
        /// <returns>The duplex mode.</returns>
        public DuplexMode GetDuplexMode(ushort physicalPortNumber)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.GetDuplexMode(physicalPortNumber);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Enables the Dynamic Host Configuration Protocol (DHCP).
        /// </summary>
        /// <returns>true on success</returns>
        public bool EnableDhcp()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Each DHCP change and setter reports success through its bool return value.
                return Adjustment.EnableDhcp();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// Disables the Dynamic Host Configuration Protocol (DHCP).
        /// </summary>
        /// <returns>true on success</returns>
        public bool DisableDhcp()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Adjustment.DisableDhcp();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
        /// <summary>
        /// Changes the settings of the LAN Interface.
        /// </summary>
        /// <returns>true on success</returns>
        public bool ChangeSettings()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Applies the settings to the LAN interface; the setters above only stage values
                // until ChangeSettings is called, going by this method's description.
                return Adjustment.ChangeSettings();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        /// <summary>
        /// The private parameterless constructor keeps callers from building an instance outside
        /// the internal constructor.
        /// </summary>
        private EthernetConfiguration() { }  // forcing factory creation

        private EthernetAdjustment Adjustment { get; set; }

        internal EthernetConfiguration(ISystem system, ILogging logger, byte callerId)
            : base(logger)
        {
            // The adjustment object gets the same caller id, so its calls are attributed to this
            // client.
            Adjustment = new EthernetAdjustment(system, logger, callerId);
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            if (!Initialized)
            {
                // Disconnects the adjustment object before dropping it, so it stops device access
                // as well; after that every method fails the initialization check.
                Adjustment.SetConnection(false, 0);
                Adjustment = null;
            }
        }
    }
}
