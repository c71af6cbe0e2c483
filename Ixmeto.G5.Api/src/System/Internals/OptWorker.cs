/*
 * Answers whether a license option is valid on the connected device by asking the licensing
 * options manager held in M for that option's licensing data. The constructor checks the manager
 * for null and then calls SetConnection, which here only records the caller id and the initialized
 * flag.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class OptWorker : ApiBase
    {
        // ReSharper disable once UnusedMember.Local
        private OptWorker()
        {
        }

        internal OptWorker(
            ILicensingOptionsManager licensingOptionsManager,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            M = licensingOptionsManager ?? throw new ArgumentNullException(nameof(licensingOptionsManager));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        /// <summary>
        /// Set once by the constructor. SetConnection does not touch it, so calling SetConnection
        /// again keeps the same manager.
        /// </summary>
        private ILicensingOptionsManager M { get; set; }

        internal bool IsValid(LicenseOption option)
        {
            // The null-conditional call makes licensingData null when M is null, and the check
            // below then returns false. Otherwise the result is the data's own IsLicenseValid
            // flag.
            LicensingData licensingData = M?.GetLicenseDataFromConnectedDevice(option);
            return (licensingData != null) && licensingData.IsLicenseValid;
        }

    }
}
