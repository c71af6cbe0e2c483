using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The system reverse polarity protection.
    /// </summary>
    public sealed class SystemReversePolarityProtection : ApiBase
    {
        #region Constructors

        private SystemReversePolarityProtection()
        {
        }

        /// <summary>
        /// The worker is created before SetConnection, which always calls into it.
        /// </summary>
        internal SystemReversePolarityProtection(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            _workerSystem = system;
            _workerLogger = logger;
            Worker = new SystemReversePolarityProtectionWorker(system, logger, callerId);

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // Unlike the sibling classes, the worker is told about both connect and disconnect,
            // each with the given caller id.
            if (connected && Worker == null) Worker = new SystemReversePolarityProtectionWorker(_workerSystem, _workerLogger, callerId);
            Worker.SetConnection(connected, callerId);

            // After a disconnect the worker is null until the next connect creates a new one, so a
            // second disconnect in a row would throw.
            if (!connected) Worker = null;

            // Initialized is set last, so when connecting the guards open only after the worker is
            // connected.
            Initialized = connected;
        }

        #endregion

        #region Private

        /// <summary>
        /// Gets or sets the worker.
        /// </summary>
        private SystemReversePolarityProtectionWorker Worker { get; set; }

        private readonly ISystem _workerSystem;

        private readonly ILogging _workerLogger;

        #endregion

        #region Public

        /// <summary>
        /// Enables the reverse polarity protection.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsReversePolarityProtectionEnabled"/> was successfully changed.</returns>
        public bool EnableReversePolarityProtection()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.EnableReversePolarityProtection();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Disables the reverse polarity protection.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsReversePolarityProtectionEnabled"/> was successfully changed.</returns>
        public bool DisableReversePolarityProtection()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.DisableReversePolarityProtection();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the reverse polarity protection is enabled.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the reverse polarity protection is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool IsReversePolarityProtectionEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsReversePolarityProtectionEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the reverse polarity protection is installed.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the reverse polarity protection is installed, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool IsReversePolarityProtectionInstalled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Any installation status other than Installed, including an unknown one, gives
                // false.
                return Worker.GetReversePolarityInstallationStatus() == ReversePolarityInstallationStatus.Installed;
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion
    }
}
