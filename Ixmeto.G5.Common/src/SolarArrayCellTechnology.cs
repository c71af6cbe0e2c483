/*
 * Names solar cell technologies, with None as 0 and UserDefined as 3.
 */
namespace Ixmeto.G5.Common
{
   public enum SolarArrayCellTechnology
   {
      None = 0,
      Csi = 1,
      ThinFilm = 2,
      UserDefined = 3,
   }
}
