/*
 * Declares lookup of incident text by string key, with a settable culture.
 */
namespace Ixmeto.G5.IncidentResources
{
  interface IIncidentResources
  {
    string GetIncidentString(string key);
    System.Globalization.CultureInfo CurrentCulture { get; set; }
  }
}
