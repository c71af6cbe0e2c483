using System;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting;
using Ixmeto.G5.Api.Internals;
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Defines the <see cref="FactoryLicenseInformation" />
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ApiBase" />
    /// </summary>
    public sealed class FactoryLicenseInformation : ApiBase
    {
        /// <summary>
        /// Gets all defined licenses.
        /// </summary>
        /// <returns>The IEnumerable of all defined licenses.</returns>
        public IList<string> GetAllDefinedLicenses()
        {
            // The generic overload is used, so an empty list is a valid result and not an error.
            return InvokeApiSpecific<List<string>>(() =>
            {
                // The licensing data is refreshed before it is read, so each call reflects the
                // device's current state.
                LicensingOptionsManager.UpdateLicensingData();
                var allDefinedLicenses = LicensingOptionsManager.GetAllDefinedLicenses; 
                // Only the licenses relevant for all users are returned. The full set is read
                // first and then filtered.
                return new FormatLicensingRelevantForAllUsers(new FormattingHelper()).GetAllDefinedLicensesRelevantForAllUsers(allDefinedLicenses.ToList());
            });
        }

        /// <summary>
        /// Gets the licensing options manager.
        /// </summary>
        /// <value>The licensing options manager.</value>
        private ILicensingOptionsManager LicensingOptionsManager { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FactoryLicenseInformation"/> class.
        /// </summary>
        /// <param name="licensingOptionsManager">The licensing options manager.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <exception cref="ArgumentNullException">licensingOptionsManager</exception>
        internal FactoryLicenseInformation(ILicensingOptionsManager licensingOptionsManager, ILogging logger, byte callerId) : base(logger)
        {
            // Null is rejected here, so later calls can use LicensingOptionsManager without
            // checking.
            LicensingOptionsManager = licensingOptionsManager ?? throw new ArgumentNullException(nameof(licensingOptionsManager));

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
            // There is no device state to rebuild, so connecting only sets the flags.
            Initialized = connected;
        }
    }
}
