using System;
using System.Globalization;
using Ixmeto.G5.IncidentResources.Resources;

namespace Ixmeto.G5.IncidentResources
{
    /// <summary>
    /// Access to the hosted incident string resources.
    /// </summary>
    internal class IncidentResources : IIncidentResources
    {
        private CultureInfo _cultureInfo;

        public IncidentResources(CultureInfo initialCulture)
        {
            // A null culture is rejected at construction; the CurrentCulture setter does not check
            // for null.
            this._cultureInfo = initialCulture ?? throw new ArgumentException("initialCulture");
        }

        /// <summary>
        /// Get the  incident error description from application string resource
        /// </summary>
        /// <param name="key">
        /// Search specific key
        /// </param>
        /// <returns>
        /// Description as a text.
        /// </returns>
        public string GetIncidentString(string key)
        {
            
            try
            {
                // The culture is passed explicitly, so lookups follow _cultureInfo rather than the
                // thread culture; a missing key becomes an empty string.
                return Incidents.ResourceManager.GetString(key,CurrentCulture) ?? string.Empty;
            }
            catch (Exception e)
            {
                // The exception is written to the console and then rethrown unchanged, so callers
                // still see the failure.
                Console.WriteLine(e);
                throw;
            }
        }


        /// <summary>
        /// Change the content of the hosted ressources
        /// </summary>
        /// <value>
        /// </value>
        public CultureInfo CurrentCulture
        {
            get => _cultureInfo;
            set
            {
                _cultureInfo = value;
                // Setting Incidents.Culture as well keeps the generated resource accessors on the
                // same culture as explicit lookups.
                Incidents.Culture = _cultureInfo;
            }
        }

    }
}
