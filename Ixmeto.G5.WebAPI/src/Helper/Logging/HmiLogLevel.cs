/*
 * Lists the log levels that can be picked, as an enum nested in a plain class.
 */
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Helper.Logging
{
    public class HmiLogLevel
    {

        [Description("Different control modes.")]
        public enum HmiLogLevelValue
        {
            [Description("Every level is beeing logged")]
            All,
            [Description("Debug and above is beeing logged")]
            Debug,
            [Description("Info and above is beeing logged")]
            Info,
            [Description("Warning and above is beeing logged")]
            Warning,
            [Description("Errors and Fatal messages beeing logged")]
            Error,
            [Description("Only Fatal error messages beeing logged")]
            Fatal,
            [Description("Nothing is beeing logged")]
            Off
        }
    }
}
