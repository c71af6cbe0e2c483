/*
 * Hands out one shared CallerIdFactoryBase registry through GetInstance, so every caller uses the
 * same caller-ID table; the nested class's static constructor creates it once.
 */
using Ch.Ixmeto.Common.Syncronisation;

namespace Ixmeto.Common.DeviceControl
{
    public class CallerIdFactory : CallerIdFactoryBase
    {
        #region singelton creation

        /// <summary>
        /// Private, so GetInstance is the only way to reach an instance.
        /// </summary>
        private CallerIdFactory() { }

        /// <summary>
        /// Gets the Singleton instance.
        /// </summary>
        public static ICallerIdFactory GetInstance() { return (SingletonCreator.Instance); }

        private static class SingletonCreator
        {
            public static readonly ICallerIdFactory Instance;

            static SingletonCreator()
            {
                Instance = new CallerIdFactory();
            }
        }

        #endregion  // singelton creation
    }
}
