/*
 * Looks up localized strings from the StringResources resource manager, either in a changeable
 * current culture or always in en-US, and returns an empty string instead of null for unknown
 * keys. Setting CurrentCulture also updates StringResources.Culture, so both paths stay on one
 * culture.
 */
using Ixmeto.G5.Resources.Resources;
using System;
using System.Globalization;
using System.Text;

namespace Ixmeto.G5.Resources
{
    internal class ApplicationResources : IApplicationResources
    {

        private CultureInfo _cultureInfo;
        private readonly CultureInfo _englishCulture = new CultureInfo("en-US");
        public ApplicationResources(CultureInfo initialCulture)
        {
            // A null culture throws at construction.
            _cultureInfo = initialCulture ?? throw new ArgumentException(nameof(initialCulture));
        }

        public string GetString(string key)
        {
            return StringResources.ResourceManager.GetString(key, CurrentCulture) ?? string.Empty;
        }

        public string GetEnglishString(string key)
        {
            // Ignores CurrentCulture and always reads the en-US entry.
            return StringResources.ResourceManager.GetString(key, _englishCulture) ?? string.Empty;
        }
        public CultureInfo CurrentCulture
        {
            get => _cultureInfo;
            set
            {
                _cultureInfo = value;
                // Keeps code that reads StringResources directly on the same culture as GetString.
                StringResources.Culture = _cultureInfo;
            }
        }
    }
}
