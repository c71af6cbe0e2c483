namespace Ixmeto.Common.Utilities.Tools
{
    /// <summary>
    /// Cuts a text at the first instance of a separator.
    /// </summary>
    public static class StringTools
    {
        /// <summary>
        /// The text before the first instance of the separator; the whole text when there is none.
        /// </summary>
        public static string BeforeFirstInstanceOf(this string text, string separator)
        {
            var index = text.IndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index);
        }

        /// <summary>
        /// The text after the first instance of the separator; the whole text when there is none.
        /// </summary>
        public static string AfterFirstInstanceOf(this string text, string separator)
        {
            var index = text.IndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(index + separator.Length);
        }
    }
}
