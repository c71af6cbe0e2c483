using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// Marker values shared by the value items.
    /// </summary>
    public static class CallerIdSetting
    {
        /// <summary>
        /// "No write attempted": the write result an item starts its update cycle with.
        /// </summary>
        public const int ReturnValue = (int)CommResultT.Undefined;
    }
}
