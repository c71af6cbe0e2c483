namespace Ixmeto.Common.DeviceAccess.Resources
{
    /// <summary>
    /// Texts of the device result codes (Extensions.ToDetailString).
    /// </summary>
    public static class Literals
    {
        /// <summary>
        /// Fixed English texts, not culture-dependent resources; renaming a property breaks every
        /// caller that refers to it by name.
        /// </summary>
        public static string None => "None";
        /// <summary>
        /// Each TalkRes property is the text for one device result code. Changing a text changes
        /// what users see for that code.
        /// </summary>
        public static string TalkResChecksum => "Checksum error";
        public static string TalkResUnknownId => "Unknown talk ID";
        public static string TalkResWrongSize => "Wrong frame size";
        public static string TalkResUnsupportedId => "Unsupported talk ID";
        public static string TalkResErrorFlashWrite => "Flash write error";
        public static string TalkResInvalidAddr => "Invalid address";
        public static string TalkResFlashNotReady => "Flash not ready";
        public static string TalkResFlashNotEmpty => "Flash not empty";
        public static string TalkResAccessDenied => "Access denied";
        public static string TalkResDeviceNotStopped => "Device not stopped";
        public static string TalkResErrorModUpdate => "Module update error";
        public static string TalkResInvalidData => "Invalid data";
        public static string TalkResEepromNotReady => "EEPROM not ready";
        public static string TalkResUnsupportedAccess => "Unsupported access";
        public static string TalkResWriteOnlyParameter => "Write-only parameter";
        public static string TalkResReadOnlyParameter => "Read-only parameter";
        public static string TalkResParameterNotExist => "Parameter does not exist";
        public static string TalkResGeneralParProblem => "General parameter problem";
        public static string TalkResSubindexNotExist => "Subindex does not exist";
        public static string TalkResRangeExceeded => "Range exceeded";
        public static string TalkResValueTooHigh => "Value too high";
        public static string TalkResValueTooLow => "Value too low";
        public static string TalkResProgramRunning => "Program running";
        public static string TalkResIbcNotReady => "IBC not ready";
    }
}
