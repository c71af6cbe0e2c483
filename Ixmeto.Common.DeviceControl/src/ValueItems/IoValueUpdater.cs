using Ixmeto.Common.DeviceControl.ValueItems.Helper;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Class for Automatic update of Items, witch are in use
    /// </summary>
    public class IoValueUpdater : IoValueUpdaterBase
    {
        private static class SingletonCreator
        {
            /// <summary>
            /// The static constructor makes creation lazy and thread-safe through the runtime's
            /// type initialisation, so there is exactly one instance.
            /// </summary>
            internal static readonly IoValueUpdater Inst;

            static SingletonCreator()
            {
                Inst = new IoValueUpdater();
            }
        }

        /// <summary>
        /// Access method for the internal IoValueUpdaterInstance
        /// </summary>
        /// <returns>singleton IoValueUpdater instance is returned</returns>
        public static IoValueUpdater Instance()
        {
            return SingletonCreator.Inst;
        }

        private IoValueUpdater()
        {
            // new connection to the main AutoUpdater-Class
            ValueUpdaterHelper.IoValueUpdater = this;
        }
    }
}
