/*
 * Turns a configured module type into a short display label; both HMI variants share one label,
 * and any other type gets a placeholder.
 */
namespace Ixmeto.G5.WebAPI.Core.Helper
{
    /// <summary>
    /// Class with WebApi extensions.
    /// </summary>
    public static class WebApiExtensions
    {
        public static string ToFriendlyString(this HmiWebApiSettings.HmiModuleType type)
        {
            switch (type)
            {
                case HmiWebApiSettings.HmiModuleType.Hmi:
                case HmiWebApiSettings.HmiModuleType.RcuI:
                    return "HMI";

                case HmiWebApiSettings.HmiModuleType.Rcu:
                    return "RCU";

                case HmiWebApiSettings.HmiModuleType.Headless:
                    return "Headless";

                // HardwareLinux, DesktopLinux, EmbeddedLinux and any unnamed integer cast to the
                // enum end up here.
                default:
                    return "N/A";
            }
        }
    }
}
