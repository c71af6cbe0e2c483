/*
 * Writes rows of strings as delimited text to a stream or a file, using the quote, delimiter and
 * special-character set inherited from CsvFileCommon. A field holding any special character is
 * wrapped in quotes with its inner quotes doubled, and other fields are written unchanged. Each
 * write method first rebuilds the cached quote strings if the quote character differs from the
 * cached one, then ends the row with a line break. Dispose disposes the StreamWriter, which
 * flushes it and closes the underlying stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ch.Ixmeto.Common.CsvReaderWriter
{
	public class CsvFileWriter : CsvFileCommon, IDisposable
	{
		private readonly StreamWriter _streamWriter;
		string OneQuote; //Discussion 17718:7. Workaround of SonarQuality error: "use GetHashCode instead". GetHashCode() is bad for this case because 
		string TwoQuotes;//can have hash collisions. A solution, which is guarated to be unique, would be to roll your own using
		string QuotedFormat;//String.Format("{0}{1}{0}", Quote, strField.Replace(OneQuote, TwoQuotes)); http://msdn.microsoft.com/en-us/library/w2tab73c(v=vs.110).aspx
		//however, for performance reason we want to create this string only once.

		public CsvFileWriter(Stream stream)
		{
			_streamWriter = new StreamWriter(stream);
		}

		public CsvFileWriter(string path)
		{
			_streamWriter = new StreamWriter(path);
		}

		public void Dispose()
		{
			_streamWriter.Dispose();
		}

		public void WriteRow(List<string> listValues)
		{
			if (listValues == null) throw new ArgumentNullException("listValues");

			// Builds the cache on the first row and rebuilds it whenever Quote has changed, by
			// comparing the cached character with the current one.
			if (OneQuote == null || OneQuote[0] != Quote)
			{
				OneQuote = String.Format("{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				TwoQuotes = String.Format("{0}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				// The doubled braces come out as a literal {0}, so with the quote " this yields
				// "{0}", which is later used as a format string.
				QuotedFormat = String.Format("{0}{{0}}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
			}

			for (int i = 0; i < listValues.Count; i++)
			{
				// The delimiter goes before every field but the first, so an empty list writes
				// only a line break.
				if (i > 0) _streamWriter.Write(Delimiter);

				// A field is quoted only if it contains a special character. With the quote ", the
				// field a"b becomes "a""b". Passing the field as a format argument keeps any
				// braces in it from being read as placeholders.
				if (listValues[i].IndexOfAny(SpecialChars) == -1)
					_streamWriter.Write(listValues[i]);
				else
					_streamWriter.Write(QuotedFormat, listValues[i].Replace(OneQuote, TwoQuotes)); //meaning: bad hashes, bad performance.
			}
			_streamWriter.WriteLine();
		}

		/// <summary>
		/// Single-field form of WriteRow with the same quoting. A null argument throws before
		/// anything is written.
		/// </summary>
		public void WriteRowStrItem1(string strValue1)
		{
			if (strValue1 == null) throw new ArgumentNullException("strValue1");

			if (OneQuote == null || OneQuote[0] != Quote)
			{
				OneQuote = String.Format("{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				TwoQuotes = String.Format("{0}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				QuotedFormat = String.Format("{0}{{0}}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
			}

			if (strValue1.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue1);
			else
				_streamWriter.Write(QuotedFormat, strValue1.Replace(OneQuote, TwoQuotes));
			_streamWriter.WriteLine();
		}

		public void WriteRowStrItem1StrItem2(string strValue1, string strValue2)
		{
			// Both arguments are checked before any output, so a null leaves no partial row.
			if (strValue1 == null) throw new ArgumentNullException("strValue1");
			if (strValue2 == null) throw new ArgumentNullException("strValue2");

			if (OneQuote == null || OneQuote[0] != Quote)
			{
				OneQuote = String.Format("{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				TwoQuotes = String.Format("{0}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				QuotedFormat = String.Format("{0}{{0}}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
			}

			if (strValue1.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue1);
			else
				_streamWriter.Write(QuotedFormat, strValue1.Replace(OneQuote, TwoQuotes));
			_streamWriter.Write(Delimiter);
			if (strValue2.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue2);
			else
				_streamWriter.Write(QuotedFormat, strValue2.Replace(OneQuote, TwoQuotes));
			_streamWriter.WriteLine();
		}

		public void WriteRowStrItem1StrItem2StrItem3(string strValue1, string strValue2, string strValue3)
		{
			// All three arguments are checked first, then the fields are written with the same
			// quoting and a delimiter between each pair.
			if (strValue1 == null) throw new ArgumentNullException("strValue1");
			if (strValue2 == null) throw new ArgumentNullException("strValue2");
			if (strValue3 == null) throw new ArgumentNullException("strValue3");


			if (OneQuote == null || OneQuote[0] != Quote)
			{
				OneQuote = String.Format("{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				TwoQuotes = String.Format("{0}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
				QuotedFormat = String.Format("{0}{{0}}{0}", Quote.ToString(LocalizationSettingsBase.AppCultureInfo));
			}

			if (strValue1.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue1);
			else
				_streamWriter.Write(QuotedFormat, strValue1.Replace(OneQuote, TwoQuotes));
			_streamWriter.Write(Delimiter);
			if (strValue2.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue2);
			else
				_streamWriter.Write(QuotedFormat, strValue2.Replace(OneQuote, TwoQuotes));
			_streamWriter.Write(Delimiter);
			if (strValue3.IndexOfAny(SpecialChars) == -1)
				_streamWriter.Write(strValue3);
			else
				_streamWriter.Write(QuotedFormat, strValue3.Replace(OneQuote, TwoQuotes));
			_streamWriter.WriteLine();
		}
	}
}
