/*
 * Looks up a resource object by key for a given culture.
 */
using System.Globalization;

namespace Ixmeto.Common.Utilities.Resources
{
    public interface IResourceProvider
    {
        object GetObject(string key, CultureInfo cultureInfo);
    }
}
