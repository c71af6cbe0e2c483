/*
 * Names solar array simulation models, with None as 0 and FprEn50530 as 1.
 */
namespace Ixmeto.G5.Common
{
   public enum SolarArraySimulationModelType
   {
      None = 0,
      FprEn50530 = 1
   }
}
