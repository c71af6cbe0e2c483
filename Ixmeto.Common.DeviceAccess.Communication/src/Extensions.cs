/*
 * Turns a CommResultT code into the detail text that is appended to an error message. ESuccess and
 * each of the listed ETalkResult codes map to their own string from the Literals resources. Any
 * other code falls back to the enum member's name. As a static extension method it is called on
 * the value itself, as in result.ToDetailString(), and it needs no state or prior setup.
 */
using Ixmeto.Common.DeviceAccess.Resources;

namespace Ixmeto.Common.DeviceAccess.Communication
{
    /// <summary>
    /// Contains extension methods for the class <see cref="CommResultT"/>.
    /// </summary>
    public static class Extensions
    {

        /// <summary>
        /// gets the appendix for the Error-String-Factory.
        /// gets a detailed errorMessage, containing the enums name
        /// </summary>
        /// <param name="errorCode">The error code (which is the extended class)</param>
        /// <returns>detailedErrorMessage or empty string</returns>
        public static string ToDetailString(this CommResultT errorCode)
        {
            // The switch expression matches exact enum values, and the discard arm catches
            // everything not listed, so the method always returns text and never throws for an
            // unknown code. For example, ETalkResultChecksum yields Literals.TalkResChecksum,
            // while EGeneralError and ERs232TalkErrRs232, which have no arm, yield "EGeneralError"
            // and "ERs232TalkErrRs232". A numeric value with no enum member gives its digits
            // through Enum.ToString. A new ETalkResult code needs its own arm here, or it will
            // show only its name.
            return errorCode switch
            {
                CommResultT.ESuccess => Literals.None,
                CommResultT.ETalkResultChecksum => Literals.TalkResChecksum,
                CommResultT.ETalkResultUnknowdId => Literals.TalkResUnknownId,
                CommResultT.ETalkResultWrongSize => Literals.TalkResWrongSize,
                CommResultT.ETalkResultUnsupportedId => Literals.TalkResUnsupportedId,
                CommResultT.ETalkResultErrorFlashWrite => Literals.TalkResErrorFlashWrite,
                CommResultT.ETalkResultInvalidAddr => Literals.TalkResInvalidAddr,
                CommResultT.ETalkResultFlashNotReady => Literals.TalkResFlashNotReady,
                CommResultT.ETalkResultFlashNotEmpty => Literals.TalkResFlashNotEmpty,
                CommResultT.ETalkResultAccessDenied => Literals.TalkResAccessDenied,
                CommResultT.ETalkResultDeviceNotStopped => Literals.TalkResDeviceNotStopped,
                CommResultT.ETalkResultErrorModUpdate => Literals.TalkResErrorModUpdate,
                CommResultT.ETalkResultInvalidData => Literals.TalkResInvalidData,
                CommResultT.ETalkResultEepromNotReady => Literals.TalkResEepromNotReady,
                CommResultT.ETalkResultUnsupportedAccess => Literals.TalkResUnsupportedAccess,
                CommResultT.ETalkResultWriteOnlyParameter => Literals.TalkResWriteOnlyParameter,
                CommResultT.ETalkResultReadOnlyParameter => Literals.TalkResReadOnlyParameter,
                CommResultT.ETalkResultParameterNotExist => Literals.TalkResParameterNotExist,
                CommResultT.ETalkResultGeneralParProblem => Literals.TalkResGeneralParProblem,
                CommResultT.ETalkResultSubindexNotExist => Literals.TalkResSubindexNotExist,
                CommResultT.ETalkResultRangeExceeded => Literals.TalkResRangeExceeded,
                CommResultT.ETalkResultValueTooHigh => Literals.TalkResValueTooHigh,
                CommResultT.ETalkResultValueTooLow => Literals.TalkResValueTooLow,
                CommResultT.ETalkResultProgramRunning => Literals.TalkResProgramRunning,
                CommResultT.ETalkResultIbcNotReady => Literals.TalkResIbcNotReady,
                _ => errorCode.ToString()
            };
        }
    }
}
