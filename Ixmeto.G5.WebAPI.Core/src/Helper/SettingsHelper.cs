using Microsoft.Extensions.Configuration;

namespace Ixmeto.G5.WebAPI.Core.Helper
{
    /// <summary>
    /// All getters return isSet false and a type default on absent keys or failures, and never
    /// throw to the caller.
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// Gets the boolean settings value for the specified parameter.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="settingName">The key name of the setting to retrieve.</param>
        /// <returns><code>isSet</code>> is true on success, otherwise false.
        /// <code>value</code>> the retrieved setting value.</returns>
        public static (bool isSet, bool value) GetBooleanValueFor(IConfiguration config, string settingName)
        {
            bool isSet = false;
            bool value = false;

            try
            {
                // Only top-level keys match, using exact case-sensitive comparison, so a nested
                // "Section:Key" name is never found here.
                if (config.GetChildren().Any(item => string.Compare(item.Key, settingName, StringComparison.Ordinal) == 0))
                {
                    // Lowered so that "True" or "FALSE" are accepted.
                    string settingValue = config[settingName].ToLower();

                    if (!string.IsNullOrEmpty(settingValue))
                    {
                        // note: always false if no exact match, no conversion to bool is supported
                        if (string.CompareOrdinal(settingValue, "true") == 0)
                        {
                            // Any text other than true or false leaves isSet false, so the caller
                            // treats the key as missing.
                            value = true;
                            isSet = true;
                        }
                        else if (string.CompareOrdinal(settingValue, "false") == 0)
                        {
                            value = false;
                            isSet = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"GetBooleanValueFor caught an exception {ex}");
                isSet = false;
            }

            return (isSet, value);
        }

        /// <summary>
        /// Gets the integer settings value for the specified parameter.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="settingName">The key name of the setting to retrieve.</param>
        /// <returns><code>isSet</code>> is true on success, otherwise false.
        /// <code>value</code>> the retrieved setting value.</returns>
        public static (bool isSet, int value) GetIntegerValueFor(IConfiguration config, string settingName)
        {
            bool isSet = false;
            int value = 0;

            try
            {
                if (config.GetChildren().Any(item => string.Compare(item.Key, settingName, StringComparison.Ordinal) == 0))
                {
                    // int.Parse throws on non-numeric or out-of-range text. That is caught, and
                    // the caller gets isSet false with value 0.
                    value = int.Parse(config[settingName].ToLower());
                    isSet = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"GetIntegerValueFor caught an exception {ex}");
                isSet = false;
            }

            return (isSet, value);
        }

        /// <summary>
        /// Gets the string settings value for the specified parameter.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="settingName">The key name of the setting to retrieve.</param>
        /// <returns><code>isSet</code>> is true on success, otherwise false.
        /// <code>value</code>> the retrieved setting value.</returns>
        public static (bool isSet, string value) GetStringValueFor(IConfiguration config, string settingName)
        {
            bool isSet = false;
            string value = String.Empty;

            try
            {
                if (config.GetChildren().Any(item => string.Compare(item.Key, settingName, StringComparison.Ordinal) == 0))
                {
                    // An empty value still counts as set, so no default replaces it.
                    value = config[settingName];
                    isSet = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"GetStringValueFor caught an exception {ex}");
                isSet = false;
            }

            return (isSet, value);
        }
    }
}
