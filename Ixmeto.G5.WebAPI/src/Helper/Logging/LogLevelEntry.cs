/*
 * Turns an HmiLogLevel value into an uppercase level name such as "DEBUG" or "WARN", using only
 * the string constants declared here.
 */
namespace Ixmeto.G5.WebAPI.Helper.Logging
{
    public class LogLevelEntry
    {
        private const string AllString = "ALL";
        private const string DebugString = "DEBUG";
        private const string InfoString = "INFO";
        /// <summary>
        /// The warning level is written as "WARN", not "WARNING", so callers must not build the
        /// name from the enum member's name.
        /// </summary>
        private const string WarningString = "WARN";
        private const string ErrorString = "ERROR";
        private const string FatalString = "FATAL";
        /// <summary>
        /// This one is internal, unlike the others, so other code in the same assembly can use the
        /// "OFF" name directly.
        /// </summary>
        internal const string OffString = "OFF";
        public string ConvertLevelToString(HmiLogLevel.HmiLogLevelValue level)
        {
            // This starting value is always overwritten, because every switch branch, default
            // included, assigns Level.
            string Level = OffString;
            switch (level)
            {
                case HmiLogLevel.HmiLogLevelValue.All:
                    Level = AllString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Debug:
                    Level = DebugString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Info:
                    Level = InfoString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Warning:
                    Level = WarningString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Error:
                    Level = ErrorString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Fatal:
                    Level = FatalString;
                    break;
                case HmiLogLevel.HmiLogLevelValue.Off:
                    Level = OffString;
                    break;
                // Only reached for values outside the seven named members, such as
                // (HmiLogLevelValue)7. These map to "ERROR", not to "OFF".
                default:
                    Level = ErrorString;
                    break;
            }
            return Level;
        }
    }
}
