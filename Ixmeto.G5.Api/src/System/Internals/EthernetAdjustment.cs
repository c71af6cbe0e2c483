using System;
using System.Net;
using System.Net.NetworkInformation;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System.Internals
{
    /// <summary>
    /// Thin wrapper over the system's Ethernet settings. Every member forwards the call with this
    /// instance's CallerId and routes any exception through LogAndWrapException, so callers never
    /// see the raw exception from the settings layer.
    /// </summary>
    internal sealed class EthernetAdjustment : ApiBase
    {
        private readonly ISystem _system;

        private EthernetAdjustment() { }

        internal EthernetAdjustment(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // This must be assigned before SetConnection runs, because SetConnection reads
            // _system.EthernetSettings.
            _system = system ?? throw new ArgumentNullException(nameof(system));
            // A newly built instance counts as connected and already holds a settings reference,
            // so the getters work without a separate connect call.
            SetConnection(true, callerId);
        }

        protected override internal void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            // The settings reference is read again on every SetConnection, even when
            // disconnecting, so a reconnect picks up whatever object the system exposes at that
            // time.
            EthernetSettings = _system.EthernetSettings;
        }

        /// <summary>
        /// This holds the reference taken at the last SetConnection, not a live lookup on _system.
        /// </summary>
        private IEthernetSettings EthernetSettings { get; set; }

        /// <summary>
        /// Get Mac Address from the device.
        /// </summary>
        /// <returns>Mac Address</returns>
        internal string GetMacAddress()
        {
            try
            {
                var macAdress = EthernetSettings.GetMacAddress(CallerId);
                // If the device reports no MAC address, callers get an empty string rather than
                // null.
                return macAdress?.ToString('-') ?? string.Empty;
            }
            catch (Exception ex)
            {
                // LogAndWrapException returns the exception and this method throws it. That keeps
                // the method from finishing without a value, and the original exception is still
                // handed over for logging.
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get Device Name from the device.
        /// </summary>
        /// <returns>Device Name</returns>
        internal string GetDeviceName()
        {
            try
            {
                return EthernetSettings.GetDeviceName(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get DHCP state from the device.
        /// </summary>
        /// <returns>State of the DHCP</returns>
        internal bool IsDhcpEnabled()
        {
            try
            {
                return EthernetSettings.IsDhcpEnabled(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get current IP Address from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetIpAddress()
        {
            try
            {
                return EthernetSettings.GetIpAddress(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get static IP Address from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetStaticIpAddress()
        {
            try
            {
                return EthernetSettings.GetStaticIpAddress(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Set static IP address.
        /// </summary>
        /// <returns>Bool</returns>
        internal bool SetStaticIpAddress(IPAddress address)
        {
            try
            {
                // The bool result comes straight from the settings layer; no check or change is
                // made here.
                return EthernetSettings.SetStaticIpAddress(address, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get static IP Subnet Mask from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetStaticSubnetMask()
        {
            try
            {
                return EthernetSettings.GetStaticSubnetMask(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Set static IP subnet mask.
        /// </summary>
        /// <returns>Bool</returns>
        internal bool SetStaticSubnetMask(IPAddress value)
        {
            try
            {
                return EthernetSettings.SetStaticSubnetMask(value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get static gateway from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetStaticGateway()
        {
            try
            {
                return EthernetSettings.GetStaticGateway(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Set static gateway.
        /// </summary>
        /// <returns>Bool</returns>
        internal bool SetStaticGateway(IPAddress value)
        {
            try
            {
                return EthernetSettings.SetStaticGateway(value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get current IP subnet mask from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetSubnetMask()
        {
            try
            {
                return EthernetSettings.GetSubnetMask(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get current gateway from the device.
        /// </summary>
        /// <returns>IPAddress</returns>
        internal IPAddress GetGateway()
        {
            try
            {
                return EthernetSettings.GetGateway(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get IP v6 Address.
        /// </summary>
        /// <returns>IP v6 Address</returns>
        internal IPAddress GetIpV6Address()
        {
            try
            {
                return EthernetSettings.GetIpV6Address(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }

        }

        /// <summary>
        /// Delivers the MediaState of the port
        /// </summary>
        /// <param name="physicalPortNumber">The required physical port. Zero based.</param>
        /// <returns>The MediaState</returns>
        internal MediaState GetMediaState(ushort physicalPortNumber)
        {
            try
            {
                // The port number is passed on unchanged and stays zero based, with no range check
                // in this class.
                return EthernetSettings.GetMediaState(physicalPortNumber, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Delivers the ConnectionSpeed of the port
        /// </summary>
        /// <param name="physicalPortNumber">The required physical port. Zero based.</param>
        /// <returns>The Connection Speed</returns>
        internal ConnectionSpeed GetConnectionSpeed(ushort physicalPortNumber)
        {
            try
            {
                return EthernetSettings.GetConnectionSpeed(physicalPortNumber, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Delivered the DuplexMode of the port
        /// </summary>
        /// <param name="physicalPortNumber">The required physical port. Zero based.</param>
        /// <returns>The Dublex Mode</returns>
        internal DuplexMode GetDuplexMode(ushort physicalPortNumber)
        {
            try
            {
                return EthernetSettings.GetDuplexMode(physicalPortNumber, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Enable DHCP.
        /// </summary>
        internal bool EnableDhcp()
        {
            try
            {
                return EthernetSettings.EnableDhcp(CallerId);
            }
            catch(Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Disable DHCP.
        /// </summary>
        internal bool DisableDhcp()
        {
            try
            {
                return EthernetSettings.DisableDhcp(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// This forwards to the settings layer like the other members and gives no meaning to the
        /// returned bool of its own.
        /// </summary>
        internal bool ChangeSettings()
        {
            try
            {
                return EthernetSettings.ChangeSettings(CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}
