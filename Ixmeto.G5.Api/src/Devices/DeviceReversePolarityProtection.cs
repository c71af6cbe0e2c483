using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Api.Internals;

namespace Ixmeto.G5.Api.Devices
{
    /// <summary>
    ///     This class encloses device reverse polarity protection properties.
    /// </summary>
    public class DeviceReversePolarityProtection : ApiBase
    {
        private IDeviceReversePolarityProtection _deviceReversePolarityProtection;

        /// <summary>
        ///     Gets a value indicating whether device is equipped with reverse polarity protection.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if device is equipped with reverse polarity protection,
        /// <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException"/></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException"/></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception"/></exception>
        public bool IsReversePolarityProtectionInstalled()
        {
            // Whether protection is installed is asked without a caller id, while enable state and
            // the setters pass CallerId.
            return InvokeApiSpecific<bool>(() => _deviceReversePolarityProtection.IsReversePolarityProtectionInstalled());
        }
        /// <summary>
        /// Gets a value indicating whether reverse polarity protection is enabled
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if reverse polarity protection is enabled,
        /// <see langword="false" /> otherwise.
        /// </returns>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException"/></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException"/></exception>
        /// <exception cref="UnknownG5Exception"><inheritdoc cref="UnknownG5Exception"/></exception>
        public bool IsReversePolarityProtectionEnabled()
        {
            return InvokeApiSpecific<bool>(() => _deviceReversePolarityProtection.IsReversePolarityProtectionEnabled(CallerId));
        }

        /// <summary>
        /// The wrapper counts as connected from creation; the owning device drops it on disconnect
        /// rather than calling SetConnection(false).
        /// </summary>
        internal DeviceReversePolarityProtection(IDeviceReversePolarityProtection deviceRpp, ILogging logger, byte callerId) : base(logger)
        {
            _deviceReversePolarityProtection = deviceRpp;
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

        /// <summary>
        /// Sets the reverse polarity protection installed.
        /// </summary>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">The request was rejected by slave.</exception>
        public void SetReversePolarityProtectionInstalled()
        {
            // Both setters may be rejected by the device; that rejection comes back as
            // UnknownG5Exception.
            InvokeApiSpecific(() => _deviceReversePolarityProtection.SetReversePolarityProtectionInstalled(CallerId));
        }

        /// <summary>
        /// Sets the reverse polarity protection uninstalled.
        /// </summary>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="ConnectionCanceledException"><inheritdoc cref="ConnectionCanceledException" /></exception>
        /// <exception cref="UnknownG5Exception">The request was rejected by slave.</exception>
        public void SetReversePolarityProtectionUninstalled()
        {
            InvokeApiSpecific(() => _deviceReversePolarityProtection.SetReversePolarityProtectionUninstalled(CallerId));
        }
    }
}
