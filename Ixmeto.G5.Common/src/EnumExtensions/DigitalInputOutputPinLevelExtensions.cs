/*
 * Turns a digital pin level into localized display text. LowVoltage gives the Low text and
 * HighVoltage the High text, and every other value, Unknown or an undefined number, gets the
 * Unknown text.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.Common.EnumExtensions
{
   public static class DigitalInputOutputPinLevelExtensions
   {
      public static string ToResourceString(this DigitalInputOutputPinLevel level)
      {
         switch (level)
         {
            case DigitalInputOutputPinLevel.LowVoltage:
               return StringResources.Low;

            case DigitalInputOutputPinLevel.HighVoltage:
               return StringResources.High;

            default:
               return StringResources.Unknown;
         }
      }
   }
}
