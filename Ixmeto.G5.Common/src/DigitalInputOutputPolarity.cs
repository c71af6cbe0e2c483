/*
 * Names whether a digital line is active low (0) or active high (1).
 */
namespace Ixmeto.G5.Common
{
   public enum DigitalInputOutputPolarity
   {
      ActiveLow = 0,
      ActiveHigh = 1,
   }
}
