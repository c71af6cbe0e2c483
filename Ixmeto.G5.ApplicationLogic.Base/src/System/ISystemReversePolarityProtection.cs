using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating a system's reverse polarity protection object.
    /// </summary>
    public interface ISystemReversePolarityProtection
    {
        /// <summary>
        /// Enables the reverse polarity protection.
        /// </summary>
        bool EnableReversePolarityProtection(byte callerId = 0);

        /// <summary>
        /// Disables the reverse polarity protection.
        /// </summary>
        bool DisableReversePolarityProtection(byte callerId = 0);

        /// <summary>
        /// Checks if the reverse polarity protection is enabled.
        /// </summary>
        bool IsReversePolarityProtectionEnabled(byte callerId = 0);

        /// <summary>
        /// Gets the mounting status of the reverse polarity protection hardware.
        /// </summary>
        public ReversePolarityInstallationStatus GetInstallationStatus(byte callerId = 0);
    }
}
