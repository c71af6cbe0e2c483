/*
 * Lists four ways to treat an empty line when reading CSV.
 */
using System;

namespace Ch.Ixmeto.Common.CsvReaderWriter
{
	[Serializable]
	public enum EmptyLineBehavior
	{
		NoColumns,
		EmptyColumn,
		Ignore,
		EndOfFile
	}
}
