/*
 * Turns a digital line polarity into localized display text. The enum has no Unknown member, so
 * only a cast number outside 0 and 1 reaches the Unknown fallback.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.Common.EnumExtensions
{
   public static class DigitalInputOutputPolarityExtensions
   {
      public static string ToResourceString(this DigitalInputOutputPolarity polarity)
      {
         switch (polarity)
         {
            case DigitalInputOutputPolarity.ActiveLow:
               return StringResources.ActiveLow;

            case DigitalInputOutputPolarity.ActiveHigh:
               return StringResources.ActiveHigh;

            default:
               return StringResources.Unknown;
         }
      }
   }
}
