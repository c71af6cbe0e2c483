/*
 * Offers a static, process-wide entry point to one shared resource instance that starts in en-US.
 * Every call forwards to that instance, so setting CurrentCulture here changes the culture for all
 * later lookups everywhere.
 */
using System.Globalization;
using System.Text;

namespace Ixmeto.G5.Resources
{
    public static class GlobalResources
    {
        private static IApplicationResources GetInstance()
        {
            return SingletonCreator.Instance;
        }
        public static string GetString(string key)
        {
            return GetInstance().GetString(key);
        }

        public static string GetEnglishString(string key)
        {
            return GetInstance().GetEnglishString(key);
        }

        public static CultureInfo CurrentCulture
        {
            get => GetInstance().CurrentCulture;
            set => GetInstance().CurrentCulture = value;
        }

        private static readonly CultureInfo DefaultCulture = new CultureInfo("en-US");

        /// <summary>
        /// The empty static constructor delays creating Instance until SingletonCreator is first
        /// used, and the runtime runs that creation once, even under concurrent first calls.
        /// </summary>
        static class SingletonCreator
        {
            static SingletonCreator()
            {
            }

            public static readonly IApplicationResources Instance = new ApplicationResources(DefaultCulture);
        }
    }
}
