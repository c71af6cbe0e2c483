/*
 * Keeps the characters that CSV handling treats as special in one array. Delimiter and Quote read
 * and write slots 0 and 1 of that array in place, so every change shows up in the array each
 * instance owns.
 */
namespace Ch.Ixmeto.Common.CsvReaderWriter
{
    public abstract class CsvFileCommon
    {
        protected char[] SpecialChars = new[] {',', '"', '\r', '\n'};
        private const int DelimiterIndex = 0;
        private const int QuoteIndex = 1;

        protected CsvFileCommon()
        {
        }

        public char Delimiter
        {
            get { return this.SpecialChars[0]; }
            set { this.SpecialChars[0] = value; }
        }

        public char Quote
        {
            get { return this.SpecialChars[1]; }
            set { this.SpecialChars[1] = value; }
        }
    }
}
