/*
 * Switches the system's reverse polarity protection on and off, and reports whether it is enabled
 * and its installation status. Each call is forwarded with CallerId to the protection interface
 * taken from the system. The class is not sealed, but SetConnection reads from the stored system,
 * so a subclass also depends on the constructor assigning it first.
 */
#region Usings

using System;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

// ReSharper disable InconsistentNaming

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals
{
    internal class SystemReversePolarityProtectionWorker : ApiBase
    {
        private readonly ISystem _system;

        // ReSharper disable once UnusedMember.Local
        private SystemReversePolarityProtectionWorker()
        {
        }

        /// <summary>
        /// The constructor calls SetConnection, so the protection interface, caller id and
        /// initialised flag are set once construction completes.
        /// </summary>
        internal SystemReversePolarityProtectionWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            // Assigned before SetConnection because SetConnection reads the protection interface
            // from it.
            _system = system ?? throw new ArgumentNullException(nameof(system));
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            SystemReversePolarityProtection = _system.SystemReversePolarityProtection;
        }

        /// <summary>
        /// Replaced on each SetConnection call and used by every method below without a null check.
        /// </summary>
        private ISystemReversePolarityProtection SystemReversePolarityProtection { get; set; }

        internal bool EnableReversePolarityProtection()
        {
            return SystemReversePolarityProtection.EnableReversePolarityProtection(CallerId);
        }

        internal bool DisableReversePolarityProtection()
        {
            return SystemReversePolarityProtection.DisableReversePolarityProtection(CallerId);
        }

        internal bool IsReversePolarityProtectionEnabled()
        {
            return SystemReversePolarityProtection.IsReversePolarityProtectionEnabled(CallerId);
        }

        /// <summary>
        /// The public name adds ReversePolarity while the interface method is
        /// GetInstallationStatus. The status is returned unchanged.
        /// </summary>
        internal ReversePolarityInstallationStatus GetReversePolarityInstallationStatus()
        {
            return SystemReversePolarityProtection.GetInstallationStatus(CallerId);
        }
    }
}
