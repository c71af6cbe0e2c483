using Ixmeto.G5.Common;
using System;
using System.Security.Cryptography;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// AllFlagsActive equals the OR of the three single flags, 0x1 | 0x2 | 0x4 = 0x7.
    /// </summary>
    [Flags]
    public enum LicensingFlags
    {
        None = 0x00,
        ActivationCodeAvailable = 0x01,
        Elapsed = 0x02,
        Corrupt = 0x04,
        AllFlagsActive = 0x7,
        /// <summary>The licence date is invalid.</summary>
        InvalidDate = 0x08,
        /// <summary>The licence is not available on the device.</summary>
        NotAvailable = 0x10,
        /// <summary>The licence has no time limit.</summary>
        Unlimited = 0x20
    }

    /// <summary>
    /// Outcome codes of the licensing operations.
    /// </summary>
    public enum LicensingResult
    {
        NoFault,
        CodeInvalid,
        CodeElapsed,
        NoMoreLicensePossible,
        ActiveLicense,
        NoActivationCode,
        NoTransferCode,
        DateInvalid,
        NoValidLicense,
        TemporaryLicense,
        Store
    }

    /// <summary>
    /// Raising the user level takes the activation code, a caller-supplied transform and a timeout;
    /// Reset drops back at once.
    /// </summary>
    public interface IUserLevelManagement
    {
        /*
         * Get activation code for the user right change to access the service user mode
         */
        uint GetActivationCode(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set service user mode based on the provided activation code
         */
        bool SetUserLevel(Func<ulong, ulong> encryptionCallback,
            UserLevelType userLevelType, uint accessCode, ushort timeout,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Reset to the original access rights (USER) without any delay
         */
        bool Reset(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the access right that is currently active
         */
        UserLevelType GetActiveUserLevelType(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    } 
}
