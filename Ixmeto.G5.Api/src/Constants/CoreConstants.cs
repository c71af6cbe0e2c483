namespace Ixmeto.G5.Api.Constants
{
    /// <summary>
    /// Names shared by the G5 API and its hosts.
    /// </summary>
    public static class CoreConstants
    {
        /// <summary>
        /// Module name of the Web API's log (its file is &lt;name&gt;.log).
        /// </summary>
        public const string WebAPILogModuleName = "WebApi";
    }
}
