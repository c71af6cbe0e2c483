using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Management of License Options.
    /// </summary>
    public sealed class LicenseManagement : ApiBase
    {
        #region Private API

        private SystemMediator SystemMediator { get; }
        private ILicensingOptionsManager LicenseOptionManager { get; }

        /// <summary>
        /// Kept private so that instances always carry a mediator and an options manager.
        /// </summary>
        private LicenseManagement()
        {
        }

        /// <summary>
        /// Initialize a new license management.
        /// </summary>
        /// <param name="systemMediator">System Mediator.</param>
        /// <param name="licenseOptionManager">Interface to the <see cref="ILicensingOptionsManager"/>.</param>
        /// <param name="logger">A valid logger.</param>
        internal LicenseManagement(SystemMediator systemMediator, ILicensingOptionsManager licenseOptionManager, ILogging logger, byte callerId)
            : base(logger)
        {
            // Both dependencies are required for every public method, so a null argument fails at
            // construction rather than on first use.
            SystemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));
            LicenseOptionManager = licenseOptionManager ?? throw new ArgumentNullException(nameof(licenseOptionManager));

            // A new instance counts as connected at once; the owning system switches it off on
            // disconnect.
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Establish connection with device.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // No state is held beyond the flag and the caller id, because each call goes through
            // the options manager.
            Initialized = connected;
        }

        #endregion Private API

        #region Activation Request

        /// <summary>
        /// Activate license option.
        /// </summary>
        /// <param name="activationCode">A 24-character code.</param>
        /// <exception cref="G5ApiException">Operation Failed.</exception>
        public void ActivateLicenses(string activationCode)
        {
            // None of the methods in this class check Initialized, so they still reach the options
            // manager after a disconnect.
            try
            {
                // The two result codes are filled by the manager but are not passed on; a failure
                // becomes only a generic message.
                int firstResult = 0;
                int secondResult = 0;
                // The connection state is passed in, so the manager decides how to act when no
                // device is attached.
                if (!LicenseOptionManager.ActivateLicenseOnDevice(activationCode, SystemMediator.IsConnected, ref firstResult, ref secondResult))
                {
                    throw new G5ApiException("License activation failed");
                }
            }
            catch (Exception e)
            {
                // Both the false result and any manager exception end up as a logged, wrapped API
                // exception.
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Calculates the activation code which is supposed to be send to IXMETO for a license activation, based on the specified <see cref="LicenseOption"/>.
        /// </summary>
        /// <param name="requestedLicenses">Requested LicenseOption.</param>
        /// <returns>An activation code.</returns>
        /// <exception cref="G5ApiException">Operation Failed.</exception>
        public string GetActivationRequestCode(IList<LicenseOption> requestedLicenses)
        {
            try
            {
                return LicenseOptionManager.GetActivationRequestCodeString(requestedLicenses);
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Calculates the activation code which is supposed to be send to IXMETO for a license activation, based on the specified <see cref="LicenseOption"/>.
        /// </summary>
        /// <param name="requestedLicenses">Requested LicenseOption.</param>
        /// <returns>An activation code.</returns>
        /// <exception cref="G5ApiException">Operation Failed.</exception>
        public string GetActivationRequestCode(LicenseOption[] requestedLicenses)
        {
            try
            {
                // The array is copied to a list so that both overloads share one manager call; a
                // null array throws here and is wrapped.
                return LicenseOptionManager.GetActivationRequestCodeString(requestedLicenses.ToList());
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        /// <summary>
        /// Removes a license option from device.
        /// </summary>
        /// <param name="license">License Option to remove.</param>
        /// <exception cref="G5ApiException">Operation Failed.</exception>
        public void RemoveLicense(LicenseOption license)
        {
            try
            {
                // A false result from the manager is turned into an exception, so callers never
                // see a silent failure.
                if (!LicenseOptionManager.RemoveOption(license))
                {
                    throw new G5ApiException("Remove License failed");
                }
            }
            catch (Exception e)
            {
                throw LogAndWrapException(e);
            }
        }

        #endregion Activation Request
    }
}
