namespace Ch.Ixmeto.Common.Extensions {
    public static class IntegerExtension {
        /// <summary>
        /// DecimalToHexadecimal
        /// </summary>
        /// <param name="value">decimal value of int type</param>
        public static string DecimalToHexadecimal(this int value) {
            // No padding and no prefix; negative ints appear as their 32-bit two's-complement hex.
            return string.Format("{0:X}", value);
        }

        /// <summary>
        /// DecimalToHexadecimal
        /// </summary>
        /// <param name="value">decimal value of uint type</param>
        public static string DecimalToHexadecimal(this uint value) {
            return string.Format("{0:X}", value);
        }

        public static string ToHexString(this int value) {
            // Padded to at least four digits: 10 gives "0x000A", while 70000 gives "0x11170".
            return "0x" + value.ToString("X4");
        }

        public static string ToHexString(this uint value) {
            return "0x" + value.ToString("X4");
        }
    }
}
