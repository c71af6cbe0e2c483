/*
 * Contract for looking up strings by key, in English or with a settable culture.
 */
using System.Globalization;

namespace Ixmeto.G5.Resources
{
	internal interface IApplicationResources
	{
		string GetString(string key);

		string GetEnglishString(string key);

		CultureInfo CurrentCulture { get; set; }
	}
}
